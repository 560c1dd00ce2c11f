/*
 * Modal dialog that lists the given section names with multi-selection and reports which ones the
 * user picked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ConfigPlugin
{
	public class CopyToSections : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button prvOk;
		private System.Windows.Forms.Button prvCancel;
		private System.Windows.Forms.ListBox prvSectionList;
		private System.Windows.Forms.Label prvHeaderLabel;
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Set only by the Ok button, so Cancel or closing the window leaves it false.
		/// </summary>
		public bool pubOk = false;

		public CopyToSections(string parDialogHeader, string parHeader, ArrayList parSectionNames)
		{
			InitializeComponent();
			this.Text = parDialogHeader;
			prvHeaderLabel.Text = parHeader;

			for (int counter=0; counter<parSectionNames.Count; counter++)
				prvSectionList.Items.Add(parSectionNames[counter].ToString());
		}

		/// <summary>
		/// Returns the list box's live selected-index collection. The items were added in
		/// parSectionNames order, so each index maps straight back into that list.
		/// </summary>
		public ListBox.SelectedIndexCollection pubGetSelectedItem()
		{
			return prvSectionList.SelectedIndices;
		}

		protected override void Dispose( bool disposing )
		{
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
			this.prvSectionList = new System.Windows.Forms.ListBox();
			this.prvOk = new System.Windows.Forms.Button();
			this.prvCancel = new System.Windows.Forms.Button();
			this.prvHeaderLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// prvSectionList
			// 
			this.prvSectionList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.prvSectionList.Location = new System.Drawing.Point(16, 48);
			this.prvSectionList.Name = "prvSectionList";
			this.prvSectionList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.prvSectionList.Size = new System.Drawing.Size(168, 238);
			this.prvSectionList.TabIndex = 0;
			// 
			// prvOk
			// 
			this.prvOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.prvOk.Location = new System.Drawing.Point(10, 304);
			this.prvOk.Name = "prvOk";
			this.prvOk.Size = new System.Drawing.Size(75, 23);
			this.prvOk.TabIndex = 1;
			this.prvOk.Text = "Ok";
			this.prvOk.Click += new System.EventHandler(this.prvOk_Click);
			// 
			// prvCancel
			// 
			this.prvCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.prvCancel.Location = new System.Drawing.Point(112, 304);
			this.prvCancel.Name = "prvCancel";
			this.prvCancel.Size = new System.Drawing.Size(75, 23);
			this.prvCancel.TabIndex = 2;
			this.prvCancel.Text = "Cancel";
			this.prvCancel.Click += new System.EventHandler(this.prvCancel_Click);
			// 
			// prvHeaderLabel
			// 
			this.prvHeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.prvHeaderLabel.Location = new System.Drawing.Point(16, 24);
			this.prvHeaderLabel.Name = "prvHeaderLabel";
			this.prvHeaderLabel.Size = new System.Drawing.Size(144, 16);
			this.prvHeaderLabel.TabIndex = 3;
			this.prvHeaderLabel.Text = "prvHeaderLabel";
			// 
			// CopyToSections
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(200, 334);
			this.Controls.Add(this.prvHeaderLabel);
			this.Controls.Add(this.prvCancel);
			this.Controls.Add(this.prvOk);
			this.Controls.Add(this.prvSectionList);
			this.Name = "CopyToSections";
			this.Text = "Select Section";
			this.ResumeLayout(false);

		}
		#endregion

		private void prvOk_Click(object sender, System.EventArgs e)
		{
			Close();
			pubOk = true;
		}

		private void prvCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

	}
}
