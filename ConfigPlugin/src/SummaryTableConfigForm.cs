/*
 * Shows a checkbox tree for choosing which sections and parameters appear in the summary table or,
 * when prvIsItSummaryTable is false, in the property grid, and writes the choices into the shared
 * ConfigControlSettings. The constructor builds the tree from the FullSectionInfo array. The
 * Closed handler and Dispose read the check states back into pubEnable or pubEnableInPropertyGrid.
 * Reading maps nodes to settings by position, so prvCreateSummaryTree and prvReadSummaryTree must
 * visit sections and parameters in the same order with the same filters.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ConfigControlSettingsNmSp;

#endregion

namespace ConfigPlugin
{
	#region SummaryTableConfigForm
	public class SummaryTableConfigForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView prvSummaryTableConfigTreeView;
		private FullSectionInfo[] prvFullSectionInfo;
		private ConfigControlSettings prvConfigControlSettings;
		private int prvSectionNumber;
		private bool prvFullMode;
		private bool prvIsItSummaryTable;
		private string prvCaption;

		/// <summary>
		/// Walks the sections exactly as prvCreateSummaryTree did: counter1 advances only for
		/// sections that got a node and counter3 only for parameters that passed the filter, so
		/// together they index the tree's section and child nodes. Changing one method's filter
		/// without the other would read the wrong node or run past the end.
		/// </summary>
		private void prvReadSummaryTree()
		{
			for (int counter = 0, counter1 = 0; counter < prvSectionNumber; counter++)
			{
				FullSectionInfo locFullSectionInfo = prvFullSectionInfo[counter];

				// Sections with a non-zero pubIndexableSectionCount have no node, and their
				// settings are left unchanged.
				if (locFullSectionInfo.pubIndexableSectionCount == 0)
				{
					string locSectionName = locFullSectionInfo.pubSectionName;
					int locSectionIndex = prvConfigControlSettings.pubFindSection(locSectionName);
					SectionSettings locSectionSettings = (SectionSettings)prvConfigControlSettings.pubSections[locSectionIndex];

					int locParameterNumber = locFullSectionInfo.pubParameter_Info.Length;

					TreeNode locTreeNode = this.prvSummaryTableConfigTreeView.Nodes[counter1];
					
					if (prvIsItSummaryTable)
						locSectionSettings.pubEnable = locTreeNode.Checked;
					else
						locSectionSettings.pubEnableInPropertyGrid = locTreeNode.Checked;

					for (int counter2 = 0, counter3 = 0; counter2 < locParameterNumber; counter2++)
					{
						FullParameter_Info locFullParameter_Info = locFullSectionInfo.pubParameter_Info[counter2];

						int locParIndex = locSectionSettings.pubFindParameter(locFullSectionInfo.pubParameter_Info[counter2].pubParameterAlias);
						ParameterSettings locParameterSettings = (ParameterSettings)locSectionSettings.pubParameters[locParIndex];

						bool needtoskip;
						// Same filter as prvCreateSummaryTree; the two must stay in step.
						if (locFullParameter_Info.pubParameterEnable && (prvFullMode || (locFullParameter_Info.pubParameterAccessibility != "private")))
							needtoskip = (!prvIsItSummaryTable && locFullParameter_Info.pubShowOnlyInTheSummary);
						else
							needtoskip = true;

						if (!needtoskip)
						{
							if (prvIsItSummaryTable)
								locParameterSettings.pubEnable = locTreeNode.Nodes[counter3].Checked;
							else
								locParameterSettings.pubEnableInPropertyGrid = locTreeNode.Nodes[counter3].Checked;
							counter3++;
						}
					}
					counter1++;
				}
			}
		}

		private void prvCreateSummaryTree()
		{
			for (int counter = 0; counter < prvSectionNumber; counter++)
			{
				FullSectionInfo locFullSectionInfo = prvFullSectionInfo[counter];

				if (locFullSectionInfo.pubIndexableSectionCount == 0)
				{
					string locSectionName = locFullSectionInfo.pubSectionName;

					// pubFindSection and pubFindParameter append default settings for unknown
					// names, so opening the form can add entries, and those entries start enabled.
					int locSectionIndex = prvConfigControlSettings.pubFindSection(locSectionName);
					SectionSettings locSectionSettings = (SectionSettings)prvConfigControlSettings.pubSections[locSectionIndex];

					int locParameterNumber = locFullSectionInfo.pubParameter_Info.Length;
					ArrayList locArrayList = new ArrayList();
					for (int counter1 = 0; counter1 < locParameterNumber; counter1++)
					{
						FullParameter_Info locFullParameter_Info = locFullSectionInfo.pubParameter_Info[counter1];
						// Parameter settings are keyed by the parameter's alias, not its name.
						int locParIndex = locSectionSettings.pubFindParameter(locFullSectionInfo.pubParameter_Info[counter1].pubParameterAlias);
						ParameterSettings locParameterSettings = (ParameterSettings)locSectionSettings.pubParameters[locParIndex];

						bool needtoskip;
						// A parameter is shown when it is enabled and either full mode is on or
						// its accessibility is not "private". Summary-only rows, such as the
						// synthetic Section Name entry, are also skipped in property-grid mode.
						if (locFullParameter_Info.pubParameterEnable && (prvFullMode || (locFullParameter_Info.pubParameterAccessibility != "private")))
							needtoskip = (!prvIsItSummaryTable && locFullParameter_Info.pubShowOnlyInTheSummary);
						else
							needtoskip = true;

						if (!needtoskip)
						{
							TreeNode locTreeNodeTmp = new TreeNode(locFullParameter_Info.pubParameterAlias);
							if (prvIsItSummaryTable)
								locTreeNodeTmp.Checked = locParameterSettings.pubEnable;
							else
								locTreeNodeTmp.Checked = locParameterSettings.pubEnableInPropertyGrid;
							locArrayList.Add(locTreeNodeTmp);
						}
					}
					// The section node is created with its filtered children, so child order
					// follows the parameter array.
					TreeNode locTreeNode = new TreeNode(locSectionName, ((TreeNode[])locArrayList.ToArray(typeof(TreeNode))));
					
					if (prvIsItSummaryTable)
						locTreeNode.Checked = locSectionSettings.pubEnable;
					else
						locTreeNode.Checked = locSectionSettings.pubEnableInPropertyGrid;
					
					this.prvSummaryTableConfigTreeView.Nodes.Add(locTreeNode);
				}
			}
		}

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Keeps references to the settings and the section array rather than copies, and builds
		/// the tree at once, so both must already be loaded.
		/// </summary>
		public SummaryTableConfigForm(
				ConfigControlSettings parConfigControlSettings, 
				FullSectionInfo[] parFullSectionInfo, 
				int parSectionNumber,
				bool parFullMode,
				bool parIsItSummaryTable,
				string parCaption)
		{
			InitializeComponent();

			prvFullSectionInfo = parFullSectionInfo;
			prvConfigControlSettings = parConfigControlSettings;
			prvSectionNumber = parSectionNumber;
			prvFullMode = parFullMode;
			prvIsItSummaryTable = parIsItSummaryTable;
			prvCaption = parCaption;
			
			this.Text = prvCaption;
			
			prvCreateSummaryTree();
		}
		
		protected override void Dispose( bool disposing )
		{
			// The tree is read back here and also in the Closed handler, so the settings are
			// written even when the form is disposed without a Closed event. The finalizer
			// (disposing false) leaves the tree and the shared settings alone.
			if( disposing )
				prvReadSummaryTree();

			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.prvSummaryTableConfigTreeView = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// prvSummaryTableConfigTreeView
			// 
			this.prvSummaryTableConfigTreeView.CheckBoxes = true;
			this.prvSummaryTableConfigTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.prvSummaryTableConfigTreeView.ImageIndex = -1;
			this.prvSummaryTableConfigTreeView.Location = new System.Drawing.Point(0, 0);
			this.prvSummaryTableConfigTreeView.Name = "prvSummaryTableConfigTreeView";
			this.prvSummaryTableConfigTreeView.SelectedImageIndex = -1;
			this.prvSummaryTableConfigTreeView.Size = new System.Drawing.Size(292, 266);
			this.prvSummaryTableConfigTreeView.TabIndex = 0;
			// 
			// SummaryTableConfigForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.prvSummaryTableConfigTreeView);
			this.Name = "SummaryTableConfigForm";
			this.Text = "Summary Table Configuration";
			this.Closed += new System.EventHandler(this.SummaryTableConfigForm_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Writes the check states back when the form closes; Dispose repeats this, and because the
		/// read only assigns values, running it twice gives the same result.
		/// </summary>
		private void SummaryTableConfigForm_Closed(object sender, System.EventArgs e)
		{
			prvReadSummaryTree();
		}
	}
	#endregion
}
