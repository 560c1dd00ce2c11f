/*
 * A user control that edits a host's configuration through ILoggerConfig. It shows each enabled
 * section as a read-only summary DataGrid on the left and the selected section as a PropertyGrid
 * on the right. The control is itself the PropertyGrid's selected object, and its
 * ICustomTypeDescriptor methods hand out prvPropertiesDescriptor, a set of per-parameter
 * descriptors whose edits call back into pubSetParameterValue. Every value change updates its
 * summary cell, runs any matching dependencies, which may set further values or defaults, and
 * turns on Save; Save sends the changed values to the host. Sections and parameters are loaded
 * only by prvGetSectionsInfo, reached through pubReloadData, so the logger interface must be set
 * and data loaded before pubInitializeControl or any rebuild. Rebuilds run create tables, fill
 * tables and then fill combo box, in that order, with visibility decided by the persisted
 * ConfigControlSettings and the full-mode toggle.
 */
#define TRACE
#define DEBUG

using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using ConfigPluginTypes;
using ConfigControlSettingsNmSp;

namespace ConfigPlugin
{
	public class CConfigControl : System.Windows.Forms.UserControl, ICustomTypeDescriptor, IConfigNotificator
	{
       #region prv & pub declarasion

       /// <summary>
       /// Holds one DataTable per summary grid. It stays null until the first
       /// prvCreateSummaryDataTables run, and prvResetSummaryTable uses that null to know there is
       /// nothing to tear down.
       /// </summary>
       private System.Data.DataSet prvSummaryDataSet = null;
       /// <summary>
       /// Number of host sections, as returned by GetSectionNumber. Nearly every loop over
       /// prvFullSectionInfo is bounded by this value rather than by the array length.
       /// </summary>
       public int prvSectionNumber = 0;
       /// <summary>
       /// Number of host dependencies; prvGetDependencyInfo sizes prvDependencyInfo to exactly this
       /// count.
       /// </summary>
       public int prvDependencyNumber = 0;
       /// <summary>
       /// Dirty flag for unsaved edits. pubSetParameterValue sets it for any parameter that is not
       /// "public_virtual". A successful save, a restore, a reload or pubInitializeControl clears
       /// it. prvSaveCurrentChanges does nothing while it is false.
       /// </summary>
       bool prvSomeParameterWasChanged = false;

       /// <summary>
       /// Static, so it is shared by every instance and by the descriptor classes, which parse and
       /// format float values with it. Each constructor sets the decimal separator to "." again, so
       /// stored values always use a point, whatever the user's culture.
       /// </summary>
       public static System.Globalization.NumberFormatInfo pubNumberFormatInfo = new System.Globalization.NumberFormatInfo();

       private System.ComponentModel.Container components = null;
       /// <summary>
       /// prvMISettings, prvMISummaryTableSettings and prvMIPropertyGridSettings stay null until
       /// prvInitializeMenuItems runs from pubInitializeControl. Until then, pubGetMenu returns an
       /// array that holds null.
       /// </summary>
       private System.Windows.Forms.MenuItem prvMISettings;
       private System.Windows.Forms.MenuItem prvMISummaryTableSettings;
       /// <summary>
       /// Created with the field initializers, so it exists before InitializeComponent runs. The
       /// constructor places it in the PropertyGrid's context menu, and
       /// prvSetSectionInThePropertyGrid later rewrites its text and shows or hides it for each
       /// section.
       /// </summary>
       private System.Windows.Forms.MenuItem prvCopyToSectionsMenuItem = new MenuItem("Copy to sections...");
       private System.Windows.Forms.Splitter prvSummaryTableSplitter;
       private System.Windows.Forms.PropertyGrid prvSectionPropertyGrid;
       private System.Windows.Forms.Panel prvSectionPropertyGridPanel;
       private System.Windows.Forms.ComboBox prvSectionComboBox;
       private System.Windows.Forms.Panel prvSummaryTablePanel;
       private System.Windows.Forms.Panel prvAdditionalSummaryTablePanel;
       private System.Windows.Forms.PictureBox prvWELLAVEXPictureBox;
       private System.Windows.Forms.Label prvAllSettingsDisplayedLabel;
       private System.Windows.Forms.Button prvSaveButton;
       private System.Windows.Forms.Button prvReloadButton;
       private System.Windows.Forms.Label prvSummarySettigsLabel;
       private System.Windows.Forms.Label prvSectionSettingsLabel;
       private System.Windows.Forms.MenuItem prvMIPropertyGridSettings;

       //++++++++++++++++++
       public FullSectionInfo[] prvFullSectionInfo;
       /// <summary>
       /// Together with prvFullSectionInfo, this is the in-memory copy of the host data.
       /// prvFullSectionInfo holds slot 0 as a "Section Name" pseudo-parameter, followed by the
       /// host parameters. Each dependency lists trigger parameters, a target section and
       /// parameter, a formula name and a kind ("value" or "default"), as read by
       /// prvCheckDependency and prvExecuteDependency.
       /// </summary>
       public ConfigPluginTypes.Dependency_Info[] prvDependencyInfo;
       /// <summary>
       /// When true, parameters marked "private" pass the visibility filters of the summary tables
       /// and of the property grid. The WELLAVEX picture box click flips it.
       /// </summary>
       private bool prvFullMode = false;
       /// <summary>
       /// Index into prvFullSectionInfo of the section shown in the property grid. -1 means none
       /// yet, and prvSetSectionInThePropertyGrid ignores negative values. The grid click handlers
       /// and the combo box handler update it, and only the currently shown section gets live
       /// descriptor refreshes.
       /// </summary>
       private int prvCurrentSummarySection = -1;
       /// <summary>
       /// Persisted display settings: enable flags per section and per parameter for the summary
       /// and for the property grid, column widths, row header widths and the summary panel width.
       /// Every lookup into it assumes that each host section name and parameter alias has an
       /// entry.
       /// </summary>
       private ConfigControlSettingsNmSp.ConfigControlSettings prvConfigControlSettings;
       /// <summary>
       /// Identifier of the configuration this control shows. pubNewConfigurationEvent applies
       /// pushed values only when the event's previous ID equals this one, and the Reload button
       /// refreshes it from the host.
       /// </summary>
       public string pubConfigurationID;

       /// <summary>
       /// Host interface. It is set through pubSetLoggerConfigInterface and must be in place before
       /// reloading, saving or pressing Reload, because all of these call through it.
       /// </summary>
       private ConfigPluginTypes.ILoggerConfig prvILoggerConfig;
       /// <summary>
       /// Descriptors for the section now in the property grid; GetProperties returns this
       /// collection. prvSetSectionInThePropertyGrid rebuilds it for each section. prvUpdateValue,
       /// prvUpdateDefault and prvUpdateSavedValues search it by parameter name to push new values
       /// into the open grid.
       /// </summary>
       private System.ComponentModel.PropertyDescriptorCollection prvPropertiesDescriptor;
       /// <summary>
       /// Maps a combo box item index to a prvFullSectionInfo index, because the combo box skips
       /// some sections. Example: if section 1 is hidden, items 0 and 1 map to sections 0 and 2.
       /// </summary>
       private int[] prvComboBoxIndexToSummaryTableIndex;

       /// <summary>
       /// Decides visibility from the "system" section's PurgeMode value. Any mode other than
       /// "simple" shows everything. In "simple" mode it hides maxmegabytes, mbperday, days and
       /// usage. The create, fill and property-grid filters all call it, so the three views agree
       /// on what is hidden.
       /// </summary>
       private bool notLineAllocationOrNeedToShowIt(FullParameter_Info param)
       {
           // the next line suppose, that there is a parameter "PurgeMode"
           // with values "simple" and "full"
           String purgeMethod;
           int sectionNumber = prvFindSectionByName("system");
           int parameterNumber = prvFindParameterByName(
              prvFullSectionInfo[sectionNumber], "PurgeMode");
           Parameter_Info purgeParameter =
              prvFullSectionInfo[sectionNumber].pubParameter_Info[parameterNumber];
           // Lowercased so that "Simple" or "SIMPLE" also selects the hiding branch.
           purgeMethod = purgeParameter.pubParameterValue.ToLower();
           if (purgeMethod != "simple")
           {
               return true;
           }
      
           // Compared by parameter name, not by alias, and without regard to case, so a renamed
           // alias does not change which parameters are hidden.
           String parName = param.pubParameterName.ToLower();
           return
               (parName != "maxmegabytes")
           && (parName != "mbperday")
           && (parName != "days")
           && (parName != "usage");
       }

       #endregion prv & pub declarasion

		/// <summary>
		/// The three steps each have their own try block. If settings fail to load, the control is
		/// still built, on default settings. If the components fail to build, the menu wiring is still attempted.
		/// </summary>
		public CConfigControl()
		{
          //Init the expected number format with the point decimal separator
          pubNumberFormatInfo.NumberDecimalSeparator = ".";

          try
          {
             // pubReadSettings returns an object that is cast here. Null means no saved settings
             // exist, so defaults are created and written at once, and the next start finds a
             // file.
             prvConfigControlSettings = 
                 (ConfigControlSettings)ConfigControlSettings.pubReadSettings();

             if (prvConfigControlSettings == null)
             {
                 prvConfigControlSettings = new ConfigControlSettings();
                 prvConfigControlSettings.pubWriteSettings();
             }
          }
          catch (Exception e)
          {
             // Unlike the null case above, the default settings created after an exception are not
             // written back here; they are written only when the control is disposed.
             System.Diagnostics.Trace.WriteLine("exception in the CConfigControl, while reading config file\n");
             System.Diagnostics.Trace.WriteLine(e.ToString());
             prvConfigControlSettings = new ConfigControlSettings();
          }

          try
          {
             InitializeComponent();
          }
          catch (Exception e)
          {
             System.Diagnostics.Trace.WriteLine("exception in the CConfigControl, while component initialization\n");
             System.Diagnostics.Trace.WriteLine(e.ToString());
          }

          try
          {
             // Restores the saved width of the left panel. prvSummaryTableSplitter_SplitterMoved
             // writes the width back whenever the user drags the splitter.
             prvAdditionalSummaryTablePanel.Width =
                            prvConfigControlSettings.pubSummaryTablePanelSize.Width;
             //Now we have a button for - prvCopyToSectionsMenuItem
             prvCopyToSectionsMenuItem.Visible = true;
             // The copy item is wired once here. Its Click runs prvCopyToSections for whichever
             // section is current at that moment.
             prvCopyToSectionsMenuItem.Click += new EventHandler(prvCopyToSections);
             prvCopyToSectionsMenuItem.Shortcut = Shortcut.CtrlL;
             // The PropertyGrid gets a fresh context menu that holds only the copy item, which
             // prvSetSectionInThePropertyGrid hides for sections that are not indexable.
             prvSectionPropertyGrid.ContextMenu = new ContextMenu();
             prvSectionPropertyGrid.ContextMenu.MenuItems.Add(prvCopyToSectionsMenuItem);
          }
          catch (Exception e)
          {
             System.Diagnostics.Trace.WriteLine("exception in the CConfigControl, in the rest of the code\n");
             System.Diagnostics.Trace.WriteLine(e.ToString());
          }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
          try
          {
             // Writes the settings, including column widths and the panel width changed in this
             // session, before anything is released, whether disposing is true or false. A failure
             // is only traced, so disposal still runs.
             prvConfigControlSettings.pubWriteSettings();
          }
          catch (Exception e)
          {
             System.Diagnostics.Trace.WriteLine(e.ToString());
          }

			// Only managed components are released when called with disposing true; base.Dispose
			// always runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
          System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CConfigControl));
          this.prvSummaryTablePanel = new System.Windows.Forms.Panel();
          this.prvSectionPropertyGridPanel = new System.Windows.Forms.Panel();
          this.prvSectionSettingsLabel = new System.Windows.Forms.Label();
          this.prvSectionComboBox = new System.Windows.Forms.ComboBox();
          this.prvSectionPropertyGrid = new System.Windows.Forms.PropertyGrid();
          this.prvSummaryTableSplitter = new System.Windows.Forms.Splitter();
          this.prvAdditionalSummaryTablePanel = new System.Windows.Forms.Panel();
          this.prvSummarySettigsLabel = new System.Windows.Forms.Label();
          this.prvReloadButton = new System.Windows.Forms.Button();
          this.prvSaveButton = new System.Windows.Forms.Button();
          this.prvAllSettingsDisplayedLabel = new System.Windows.Forms.Label();
          this.prvWELLAVEXPictureBox = new System.Windows.Forms.PictureBox();
          this.prvSectionPropertyGridPanel.SuspendLayout();
          this.prvAdditionalSummaryTablePanel.SuspendLayout();
          this.SuspendLayout();
          // 
          // prvSummaryTablePanel
          // 
          this.prvSummaryTablePanel.AutoScroll = true;
          this.prvSummaryTablePanel.AutoScrollMinSize = new System.Drawing.Size(300, 300);
          this.prvSummaryTablePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
          this.prvSummaryTablePanel.Location = new System.Drawing.Point(0, 30);
          this.prvSummaryTablePanel.Name = "prvSummaryTablePanel";
          this.prvSummaryTablePanel.Size = new System.Drawing.Size(296, 144);
          this.prvSummaryTablePanel.TabIndex = 2;
          this.prvSummaryTablePanel.LocationChanged += new System.EventHandler(this.prvSummaryTablePanel_LocationChanged);
          this.prvSummaryTablePanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.prvSummaryTablePanel_Layout);
          // 
          // prvSectionPropertyGridPanel
          // 
          this.prvSectionPropertyGridPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
          this.prvSectionPropertyGridPanel.Controls.Add(this.prvSectionSettingsLabel);
          this.prvSectionPropertyGridPanel.Controls.Add(this.prvSectionComboBox);
          this.prvSectionPropertyGridPanel.Controls.Add(this.prvSectionPropertyGrid);
          this.prvSectionPropertyGridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
          this.prvSectionPropertyGridPanel.DockPadding.Left = 5;
          this.prvSectionPropertyGridPanel.Location = new System.Drawing.Point(312, 0);
          this.prvSectionPropertyGridPanel.Name = "prvSectionPropertyGridPanel";
          this.prvSectionPropertyGridPanel.Size = new System.Drawing.Size(272, 304);
          this.prvSectionPropertyGridPanel.TabIndex = 3;
          this.prvSectionPropertyGridPanel.SizeChanged += new System.EventHandler(this.prvSectionPropertyGridPanel_SizeChanged);
          // 
          // prvSectionSettingsLabel
          // 
          this.prvSectionSettingsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
          this.prvSectionSettingsLabel.Location = new System.Drawing.Point(64, 8);
          this.prvSectionSettingsLabel.Name = "prvSectionSettingsLabel";
          this.prvSectionSettingsLabel.Size = new System.Drawing.Size(110, 23);
          this.prvSectionSettingsLabel.TabIndex = 8;
          this.prvSectionSettingsLabel.Text = "Section Editor";
          // 
          // prvSectionComboBox
          // 
          this.prvSectionComboBox.Location = new System.Drawing.Point(8, 40);
          this.prvSectionComboBox.Name = "prvSectionComboBox";
          this.prvSectionComboBox.Size = new System.Drawing.Size(224, 21);
          this.prvSectionComboBox.TabIndex = 1;
          this.prvSectionComboBox.SelectedIndexChanged += new System.EventHandler(this.prvSectionComboBox_SelectedIndexChanged);
          // 
          // prvSectionPropertyGrid
          // 
          this.prvSectionPropertyGrid.Cursor = System.Windows.Forms.Cursors.HSplit;
          this.prvSectionPropertyGrid.LargeButtons = false;
          this.prvSectionPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
          this.prvSectionPropertyGrid.Location = new System.Drawing.Point(8, 72);
          this.prvSectionPropertyGrid.Name = "prvSectionPropertyGrid";
          this.prvSectionPropertyGrid.Size = new System.Drawing.Size(232, 216);
          this.prvSectionPropertyGrid.TabIndex = 0;
          this.prvSectionPropertyGrid.Text = "PropertyGrid";
          this.prvSectionPropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
          this.prvSectionPropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
          // 
          // prvSummaryTableSplitter
          // 
          this.prvSummaryTableSplitter.Location = new System.Drawing.Point(312, 0);
          this.prvSummaryTableSplitter.Name = "prvSummaryTableSplitter";
          this.prvSummaryTableSplitter.Size = new System.Drawing.Size(4, 304);
          this.prvSummaryTableSplitter.TabIndex = 6;
          this.prvSummaryTableSplitter.TabStop = false;
          this.prvSummaryTableSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.prvSummaryTableSplitter_SplitterMoved);
          // 
          // prvAdditionalSummaryTablePanel
          // 
          this.prvAdditionalSummaryTablePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
          this.prvAdditionalSummaryTablePanel.Controls.Add(this.prvSummarySettigsLabel);
          this.prvAdditionalSummaryTablePanel.Controls.Add(this.prvReloadButton);
          this.prvAdditionalSummaryTablePanel.Controls.Add(this.prvSaveButton);
          this.prvAdditionalSummaryTablePanel.Controls.Add(this.prvAllSettingsDisplayedLabel);
          this.prvAdditionalSummaryTablePanel.Controls.Add(this.prvWELLAVEXPictureBox);
          this.prvAdditionalSummaryTablePanel.Dock = System.Windows.Forms.DockStyle.Left;
          this.prvAdditionalSummaryTablePanel.Location = new System.Drawing.Point(0, 0);
          this.prvAdditionalSummaryTablePanel.Name = "prvAdditionalSummaryTablePanel";
          this.prvAdditionalSummaryTablePanel.Size = new System.Drawing.Size(312, 304);
          this.prvAdditionalSummaryTablePanel.TabIndex = 7;
          this.prvAdditionalSummaryTablePanel.SizeChanged += new System.EventHandler(this.prvAdditionalSummaryTablePanel_SizeChanged);
          // 
          // prvSummarySettigsLabel
          // 
          this.prvSummarySettigsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
          this.prvSummarySettigsLabel.Location = new System.Drawing.Point(64, 8);
          this.prvSummarySettigsLabel.Name = "prvSummarySettigsLabel";
          this.prvSummarySettigsLabel.Size = new System.Drawing.Size(176, 23);
          this.prvSummarySettigsLabel.TabIndex = 7;
          this.prvSummarySettigsLabel.Text = "Summary Settings Table";
          // 
          // prvReloadButton
          // 
          this.prvReloadButton.Location = new System.Drawing.Point(232, 248);
          this.prvReloadButton.Name = "prvReloadButton";
          this.prvReloadButton.TabIndex = 6;
          this.prvReloadButton.Text = "Reload";
          this.prvReloadButton.Click += new System.EventHandler(this.prvReloadButton_Click);
          // 
          // prvSaveButton
          // 
          this.prvSaveButton.Location = new System.Drawing.Point(144, 248);
          this.prvSaveButton.Name = "prvSaveButton";
          this.prvSaveButton.TabIndex = 5;
          this.prvSaveButton.Text = "Save";
          this.prvSaveButton.Click += new System.EventHandler(this.prvSaveButton_Click);
          // 
          // prvAllSettingsDisplayedLabel
          // 
          this.prvAllSettingsDisplayedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
          this.prvAllSettingsDisplayedLabel.ForeColor = System.Drawing.Color.Red;
          this.prvAllSettingsDisplayedLabel.Location = new System.Drawing.Point(144, 200);
          this.prvAllSettingsDisplayedLabel.Name = "prvAllSettingsDisplayedLabel";
          this.prvAllSettingsDisplayedLabel.Size = new System.Drawing.Size(176, 32);
          this.prvAllSettingsDisplayedLabel.TabIndex = 4;
          this.prvAllSettingsDisplayedLabel.Text = "ALL SETTINGS DISPLAYED";
          this.prvAllSettingsDisplayedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
          // 
          // prvWELLAVEXPictureBox
          // 
          this.prvWELLAVEXPictureBox.BackColor = System.Drawing.SystemColors.Control;
          this.prvWELLAVEXPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("prvWELLAVEXPictureBox.Image")));
          this.prvWELLAVEXPictureBox.Location = new System.Drawing.Point(8, 192);
          this.prvWELLAVEXPictureBox.Name = "prvWELLAVEXPictureBox";
          this.prvWELLAVEXPictureBox.Size = new System.Drawing.Size(112, 96);
          this.prvWELLAVEXPictureBox.TabIndex = 3;
          this.prvWELLAVEXPictureBox.TabStop = false;
          this.prvWELLAVEXPictureBox.Click += new System.EventHandler(this.prvWELLAVEXPictureBox_Click);
          // 
          // CConfigControl
          // 
          this.Controls.Add(this.prvSummaryTableSplitter);
          this.Controls.Add(this.prvSectionPropertyGridPanel);
          this.Controls.Add(this.prvSummaryTablePanel);
          this.Controls.Add(this.prvAdditionalSummaryTablePanel);
          this.Name = "CConfigControl";
          this.Size = new System.Drawing.Size(584, 304);
          this.SizeChanged += new System.EventHandler(this.CConfigControl_SizeChanged);
          this.prvSectionPropertyGridPanel.ResumeLayout(false);
          this.prvAdditionalSummaryTablePanel.ResumeLayout(false);
          this.ResumeLayout(false);

      }
		#endregion

      #region Events & event handlers


      /// <summary>
      /// Opens the same dialog as the summary-table menu item, but passes false and the title
      /// "Configuration", so it edits the property-grid enable flags. Afterwards only the current
      /// section is redisplayed; the summary grids are not rebuilt.
      /// </summary>
      private void prvMIPropertyGridSettings_Click(object sender, System.EventArgs e)
      {
          SummaryTableConfigForm propertyGridConfigForm =
                         new SummaryTableConfigForm(
                              prvConfigControlSettings,
                              prvFullSectionInfo,
                              prvSectionNumber,
                              prvFullMode,
                              false,
                              "Configuration");

          propertyGridConfigForm.ShowDialog();
          // ShowDialog does not dispose the form when it closes, so it is released explicitly
          // here.
          propertyGridConfigForm.Dispose();

          prvSetCurrentSectionInThePropertyGrid();
      }

      /// <summary>
      /// Stores the new left-panel width in the settings, which are written when the control is
      /// disposed.
      /// </summary>
      private void prvSummaryTableSplitter_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
      {
          prvConfigControlSettings.pubSummaryTablePanelSize.Width =
                                        prvAdditionalSummaryTablePanel.Width;
      }

      /// <summary>
      /// Empty; layout is handled by the two panel SizeChanged handlers.
      /// </summary>
      private void CConfigControl_SizeChanged(object sender, System.EventArgs e)
      {
      }

      /// <summary>
      /// Lays out the left panel's children by hand from its size. The summary panel starts 30 px
      /// down and leaves 135 px at the bottom for the picture, the label and the buttons. Example:
      /// a 312x304 panel gives a summary area 311 wide and 169 high, the picture at y 194, the
      /// label at y 204 and both buttons at y 264.
      /// </summary>
      private void prvAdditionalSummaryTablePanel_SizeChanged(object sender, System.EventArgs e)
      {
          // Reapplied on every resize. If this ever moves the summary panel, its LocationChanged
          // handler sets the flag, and the next Layout rebuilds all summary grids.
          this.prvSummaryTablePanel.Location = new Point(0, 30);
          this.prvSummaryTablePanel.Width = this.prvAdditionalSummaryTablePanel.Width - 1;
          this.prvSummaryTablePanel.Height = this.prvAdditionalSummaryTablePanel.Height - 135;

          // Centres the title horizontally, 2 px from the top. If the panel is narrower than the
          // label, x becomes negative.
          prvSummarySettigsLabel.Location = new Point(
              (this.prvAdditionalSummaryTablePanel.Width - this.prvSummarySettigsLabel.Width) / 2,
              2);

          prvWELLAVEXPictureBox.Location = new Point(
              2,
              this.prvAdditionalSummaryTablePanel.Height - 110);

          prvSaveButton.Location = new Point(
              140,
              this.prvAdditionalSummaryTablePanel.Height - 40);

          prvReloadButton.Location = new Point(
              240,
              this.prvAdditionalSummaryTablePanel.Height - 40);

          prvAllSettingsDisplayedLabel.Location = new Point(
              140,
              this.prvAdditionalSummaryTablePanel.Height - 100);

          // Keeps the full-mode warning label in step with prvFullMode on every resize, as well as
          // on each toggle.
          if (prvFullMode)// Event handler make label visible
              prvAllSettingsDisplayedLabel.Visible = true;
          else
              prvAllSettingsDisplayedLabel.Visible = false;
      }

      /// <summary>
      /// The property grid starts at y 55, below the combo box at y 30 and the title at the top,
      /// with 2 px margins on each side. Example: a 272x304 panel gives a grid 268 wide and 247
      /// high.
      /// </summary>
      private void prvSectionPropertyGridPanel_SizeChanged(object sender, System.EventArgs e)
      {
          this.prvSectionPropertyGrid.Location = new Point(2, 55);
          this.prvSectionPropertyGrid.Width = this.prvSectionPropertyGridPanel.Width - 4;
          this.prvSectionPropertyGrid.Height = this.prvSectionPropertyGridPanel.Height - 57;

          // Centred over the property grid's width, which is 4 px less than the panel's.
          prvSectionSettingsLabel.Location = new Point(
              (this.prvSectionPropertyGrid.Width - this.prvSectionSettingsLabel.Width) / 2,
              2);

          prvSectionComboBox.Location = new Point(2, 30);
          prvSectionComboBox.Width = this.prvSectionPropertyGridPanel.Width - 4;
      }

      #endregion

      #region Troubles with summary table

      /// <summary>
      /// Clears the data set and takes the summary grids off the panel, disposing them, before they
      /// are built again. Only sections whose indexable count is 0 own a grid, so only those are
      /// removed. Later instances of an indexable section show up as rows in the first instance's
      /// grid.
      /// </summary>
      private void prvResetSummaryTable()
      {
          // A null data set means no tables were ever created, so no grids exist to remove.
          if (prvSummaryDataSet == null)
          { // nothing to do
          }
          else
              if (prvSummaryTablePanel.InvokeRequired)
              {
                  // Invoke runs this method again on the UI thread and blocks until it finishes;
                  // that second call takes the else branch.
                  this.Invoke(new VoidDelegate(prvResetSummaryTable));
              }
              else
              {
                  prvSummaryDataSet.Reset();
                  // Walks the section array as it is now. pubReloadData calls this before
                  // prvGetSectionsInfo replaces the array, so the old grids are still reachable
                  // and can be removed.
                  for (int i = 0; i < prvSectionNumber; i++)
                  {
                      FullSectionInfo fullSectionInfo = this.prvFullSectionInfo[i];

                      if (fullSectionInfo.pubIndexableSectionCount == 0 && fullSectionInfo.pubSummaryDataGrid != null)
                      {
                          prvSummaryTablePanel.Controls.Remove(fullSectionInfo.pubSummaryDataGrid);
                          fullSectionInfo.pubSummaryDataGrid.Dispose();
                      }
                  }
              }
      }

      /// <summary>
      /// Each click switches full mode, which also
      /// shows "private" parameters. The steps after it rebuild the tables, rows and combo box in
      /// that order, because filling needs the tables and the combo box needs the section flags.
      /// The current section is shown again last.
      /// </summary>
      private void prvWELLAVEXPictureBox_Click(object sender, System.EventArgs e)
      {
          // Each rebuild below reads prvFullMode, so it has to flip before they run.
          prvFullMode = !prvFullMode;

          //Event handler make label visible
          prvAllSettingsDisplayedLabel.Visible = prvFullMode;
          prvResetSummaryTable(); //секции скрываються
          prvCreateSummaryDataTables();
          prvFillSummaryDataTables();
          prvFillSectionComboBox();
          prvSetCurrentSectionInThePropertyGrid();
      }

      /// <summary>
      /// Sets up the views after data is loaded. Each step runs in its own try block, so a failure
      /// is traced and the later steps still run. The mapping array gets one slot per section,
      /// which is enough because the combo box lists at most one item per section.
      /// </summary>
      public void pubInitializeControl()
      {
          prvComboBoxIndexToSummaryTableIndex = new int[prvSectionNumber];
          prvSomeParameterWasChanged = false;
          // Save stays off until an edit calls pubSetParameterValue.
          this.prvSaveButton.Enabled = false;

          try
          {
              prvCreateSummaryDataTables();
          }
          catch
          {
              System.Diagnostics.Trace.WriteLine("exception in the CConfigControl::pubInitializeControl, place: prvCreateSummaryDataTables();");
          }

          try
          {
              prvFillSummaryDataTables();
          }
          catch
          {
              System.Diagnostics.Trace.WriteLine("exception in the CConfigControl::pubInitializeControl, place: prvFillSummaryDataTables();");
          }

          try
          {
              prvFillSectionComboBox();
          }
          catch
          {
              System.Diagnostics.Trace.WriteLine("exception in the CConfigControl::pubInitializeControl, place: prvFillSectionComboBox();");
          }

          try
          {
              prvInitializeMenuItems();
          }
          catch
          {
              System.Diagnostics.Trace.WriteLine("exception in the CConfigControl::pubInitializeControl, place: prvInitializeMenuItems();");
          }

          // Selecting the first item raises SelectedIndexChanged, which maps it through
          // prvComboBoxIndexToSummaryTableIndex and shows that section in the property grid. This
          // line is outside the try blocks, so with an empty combo box the assignment throws to
          // the caller.
          prvSectionComboBox.SelectedIndex = 0;
      }

      /// <summary>
      /// Stores the reference only; nothing is read from the host until a reload.
      /// </summary>
      public void pubSetLoggerConfigInterface(ConfigPluginTypes.ILoggerConfig parILoggerConfig)
      {
          prvILoggerConfig = parILoggerConfig;
      }

      #endregion

      #region Menu

      /// <summary>
      /// The host merges this into its own menu: one "Settings" item holding the two enable/disable
      /// dialogs. prvMISettings is null until pubInitializeControl has run.
      /// </summary>
      public System.Windows.Forms.MenuItem[] pubGetMenu()
      {
          return new System.Windows.Forms.MenuItem[] { prvMISettings };
      }

      /// <summary>
      /// Opens the settings dialog with true and the title "Summary Table", so it edits the summary
      /// enable flags.
      /// </summary>
      private void prvMISummaryTableSettings_Click(object sender, System.EventArgs e)
      {
          SummaryTableConfigForm summaryTableConfigForm =
                            new SummaryTableConfigForm(prvConfigControlSettings,
                                                       prvFullSectionInfo,
                                                       prvSectionNumber,
                                                       prvFullMode,
                                                       true,
                                                       "Summary Table");
          summaryTableConfigForm.ShowDialog();
          summaryTableConfigForm.Dispose();
          // The summary enable flags may have changed, so the grids are torn down and rebuilt in
          // the usual order. The property grid is left as it is.
          prvResetSummaryTable();
          prvCreateSummaryDataTables();
          prvFillSummaryDataTables();
          prvFillSectionComboBox();
      }

      /// <summary>
      /// Builds the menu in code rather than in InitializeComponent, and pubInitializeControl calls
      /// it. The items are recreated on each call.
      /// </summary>
      private void prvInitializeMenuItems()
      {
          this.prvMISummaryTableSettings = new System.Windows.Forms.MenuItem();
          this.prvMISummaryTableSettings.Index = 0;
          this.prvMISummaryTableSettings.Text = "Enabling/Disabling Summary &Table Parameter...";
          this.prvMISummaryTableSettings.Click += new System.EventHandler(this.prvMISummaryTableSettings_Click);
          // 
          // prvMIPropertyGridSettings
          // 
          this.prvMIPropertyGridSettings = new System.Windows.Forms.MenuItem();
          this.prvMIPropertyGridSettings.Index = 0;
          this.prvMIPropertyGridSettings.Text = "Enabling/Disabling &Section Editor Parameter...";
          this.prvMIPropertyGridSettings.Click += new
                         System.EventHandler(this.prvMIPropertyGridSettings_Click);
          // 
          // prvMISettings
          // 
          this.prvMISettings = new System.Windows.Forms.MenuItem();
          this.prvMISettings.Index = 0;
          // The two dialog items become children of "Settings", in this order.
          this.prvMISettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                        this.prvMISummaryTableSettings,
                                                                        this.prvMIPropertyGridSettings});
          this.prvMISettings.Text = "&Settings";
      }


      /// <summary>
      /// Full refresh from the host. Old grids are dropped first, while the old section array still
      /// exists. Sections and dependencies are fetched again, which also clears the dirty flag, and
      /// all views are rebuilt. prvCurrentSummarySection keeps its old index; if the new data has
      /// fewer sections, the property grid step returns without showing anything.
      /// </summary>
      public void pubReloadData()
      {
          prvResetSummaryTable();
          prvGetSectionsInfo();
          prvGetDependencyInfo();
          prvCreateSummaryDataTables();
          prvFillSummaryDataTables();
          prvFillSectionComboBox();
          prvSetCurrentSectionInThePropertyGrid();
      }

      /// <summary>
      /// The save flag is cleared and Save turned off only when the host took the values;
      /// otherwise the edits stay unsaved, and the next Save sends them again.
      /// </summary>
      private void prvSaveButton_Click(object sender, System.EventArgs e)
      {
          if (prvSaveCurrentChanges())
          {
              prvSaveButton.Enabled = false;
              prvSomeParameterWasChanged = false;
          }
      }

      private void prvReloadButton_Click(object sender, System.EventArgs e)
      {
          // The configuration ID is refreshed before reloading, so later pubNewConfigurationEvent
          // checks compare against the configuration now shown. Local values are replaced by the
          // host's values during the reload.
          pubConfigurationID = prvILoggerConfig.GetConfigurationID();
          pubReloadData();
      }

      #endregion

      #region For Summary DataGrid

      /// <summary>
      /// Keeps grid widths and persisted column widths in step when the user resizes a summary
      /// column. It finds the section whose table style owns the column, then the parameter whose
      /// alias is the column's mapping name, then that parameter's settings entry. Example: a
      /// stored width of 80 dragged to 120 widens the grid by 40 and stores 120.
      /// </summary>
      private void Column_WidthChanged(object sender, System.EventArgs e)
      {
          DataGridTextBoxColumn column = (DataGridTextBoxColumn)sender;
          DataGridTableStyle columnTableStyle = column.DataGridTableStyle;
          int i = 0;

          // Linear search over all sections, comparing table style references.
          for (; i < prvSectionNumber; i++)
              if (prvFullSectionInfo[i].pubSummaryDataGridTableStyle == columnTableStyle)
              { break; }

          if (i < prvSectionNumber)
          {
              FullSectionInfo fullSectionInfo = prvFullSectionInfo[i];
              String sectionName = fullSectionInfo.pubSectionName;

              //++++++++++++++++
              int numberOfParameters = fullSectionInfo.pubParameter_Info.Length;
              int j = 0;
              // Column mapping names are parameter aliases, so the match is by alias.
              for (; j < numberOfParameters; j++)
                  if (fullSectionInfo.pubParameter_Info[j].pubParameterAlias == column.MappingName)
                  { break; }
              if (j < numberOfParameters)
              {
                  //++++++++++++++++++++++++++++++++
                  int sectionNumberConfigFile = prvConfigControlSettings.pubFindSection(sectionName);
                  SectionSettings sectionSettings =
                      (SectionSettings)prvConfigControlSettings.pubSections[sectionNumberConfigFile];

                  int parameterNumber = sectionSettings.pubFindParameter(fullSectionInfo.pubParameter_Info[j].pubParameterAlias);
                  ParameterSettings parameterSettings = (ParameterSettings)sectionSettings.pubParameters[parameterNumber];

                  // Once the stored width equals the column width, the next event for the same
                  // width does nothing. The change applies only to enabled first instances, which
                  // are the sections that own a grid.
                  if (parameterSettings.pubCellSize.Width != column.Width &&
                      fullSectionInfo.pubIndexableSectionCount == 0 &&
                      sectionSettings.pubEnable
                      )
                  {
                      // I set the new width
                      prvFullSectionInfo[i].pubSummaryDataGrid.Width +=
                          column.Width - parameterSettings.pubCellSize.Width;
                      parameterSettings.pubCellSize.Width = column.Width;
                  }
              }
          }
      }

      private void prvCreateSummaryDataTables()
      {
          // With no sections there is nothing to build; this is traced only.
          if (prvSectionNumber == 0)
          {
              System.Diagnostics.Trace.WriteLine("prvCreateSummaryDataTables prvSectionNumber == 0");
              return;
          }

          int summaryDataGridWidth = 0;
          int summaryTableHeight = 0;
          // Off the UI thread, the whole method reruns on the UI thread through Invoke, and this
          // call returns.
          if (prvSummaryTablePanel.InvokeRequired)
          {
              System.Diagnostics.Trace.WriteLine("prvCreateSummaryDataTables prvSummaryTablePanel.InvokeRequired");
              this.Invoke(new VoidDelegate(prvCreateSummaryDataTables));
              return;
          }
          else
          {
              // A new DataSet is created on every call; prvResetSummaryTable has already cleared
              // the previous one's tables.
              prvSummaryDataSet = new DataSet("SummaryDataSet");
              DataTable summaryDataTable = null;
              // Layout is suspended while grids are added and resumed at the end, so the panel is
              // laid out once.
              prvSummaryTablePanel.SuspendLayout();

              int i = 0;

              for (i = 0; i < prvSectionNumber; ++i)
              {
                  FullSectionInfo fullSectionInfo = prvFullSectionInfo[i];
                  String sectionName = fullSectionInfo.pubSectionName;

                  //++++++++++++++
                  int sectionNumberConfigFile = prvConfigControlSettings.pubFindSection(sectionName);
                  SectionSettings sectionSettings =
                      (SectionSettings)prvConfigControlSettings.pubSections[sectionNumberConfigFile];

                  // Only the first instance, count 0, of an enabled section gets a table and a
                  // grid; later instances add rows to it during filling.
                  if (fullSectionInfo.pubIndexableSectionCount == 0 &&
                      sectionSettings.pubEnable)
                  {
                      int numberOfParameters = fullSectionInfo.pubParameter_Info.Length;
                      // The grid's width starts at the row header width and grows by the stored
                      // width of each visible column.
                      int rowHeaderWidth = sectionSettings.pubRawHeaderSize.Width;
                      int dataGridWidth = rowHeaderWidth;
                      summaryDataTable = prvSummaryDataSet.Tables.Add(sectionName);

                      //++++++++++++
                      DataGridColumnStyle[] summaryDataGridColumnStyle =
                          new DataGridColumnStyle[numberOfParameters];

                      int j = 0;
                      for (j = 0; j < numberOfParameters; ++j)
                      {
                          FullParameter_Info fullParameterInfo = fullSectionInfo.pubParameter_Info[j];

                          //+++++++++++++
                          int parameterNumber =
                              sectionSettings.pubFindParameter(fullSectionInfo.pubParameter_Info[j].pubParameterAlias);
                          ParameterSettings parameterSettings =
                              (ParameterSettings)sectionSettings.pubParameters[parameterNumber];
                          DataGridTextBoxColumn summaryDataGridTextBoxColumn = new DataGridTextBoxColumn();
                          summaryDataGridTextBoxColumn.WidthChanged +=
                              new System.EventHandler(this.Column_WidthChanged);

                          //+++++++++++++++
                          summaryDataGridTextBoxColumn.Format = "";
                          summaryDataGridTextBoxColumn.FormatInfo = null;
                          summaryDataGridTextBoxColumn.HeaderText = fullParameterInfo.pubParameterAlias;
                          summaryDataGridTextBoxColumn.MappingName = fullParameterInfo.pubParameterAlias;
                          summaryDataGridTextBoxColumn.Width = parameterSettings.pubCellSize.Width;

                          //++++++++++++++++++
                          summaryDataGridColumnStyle[j] = summaryDataGridTextBoxColumn;

                          // Visibility filter: enabled by the host, not hidden by PurgeMode, not
                          // "private" unless in full mode, and enabled in the summary settings.
                          // prvFillSummaryDataTables uses the same test and must keep it
                          // identical, because it writes into row columns by alias.
                          if (
                              fullParameterInfo.pubParameterEnable &&
                              notLineAllocationOrNeedToShowIt(fullParameterInfo) &&
                              (prvFullMode || fullParameterInfo.pubParameterAccessibility != "private") &&
                              parameterSettings.pubEnable
                            )
                          {
                              // All columns hold strings, so values go into the table exactly as
                              // the text the host supplied.
                              summaryDataTable.Columns.Add(fullParameterInfo.pubParameterAlias, typeof(string));
                              dataGridWidth += parameterSettings.pubCellSize.Width;
                          }
                      } // for (j = 0; j < numberOfParameters; ++j)

                      //+++++++++++++
                      DataView summaryDataView = new DataView(summaryDataTable);
                      summaryDataView.AllowNew = false;
                      summaryDataView.AllowDelete = false;

                      //+++++++++++++
                      DataGridTableStyle summaryDataTableStyle = new DataGridTableStyle();
                      summaryDataTableStyle.HeaderForeColor = SystemColors.ControlText;
                      // The table style's mapping name must equal the table name for the grid to
                      // apply it.
                      summaryDataTableStyle.MappingName = sectionName;

                      summaryDataTableStyle.GridColumnStyles.AddRange(
                                                                      summaryDataGridColumnStyle);
                      summaryDataTableStyle.HeaderBackColor = Color.PowderBlue;

                      DataGrid summaryDataGrid = new DataGrid();
                      summaryDataGrid.Name = sectionName;

                      summaryDataGrid.TableStyles.AddRange(
                                                           new DataGridTableStyle[] {
                                                                                        summaryDataTableStyle});

                      summaryDataGrid.DataSource = summaryDataView;

                      summaryDataGrid.CaptionVisible = false;
                      summaryDataGrid.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
                      summaryDataGrid.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
                      summaryDataGrid.DataMember = "";
                      summaryDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
                      summaryDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                      summaryDataGrid.Location = new System.Drawing.Point(0, summaryTableHeight);
                      // Leaves room for the header row plus pubIndexableSectionNumber data rows,
                      // one per instance. Example: 3 instances with a row height of 16 gives 17 *
                      // 4 + 2 = 70.
                      summaryDataGrid.Height =
                          (summaryDataGrid.PreferredRowHeight + 1) *
                          (fullSectionInfo.pubIndexableSectionNumber + 1) + 2;

                      summaryDataGrid.RowHeaderWidth = rowHeaderWidth;
                      // The grid is 1 px wider than its columns. The widest grid is tracked for
                      // the second pass below.
                      summaryDataGrid.Width = dataGridWidth + 1;
                      summaryDataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
                      if (summaryDataGrid.Width > summaryDataGridWidth)
                          summaryDataGridWidth = summaryDataGrid.Width;
                      // Grids are stacked vertically in section order, each one placed directly
                      // below the previous.
                      summaryTableHeight += summaryDataGrid.Height;
                      summaryDataGrid.TabIndex = 0;
                      summaryDataGrid.FlatMode = true;
                      summaryDataGrid.ReadOnly = true;
                      // Entering a grid and moving between its cells both go to the same handler,
                      // so either one selects the section. SummaryDataGrid_Enter is not attached
                      // here.
                      summaryDataGrid.Enter += new EventHandler(this.SummaryDataGrid_CurrentCellChanged);
                      summaryDataGrid.CurrentCellChanged += new EventHandler(this.SummaryDataGrid_CurrentCellChanged);

                      summaryDataTableStyle.DataGrid = summaryDataGrid;

                      // The grid is added to the panel between BeginInit and EndInit.
                      summaryDataGrid.BeginInit();

                      prvSummaryTablePanel.Controls.Add(summaryDataGrid);
                      summaryDataGrid.EndInit();
                      // The grid and its style are stored on the section so that the reset,
                      // column-width and click handlers can find them by reference.
                      prvFullSectionInfo[i].pubSummaryDataGrid = summaryDataGrid;
                      prvFullSectionInfo[i].pubSummaryDataGridTableStyle = summaryDataTableStyle;
                  }
                  else if (fullSectionInfo.pubIndexableSectionCount == 0)
                      summaryDataTable = null;
                  // This runs for every section. A later instance of an indexable group keeps the
                  // table built for the first instance, because summaryDataTable is declared
                  // outside the loop. That is how its rows land in the shared grid. A disabled
                  // group has no table.
                  prvFullSectionInfo[i].pubSummaryDataTable = summaryDataTable;
              } //len for i

              // Second pass: every grid takes the width of the widest one so the stack lines up.
              // Example: widths 250 and 310 both become 310.
              for (i = 0; i < prvSectionNumber; ++i)
              {
                  FullSectionInfo fullSectionInfo = prvFullSectionInfo[i];
                  String sectionName = fullSectionInfo.pubSectionName;

                  //++++++++++++++
                  int sectionNumberConfigFile = prvConfigControlSettings.pubFindSection(sectionName);
                  SectionSettings sectionSettings =
                      (SectionSettings)prvConfigControlSettings.pubSections[sectionNumberConfigFile];

                  if (fullSectionInfo.pubIndexableSectionCount == 0 &&
                      sectionSettings.pubEnable)
                      fullSectionInfo.pubSummaryDataGrid.Width = summaryDataGridWidth;
              } // for (i = 0; i < prvSectionNumber; ++i)

              prvSummaryTablePanel.ResumeLayout();
          } //  if (prvSummaryTablePanel.InvokeRequired)
      } //len method

      private void prvFillSummaryDataTables()
      {
          if (prvSectionNumber == 0)
          {
              System.Diagnostics.Trace.WriteLine("prvFillSummaryDataTables prvSectionNumber == 0");
              return;
          }

          // Off the UI thread, the method reruns on the UI thread through Invoke; the else branch
          // keeps this call from filling the tables a second time.
          if (prvSummaryTablePanel.InvokeRequired)
          {
              System.Diagnostics.Trace.WriteLine("prvFillSummaryDataTables prvSummaryTablePanel.InvokeRequired");
              this.Invoke(new VoidDelegate(prvFillSummaryDataTables));
          }
          else
          {
              // Both locals carry over from a first instance to the instances after it. This
              // relies on each indexable group arriving in order, starting with its count-0
              // instance.
              DataTable summaryDataTable = null;
              bool sectionIsEnable = true;

              for (int i = 0; i < prvSectionNumber; ++i)
              {
                  FullSectionInfo fullSectionInfo = prvFullSectionInfo[i];
                  String sectionName = fullSectionInfo.pubSectionName;

                  //++++++++++++++
                  int sectionNumberConfigFile = prvConfigControlSettings.pubFindSection(sectionName);
                  SectionSettings sectionSettings =
                      (SectionSettings)prvConfigControlSettings.pubSections[sectionNumberConfigFile];

                  // Only a first instance picks up its table and its enable flag; later instances
                  // reuse those of their group.
                  if (fullSectionInfo.pubIndexableSectionCount == 0)
                  {
                      summaryDataTable = fullSectionInfo.pubSummaryDataTable;
                      sectionIsEnable = sectionSettings.pubEnable;
                  }

                  // All instances of a disabled group are skipped, since that group has no table.
                  if (!sectionIsEnable)
                      continue;

                  //++++++++++
                  DataRow summaryTableRow = summaryDataTable.NewRow();

                  int numberOfParameters = fullSectionInfo.pubParameter_Info.Length;

                  for (int j = 0; j < numberOfParameters; ++j)
                  {
                      FullParameter_Info fullParameterInfo = fullSectionInfo.pubParameter_Info[j];

                      //++++++++++++
                      int parameterNumber =
                          sectionSettings.pubFindParameter(fullSectionInfo.pubParameter_Info[j].pubParameterAlias);
                      ParameterSettings parameterSettings =
                          (ParameterSettings)sectionSettings.pubParameters[parameterNumber];

                      // Same filter as prvCreateSummaryDataTables, so every alias written here has
                      // a column.
                      if (
                          fullParameterInfo.pubParameterEnable &&
                          notLineAllocationOrNeedToShowIt(fullParameterInfo) &&
                          (prvFullMode || fullParameterInfo.pubParameterAccessibility != "private") &&
                          parameterSettings.pubEnable
                      )
                      {
                          summaryTableRow[fullParameterInfo.pubParameterAlias] =
                                           fullParameterInfo.pubParameterValue;
                      }
                  }
                  // Parameters that fail the filter leave their cells empty in the new row.
                  summaryDataTable.Rows.Add(summaryTableRow);
              }
          }
      }

      #endregion

      #region Work with Parameter_info

      private void prvGetSectionsInfo()
      {
          // A count below 1 returns early. prvFullSectionInfo then keeps its old array, but loops
          // bounded by prvSectionNumber do nothing, and the dirty flag is not cleared on this
          // path.
          prvSectionNumber = prvILoggerConfig.GetSectionNumber();
          if (prvSectionNumber < 1)
          {
              System.Diagnostics.Trace.WriteLine("prvGetSectionsInfo, prvSectionNumber < 1");
              return;
          }

          // New arrays replace the old ones, so grids and descriptors that refer to the previous
          // objects are stale until the rebuild that follows.
          prvFullSectionInfo = new FullSectionInfo[prvSectionNumber];
          prvComboBoxIndexToSummaryTableIndex = new int[prvSectionNumber];

          for (int i = 0; i < prvSectionNumber; ++i)
          {
              FullSectionInfo fullSectionInfo = new FullSectionInfo(prvILoggerConfig.GetSectionInfo(i));
              prvFullSectionInfo[i] = fullSectionInfo;
              String sectionName = fullSectionInfo.pubSectionName;

              // The array gets pubParameterNumber + 1 slots: slot 0 is the pseudo-parameter, and
              // slot j holds host parameter j - 1. Example: 5 host parameters give 6 slots, host
              // indexes 0 to 4 in slots 1 to 5. This offset is why host indexes elsewhere get +1
              // or -1.
              if (fullSectionInfo.pubParameterNumber >= 0)
              {
                  int numberOfParameters = fullSectionInfo.pubParameterNumber + 1;
                  fullSectionInfo.pubParameter_Info = new FullParameter_Info[numberOfParameters];
                  // pubCount keeps the host section index, which prvSaveCurrentChanges sends back
                  // as pubSectionCount.
                  fullSectionInfo.pubCount = i;
                  // The suffix is two-digit and 1-based, so instance count 2 of "Port" becomes
                  // "Port03". The combo box and prvSetSectionInThePropertyGrid build the same
                  // text.
                  if (fullSectionInfo.pubSectionType == "indexable")
                      sectionName += (fullSectionInfo.pubIndexableSectionCount + 1).ToString("D2");

                  // here I should copy Section_Name into Parameter_Info
                  // for compatibility for old parameter editor representation
                  // because old representation have parameter "Section Name"
                  // in the Property grid.
                  fullSectionInfo.pubParameter_Info[0] = new FullParameter_Info("Section Name", sectionName);

                  for (int j = 1; j < numberOfParameters; ++j)
                  {
                      prvFullSectionInfo[i].pubParameter_Info[j] = new FullParameter_Info(
                                   prvILoggerConfig.GetParameter_Info(i, j - 1));
                      // pubCount keeps the host parameter index, which is sent back on save and
                      // used as the descriptors' pubParamCount.
                      prvFullSectionInfo[i].pubParameter_Info[j].pubCount = j - 1;
                  }
              }

          }

          // Values have just come from the host, so there is nothing unsaved.
          prvSomeParameterWasChanged = false;
          this.prvSaveButton.Enabled = false;
          return;
      }

      /// <summary>
      /// If there are no dependencies, prvDependencyInfo becomes an empty array, since
      /// prvCheckDependency reads its Length.
      /// </summary>
      private void prvGetDependencyInfo()
      {
          prvDependencyNumber = prvILoggerConfig.GetDependencyNumber();
          prvDependencyInfo = new Dependency_Info[prvDependencyNumber];
          if (prvDependencyNumber == 0)
          {
              System.Diagnostics.Trace.WriteLine("prvGetDependencyInfo prvDependencyNumber == 0");
              return;
          }

          for (int i = 0; i < prvDependencyNumber; ++i)
              prvDependencyInfo[i] = prvILoggerConfig.GetDependency_Info(i);

          return;
      }

      /// <summary>
      /// Writes one parameter's value into its summary cell. The row is the instance's indexable
      /// count, so count 0 updates row 0. If the section is not in the summary or the parameter has
      /// no visible column, nothing is done.
      /// </summary>
      private void prvUpdateParameterInTheSummaryTable(int parSectionCount, int parParameterCount)
      {
          // parParameterCount is a local slot index, already offset by 1, not a host index.
          FullSectionInfo fullSectionInfo = prvFullSectionInfo[parSectionCount];
          FullParameter_Info fullParameterInfo = fullSectionInfo.pubParameter_Info[parParameterCount];
          String parameterAlias = fullParameterInfo.pubParameterAlias;
          DataTable dataTable = fullSectionInfo.pubSummaryDataTable;
          if (dataTable == null)
              return;

          // Columns are searched by name. With no expression set, DataColumn.ToString gives the
          // column name.
          int columnCount = dataTable.Columns.Count;
          int i = 0;

          for (; i < columnCount; i++)
              if (dataTable.Columns[i].ToString() == parameterAlias)
              { break; }
          if (i < columnCount)
          {
              // Rows were added in instance order, so the instance count is the row index.
              int rowIndex = fullSectionInfo.pubIndexableSectionCount;
              DataRow dataRow = dataTable.Rows[rowIndex];
              dataRow[i] = fullParameterInfo.pubParameterValue;
          } // else parameterAlias not found
      }


      /// <summary>
      /// Sends every parameter whose value differs from its last saved value, using host section
      /// and parameter indexes. "public_virtual" and "public_read_only" parameters are never sent.
      /// The old values are updated and the flag is cleared only after the host took the values, so
      /// a rejected save leaves them to be sent again.
      /// </summary>
      private bool prvSaveCurrentChanges()
      {
          // With the flag clear, nothing is sent and the save counts as successful.
          if (prvSomeParameterWasChanged)
          {
              System.Collections.ArrayList newValues =
                                           new System.Collections.ArrayList();
              System.Collections.ArrayList sentParameters = new System.Collections.ArrayList();
              // Walks every section, including slot 0 of each, and compares current with
              // last-saved text.
              foreach (FullSectionInfo fullSectionInfo in prvFullSectionInfo)
              {
                  foreach (FullParameter_Info fullParameterInfo in fullSectionInfo.pubParameter_Info)
                  {
                      if (fullParameterInfo.pubParameterOldValue != fullParameterInfo.pubParameterValue
                          && fullParameterInfo.pubParameterAccessibility != "public_virtual"
                          && fullParameterInfo.pubParameterAccessibility != "public_read_only")
                      {
                          sentParameters.Add(fullParameterInfo);
                          ConfigPluginTypes.Parameter_Value parameter_Value = new Parameter_Value();
                          // Host indexes come from pubCount, not from array positions, so the host
                          // can map each value back to its own section and parameter.
                          parameter_Value.pubSectionCount = fullSectionInfo.pubCount;
                          parameter_Value.pubParameterCount = fullParameterInfo.pubCount;
                          parameter_Value.pubParameterValue = fullParameterInfo.pubParameterValue;

                          newValues.Add(parameter_Value);
                      }
                  }
              }

              // If the loop found nothing, an empty list is still passed to the host.
              if (!prvILoggerConfig.SetParameterValues(newValues))
                  return false;
              foreach (FullParameter_Info fullParameterInfo in sentParameters)
                  fullParameterInfo.pubParameterOldValue = fullParameterInfo.pubParameterValue;
              // Cleared only after the host accepted the values.
              prvSomeParameterWasChanged = false;
              return true;
          } // if (prvSomeParameterWasChanged)
          else
              return true;
      }


      /// <summary>
      /// Puts every edited value back to its last saved value, in memory only. The summary table
      /// and the property grid are not refreshed here.
      /// </summary>
      private void prvRestoreCurrentChanges()
      {
          if (prvSomeParameterWasChanged)
          {
              for (int i = 0; i < prvSectionNumber; ++i)
              {
                  FullSectionInfo fullSectionInfo = prvFullSectionInfo[i];
                  int numberOfParameters = fullSectionInfo.pubParameter_Info.Length;

                  for (int j = 0; j < numberOfParameters; ++j)
                  {
                      FullParameter_Info fullParameterInfo = fullSectionInfo.pubParameter_Info[j];
                      if (fullParameterInfo.pubParameterOldValue != fullParameterInfo.pubParameterValue)
                          fullParameterInfo.pubParameterValue = fullParameterInfo.pubParameterOldValue;
                  }
              } // for (int i = 0; i < prvSectionNumber; ++i)
              prvSomeParameterWasChanged = false;
          }
      }

      #endregion

      #region Serialize PropertyBrowser

      private void prvSetPropertyGridSafe()
      {
          // Off the UI thread, the assignment reruns on the UI thread. Assigning SelectedObjects
          // makes the grid read GetProperties again.
          if (prvSectionPropertyGrid.InvokeRequired)
              this.Invoke(new VoidDelegate(prvSetPropertyGridSafe));
          else
              prvSectionPropertyGrid.SelectedObjects = new object[] { this };
      }

      /// <summary>
      /// Applies values pushed by the host only when the configuration really moved from the one
      /// this control shows. Example: with "A" current, an event from "A" to "B" applies and stores
      /// "B"; an event from "C" to "B" is ignored.
      /// </summary>
      public void pubNewConfigurationEvent(ConfigurationEventArgs locEvent)
      {
          if (
              pubConfigurationID != locEvent.pubNewConfigurationID &&
              pubConfigurationID == locEvent.pubPreviousConfigurationID
             )
          {
              pubConfigurationID = locEvent.pubNewConfigurationID;
              prvUpdateSavedValues(locEvent.parChangedParameters);
          }
      }

      /// <summary>
      /// Applies values pushed from outside. pubSetSavedParameterValue also sets the old value, so
      /// these values do not count as unsaved edits and do not run dependencies.
      /// </summary>
      private void prvUpdateSavedValues(System.Collections.ArrayList locNewValueArray)
      {
          // 1. Огрести все кроме parameter_Value
          // 2. Использовать prvSetParameterValue
          // 3. Обновить что-то на CConfigControl
          foreach (object obj in locNewValueArray)
          {
              // Entries that are not Parameter_Value are skipped.
              ConfigPluginTypes.Parameter_Value parameter_value = obj as ConfigPluginTypes.Parameter_Value;
              if (parameter_value != null)
              {
                  pubSetSavedParameterValue(parameter_value);

                  // The property grid is touched only when it shows the section that changed; the
                  // summary cell was already updated.
                  if (prvCurrentSummarySection == parameter_value.pubSectionCount)
                  {
                      // 4. Обновиить PropertyBrowser - нехитрый процесс, сбросить selected Object
                      // Если заменить набор обьектов в PropertiesDescriptor
                      string parName = prvFullSectionInfo[parameter_value.pubSectionCount].
                        pubParameter_Info[parameter_value.pubParameterCount + 1].
                        pubParameterName.ToLower();

                      // A parameter hidden in the property grid has no descriptor, so the loop
                      // ends without a match.
                      for (int i = 0; i < prvPropertiesDescriptor.Count; ++i)
                      {
                          BaseParameterDescriptor descr = (BaseParameterDescriptor)prvPropertiesDescriptor[i];

                          //сравниваем значения параметра приходящего параметра
                          //и переданного параметра
                          if (descr.pubParamName.ToLower() == parName)
                          {
                              descr.pubSetCurrentValue(parameter_value.pubParameterValue);
                              prvSetPropertyGridSafe();
                              break; // кончены
                          }
                      }
                  }// if (prvCurrentSummarySection == parameter_value.pubSectionCount)
              }//parameter_value != null
          }
      }

      /// <summary>
      /// Does nothing when notified of new settings.
      /// </summary>
      public void pubNewSettingsEvent()
      {
          ;
      }

      /// <summary>
      /// Applies dependency results from prvCheckDependency, which passes parEraseOldValue false,
      /// so the new values count as unsaved edits. Each pubSetParameterValue call runs
      /// prvCheckDependency again, so chains of dependencies propagate, and the change check in
      /// pubSetParameterValue stops a chain once a value no longer changes.
      /// </summary>
      private void prvUpdateValue(
          int parSectionCount,
          System.Collections.ArrayList locNewValueArray,
          bool parEraseOldValue)
      {
          // 1. Огрести все кроме parameter_Value
          // 2. Использовать prvSetParameterValue
          // 3. Обновить что-то на CConfigControl
          foreach (object obj in locNewValueArray)
          {
              ConfigPluginTypes.Parameter_Value parameter_value = obj as ConfigPluginTypes.Parameter_Value;
              if (parameter_value != null)
              {

                  pubSetParameterValue(parameter_value, parEraseOldValue);

                  // The grid is refreshed only when it shows the section of this value.
                  if (prvCurrentSummarySection == parameter_value.pubSectionCount)
                  {
                      // 4. Обновить PropertyBrowser - нехитрый процесс, сбросить selected Object
                      // Если заменить набор обьектов в PropertiesDescriptor

                      string parName = prvFullSectionInfo[
                                    parameter_value.pubSectionCount].pubParameter_Info[
                                                    parameter_value.pubParameterCount + 1].pubParameterName.ToLower();

                      for (int i = 0; i < prvPropertiesDescriptor.Count; ++i)
                      {
                          BaseParameterDescriptor descr = (BaseParameterDescriptor)prvPropertiesDescriptor[i];

                          //сравниваем значения параметра приходящего параметра
                          //и переданного параметра
                          if (descr.pubParamName.ToLower() == parName)
                          {
                              descr.pubSetCurrentValue(parameter_value.pubParameterValue);

                              // Assigned directly, unlike prvSetPropertyGridSafe, so this path has
                              // to run on the UI thread.
                              prvSectionPropertyGrid.SelectedObjects = new object[] { this };
                              break; // кончены
                          }
                      }
                  }// if (prvCurrentSummarySection == parameter_value.pubSectionCount)
              }//parameter_value != null
          }
      }

      /// <summary>
      /// Applies "default" dependency results. The descriptor is refreshed only when
      /// pubSetParameterDefault accepted the default. SelectedObjects is not reassigned here.
      /// </summary>
      private void prvUpdateDefault(int parSectionCount,
          System.Collections.ArrayList locNewValueArray)
      {
          // 1. Огрести все кроме parameter_Value
          // 2. Использовать prvSetParameterDefault
          // 3. Обновить что-то на CConfigControl
          foreach (object obj in locNewValueArray)
          {
              ConfigPluginTypes.Parameter_Value parameter_value =
                               obj as ConfigPluginTypes.Parameter_Value;
              if (parameter_value != null)
              {

                  // The left operand runs first, so the default is applied whether or not the
                  // section is displayed.
                  if (pubSetParameterDefault(parameter_value) &&
                     prvCurrentSummarySection == parameter_value.pubSectionCount
                     )
                  {
                      // 4. Обновить PropertyBrowser - нехитрый процесс, сбросить selected Object
                      // Если заменить набор обьектов в PropertiesDescriptor

                      string parName = prvFullSectionInfo[
                                    parameter_value.pubSectionCount].pubParameter_Info[
                                                    parameter_value.pubParameterCount + 1].pubParameterName.ToLower();

                      for (int i = 0; i < prvPropertiesDescriptor.Count; ++i)
                      {
                          BaseParameterDescriptor descr = (BaseParameterDescriptor)prvPropertiesDescriptor[i];
                          //сравниваем значения параметра приходящего параметра
                          //и переданного параметра
                          if (descr.pubParamName.ToLower() == parName)
                          {
                              descr.pubSetDefault(parameter_value.pubParameterValue);
                              break; // кончены
                          }
                      } 
                  }
              }//parameter_value != null
          }
      }

      // Сделать проверку зависимостей при выставлении значений параметров
      public void prvCheckDependency(int parSectionCount, int parParameterCount)
      {
          // parParameterCount is a host index; +1 selects the local slot. A dependency fires when
          // this section and parameter appear, case-insensitive, among its triggers. Names of
          // indexable sections carry no suffix, so a change to any instance matches.
          string sectionName = prvFullSectionInfo[parSectionCount].pubSectionName.ToLower();
          string parameterName = prvFullSectionInfo[parSectionCount].
                   pubParameter_Info[parParameterCount + 1].pubParameterName.ToLower();

          // An empty prvDependencyInfo skips this loop, which is why prvGetDependencyInfo always
          // builds an array.
          for (int dpd = 0; dpd < prvDependencyInfo.Length; ++dpd)
          {
              Dependency_Info dependency_Info = prvDependencyInfo[dpd];
              System.Collections.ArrayList parameterList = dependency_Info.pubParameterList;
              // A dependency that lists the same trigger twice runs once for each listing.
              for (int pfn = 0; pfn < parameterList.Count; ++pfn)
              {
                  Parameter_FullName parameter_FullName =
                                     (Parameter_FullName)parameterList[pfn];

                  if (
                      parameter_FullName.pubParameterName.ToLower() == parameterName
                      &&
                      parameter_FullName.pubSectionName.ToLower() == sectionName
                     )
                  {
                      if (dependency_Info.pubDependencyValue == "value")
                      {
                          System.Collections.ArrayList updateValues =
                                       prvExecuteDependency(parSectionCount, dependency_Info);

                          if (updateValues != null)
                              prvUpdateValue(parSectionCount, updateValues, false);
                      }
                      else
                          if (dependency_Info.pubDependencyValue == "default")
                          { 
                              System.Collections.ArrayList updateValues =
                                       prvExecuteDependency(parSectionCount, dependency_Info);
                              if (updateValues != null)
                                  prvUpdateDefault(parSectionCount, updateValues);
                          }
                          else
                          {
                              System.Diagnostics.Trace.WriteLine("prvCheckDependency: error unknown dependency value = "
                                  + dependency_Info.pubDependencyValue );
                          }

                  } 

              } // for (int pfn = 0; pfn < parameterList.Count; ++pfn)
          } // for (int dpd = 0; dpd < prvDependencyInfo.Length ; ++dpd)
      }

      /// <summary>
      /// Dispatches on the exact formula name. Every formula returns a string, or null for no
      /// change; an unknown name is traced and also gives null.
      /// </summary>
      private string prvDependencyFormula(int parSectionCount,
          Dependency_Info parDependency_Info)
      {
          string depFormula = parDependency_Info.pubDependencyFormula;

          string depResult = null;
          if (depFormula == "multiply_p1_by_p2")
          {
              depResult = prvMultiplyP1ByP2(
                            parSectionCount,
                            parDependency_Info.pubParameterList);
          }
          else
              if (depFormula == "divide_p1_by_p2")
              {
                  depResult = prvDivideP1ByP2(
                                 parSectionCount, parDependency_Info.pubParameterList);
              }
              else
                  if (depFormula == "p1_and_p2_to_string")
                  {
                      depResult = prvP1AndP2ToString(parSectionCount,
                                     parDependency_Info.pubParameterList,
                                     parDependency_Info.pubConstantStringList);
                  }
                  else
                      if (depFormula == "get_value_by_default")
                      {
                          depResult = prvGetValueByDefault(
                                        parSectionCount,
                                        parDependency_Info.pubParameterList);
                      }
                      else
                          if (depFormula == "if_str1_equal_than_changeto_str2")
                          {
                              depResult = prvIfStr1EqualParameterValueThanChangeToStr2(
                                  parSectionCount,
                                  parDependency_Info.pubParameterList,
                                  parDependency_Info.pubConstantStringList);
                          }
                          else
                          {
                              depResult = prvUnknownFormula(parSectionCount,
                                              parDependency_Info.pubSectionName,
                                              parDependency_Info.pubParameterName);
                          }

          return depResult;
      }

      /// <summary>
      /// Works out the range of target sections. If the target is an indexable section other than
      /// the changed one, the range is the indexes from its first entry up to, but not including,
      /// first + pubIndexableSectionNumber. If the target is the changed indexable section, only
      /// the changed instance is used. Otherwise it is the single target section. The formula is
      /// computed from parSectionCount's values, and the same result goes to each target.
      /// </summary>
      private System.Collections.ArrayList prvExecuteDependency(
          int parSectionCount,
          Dependency_Info parDependency_Info
          )
      {
          // prvFindSectionByName returns the first section with this name, which is the count-0
          // instance for an indexable group.
          int firstSection = prvFindSectionByName(parDependency_Info.pubSectionName);
          int lastSection;

          if (
              prvFullSectionInfo[firstSection].pubSectionName.ToLower() !=
                 prvFullSectionInfo[parSectionCount].pubSectionName.ToLower()
              &&
              prvFullSectionInfo[firstSection].pubSectionType == "indexable"
              )
          {
              // Example: the target group starts at index 4 with 3 instances, and the change came
              // from section 1. Indexes 4, 5 and 6 get the result.
              lastSection = firstSection +
                            prvFullSectionInfo[firstSection].pubIndexableSectionNumber;
          }
          else
              if (prvFullSectionInfo[firstSection].pubSectionType == "indexable")
              {
                  // Example: changing Port02 at index 5, with a target in the Port group, updates
                  // index 5 only.
                  firstSection = parSectionCount;
                  lastSection = parSectionCount + 1;
              }
              else
              {
                  lastSection = firstSection + 1;
              }

          System.Collections.ArrayList parameterValues = new System.Collections.ArrayList();

          for (; firstSection < lastSection; ++firstSection)
          {
              // The formula reads its inputs through parSectionCount, not firstSection, so every
              // pass gets the same result; it is recomputed on each pass.
              string depFormulaResult = prvDependencyFormula(
                                          parSectionCount,
                                          parDependency_Info);

              if (depFormulaResult != null)
              {
                  int parameterNumber = prvFindParameterByName(
                                            prvFullSectionInfo[firstSection],
                                            parDependency_Info.pubParameterName
                                        );

                  Parameter_Info parameter_Info =
                                       prvFullSectionInfo[firstSection].pubParameter_Info[parameterNumber];

                  // The result passes through the target parameter's pubValidate before it is
                  // queued.
                  depFormulaResult = parameter_Info.pubValidate(depFormulaResult);

                  parameterValues.Add(
                      new Parameter_Value(firstSection,
                              parameterNumber - 1, depFormulaResult)
                      );
              }
          } // for (; firstSection < lastSection; ++firstSection)
          // Null tells the callers there is nothing to apply.
          if (parameterValues.Count == 0)
              return null;
          return parameterValues;
      }


      private ConfigPluginTypes.Parameter_Info prvGetParameter_Info(
                    int parSectionCount,
                    ConfigPluginTypes.Parameter_FullName parParameter_FullName
                    )
       {
           // Resolves a trigger name to the parameter object that holds its current value.
           // Example: a trigger in the Port group, with the change coming from Port03, reads
           // Port03's parameter rather than the first instance's.
           int sectionNumber = prvFindSectionByName(
                 parParameter_FullName.pubSectionName) ;
           if ( sectionNumber == -1 )
               return null ;

           // For an indexable section, the changed instance is used. This assumes it belongs to
           // the same group as the trigger.
           if ( prvFullSectionInfo[sectionNumber].pubSectionType == "indexable" )
              sectionNumber = parSectionCount ;

           int parameterNumber = prvFindParameterByName(
                 prvFullSectionInfo[sectionNumber],
                 parParameter_FullName.pubParameterName);

           if ( parameterNumber == -1 )
              return null ;
           return prvFullSectionInfo[sectionNumber].
                               pubParameter_Info[parameterNumber ] ;

       }


      #region Dependency Formulas
      /// <summary>
      /// Both triggers must have type "int". Their values are parsed and the product is returned as
      /// decimal text; for example, 5 and 12 give "60". Other types are traced and give null.
      /// </summary>
      private string prvMultiplyP1ByP2(int parSectionCount,
                System.Collections.ArrayList parParameterList)
      {
          ConfigPluginTypes.Parameter_Info parameter_Info1 =
                   prvGetParameter_Info(parSectionCount,
                   (ConfigPluginTypes.Parameter_FullName)parParameterList[0]) ;
          ConfigPluginTypes.Parameter_Info parameter_Info2 =
                    prvGetParameter_Info(parSectionCount,
                    (ConfigPluginTypes.Parameter_FullName)parParameterList[1] ) ;

          if (
              parameter_Info1.pubParameterType == "int"
              &&
              parameter_Info2.pubParameterType == "int"
              )
          {
              int int1 = int.Parse(parameter_Info1.pubParameterValue);
              int int2 = int.Parse(parameter_Info2.pubParameterValue);
              return (int1 * int2).ToString();
          }
          else
          {
              System.Diagnostics.Trace.WriteLine
                  ("warning wrong parameter types in the prvMultiplyP1ByP2");
          }
          return null;
      }

      /// <summary>
      /// Copies the trigger's value only while that parameter is absent from the ini file;
      /// otherwise it returns null and nothing changes.
      /// </summary>
      private string prvGetValueByDefault(
          int parSectionCount,
          System.Collections.ArrayList parParameterList)
      {
          ConfigPluginTypes.Parameter_Info parameter_Info =
              prvGetParameter_Info(parSectionCount,
              (ConfigPluginTypes.Parameter_FullName)parParameterList[0]);

          if (!parameter_Info.pubPresentInIniFile)
              return parameter_Info.pubParameterValue;

          return null;
      }

      /// <summary>
      /// Integer division truncates toward zero, so 7 and 2 give "3". A zero divisor gives null, so
      /// the target keeps its value.
      /// </summary>
      private string prvDivideP1ByP2(int parSectionCount,
                      System.Collections.ArrayList parParameterList)
      {
          ConfigPluginTypes.Parameter_Info parameter_Info1 =
                    prvGetParameter_Info(parSectionCount,
                    (ConfigPluginTypes.Parameter_FullName)parParameterList[0] ) ;
          ConfigPluginTypes.Parameter_Info parameter_Info2 =
                    prvGetParameter_Info(parSectionCount,
                    (ConfigPluginTypes.Parameter_FullName)parParameterList[1] ) ;

          if (
              parameter_Info1.pubParameterType == "int"
              &&
              parameter_Info2.pubParameterType == "int"
              )
          {
              int int1 = int.Parse(parameter_Info1.pubParameterValue);
              int int2 = int.Parse(parameter_Info2.pubParameterValue);
              if (int2 != 0)
              {
                  return (int1 / int2).ToString();
              }
          }
          else
          {
              System.Diagnostics.Trace.WriteLine
                  ("warning wrong parameter types in the prvMultiplyP1ByP2");
          }
          return null;
      }

      /// <summary>
      /// Joins three constants and two values as c1 + v1 + c2 + v2 + c3. For example, "(", ",", ")"
      /// with 3 and 4 give "(3,4)". It needs at least three constants and two triggers.
      /// </summary>
      private string prvP1AndP2ToString(
                             int parSectionCount,
                             System.Collections.ArrayList parParameterList,
                             System.Collections.ArrayList parConstantStringList)
      {
          ConfigPluginTypes.Parameter_Info parameter_Info1 =
                   prvGetParameter_Info(parSectionCount,
                   (ConfigPluginTypes.Parameter_FullName)parParameterList[0] ) ;
          ConfigPluginTypes.Parameter_Info parameter_Info2 =
                    prvGetParameter_Info(parSectionCount,
                    (ConfigPluginTypes.Parameter_FullName)parParameterList[1]);

          String str1 = (string)parConstantStringList[0];
          String str2 = (string)parConstantStringList[1];
          String str3 = (string)parConstantStringList[2];

          return str1 + parameter_Info1.pubParameterValue +
                 str2 + parameter_Info2.pubParameterValue + str3;
      }

      // Daylight Savings Time parameter check dependency
      private string prvIfStr1EqualParameterValueThanChangeToStr2(
                             int parSectionCount,
                             System.Collections.ArrayList parParameterList,
                             System.Collections.ArrayList parConstantStringList)
      {
          // Compares the trigger's value with the first constant, without regard to case. If they
          // are equal, it returns the second constant unchanged; otherwise it returns null.
          ConfigPluginTypes.Parameter_Info parameter_Info1 =
                    prvGetParameter_Info(parSectionCount,
                    (ConfigPluginTypes.Parameter_FullName)parParameterList[0]);

          String str1 = (string)parConstantStringList[0];
          String str2 = (string)parConstantStringList[1];
          String str3 = parameter_Info1.pubParameterValue;

          str1 = str1.ToLower();
          str3 = str3.ToLower();

          if (str3 == str1)
              return str2;
          else return null;
      }

      /// <summary>
      /// Traces the unknown formula with its target and returns null, so no value changes.
      /// </summary>
      private string prvUnknownFormula(
          int parSectionCount,
          string parSectionName,
          string parParameterName)
      {
          System.Diagnostics.Trace.WriteLine("warning prvUnknownFormula:" +
              parSectionName + parParameterName + "section count" +
              parSectionCount.ToString()
              );
          return null;
      }
      #endregion Dependency Formulas

      /// <summary>
      /// Unpacks a Parameter_Value, whose parameter index is a host index.
      /// </summary>
      public bool pubSetParameterDefault(
          ConfigPluginTypes.Parameter_Value parParameter_Value)
      {
          return pubSetParameterDefault(
                 parParameter_Value.pubSectionCount,
                 parParameter_Value.pubParameterCount,
                 parParameter_Value.pubParameterValue);
      }

      /// <summary>
      /// Unpacks a Parameter_Value for pubSetParameterValue, passing parEraseOldValue through.
      /// </summary>
      public bool pubSetParameterValue(
          ConfigPluginTypes.Parameter_Value parParameter_Value, bool parEraseOldValue)
      {
          return pubSetParameterValue(
                 parParameter_Value.pubSectionCount,
                 parParameter_Value.pubParameterCount,
                 parParameter_Value.pubParameterValue, parEraseOldValue);
      }


      /// <summary>
      /// parParameterCount is a host index. A new default is accepted only when it differs from the
      /// current default, the parameter is absent from the ini file, and it has no unsaved edit.
      /// When accepted, it becomes the current and the saved value as well, so Save is not turned
      /// on, but dependencies still run.
      /// </summary>
      public bool pubSetParameterDefault(int parSectionCount,
                                 int parParameterCount, string parValue)
      {
          int actualParameterCount = parParameterCount + 1;
          FullParameter_Info fullParameterInfo =
                      prvFullSectionInfo[parSectionCount].pubParameter_Info[
                                                actualParameterCount ];

          if (fullParameterInfo.pubParameterDefaultValue != parValue
              && !fullParameterInfo.pubPresentInIniFile
              && fullParameterInfo.pubParameterValue ==
                                   fullParameterInfo.pubParameterOldValue
              )
          {
              fullParameterInfo.pubParameterDefaultValue = parValue;
              fullParameterInfo.pubParameterValue = parValue;
              fullParameterInfo.pubParameterOldValue = parValue;
              prvUpdateParameterInTheSummaryTable(parSectionCount, actualParameterCount);
              prvCheckDependency(parSectionCount, parParameterCount);
              return true;
          }
          else
              return false;

      }


      /// <summary>
      /// Matches the OnChangeValue signature, so the descriptors call it directly.
      /// parParameterCount is a host index. The summary cell is updated first, then dependencies
      /// run, possibly setting further values, and then the dirty flag is set. It always returns
      /// true.
      /// </summary>
      public bool pubSetParameterValue(int parSectionCount,
                                 int parParameterCount, string parValue, bool parEraseOldValue)
      {
          int actualParameterCount = parParameterCount + 1;
          FullParameter_Info fullParameterInfo =
                      prvFullSectionInfo[parSectionCount].pubParameter_Info[actualParameterCount];

          if (fullParameterInfo.pubParameterValue != parValue)
          {
              // With parEraseOldValue, the new value also becomes the saved value, so
              // prvSaveCurrentChanges will not send it, though the dirty flag is still set below.
              if (parEraseOldValue)
                fullParameterInfo.pubParameterOldValue = parValue;

              fullParameterInfo.pubParameterValue = parValue;
              prvUpdateParameterInTheSummaryTable(parSectionCount, actualParameterCount);
              prvCheckDependency(parSectionCount, parParameterCount);
              // "public_virtual" parameters never turn on Save, and prvSaveCurrentChanges never
              // sends them.
              if (fullParameterInfo.pubParameterAccessibility != "public_virtual")
              {
                  prvSomeParameterWasChanged = true;
                  this.prvSaveButton.Enabled = true;
              }
          }
          return true;
      }

      public bool pubSetSavedParameterValue(
          ConfigPluginTypes.Parameter_Value parParameter_Value)
      {
          return pubSetSavedParameterValue(
                 parParameter_Value.pubSectionCount,
                 parParameter_Value.pubParameterCount,
                 parParameter_Value.pubParameterValue);
      }



      /// <summary>
      /// Applies a value the host already holds. Current and saved value become equal, no
      /// dependencies run and the dirty flag is left as it is.
      /// </summary>
      public bool pubSetSavedParameterValue(int parSectionCount,
          int parParameterCount, string parValue)
      {
          int actualParameterCount = parParameterCount + 1;
          FullParameter_Info fullParameterInfo =
                      prvFullSectionInfo[parSectionCount].pubParameter_Info[actualParameterCount];

          if (fullParameterInfo.pubParameterValue != parValue)
          {
              fullParameterInfo.pubParameterOldValue = parValue;
              fullParameterInfo.pubParameterValue = parValue;
              prvUpdateParameterInTheSummaryTable(parSectionCount, actualParameterCount);
          }
          return true;
      }


      private void prvFillSectionComboBox()
      {
          if (prvSectionNumber == 0)
              return;

          if (prvSummaryTablePanel.InvokeRequired)
          {
              System.Diagnostics.Trace.WriteLine("prvFillSectionComboBox prvSummaryTablePanel.InvokeRequired");
              this.Invoke(new VoidDelegate(prvFillSectionComboBox));
          }
          else
          {
              // Clearing drops the selection to -1; the SelectedIndexChanged handler returns early
              // for that.
              prvSectionComboBox.Items.Clear();

              int i = 0;
              int summaryTableIndex = 0;
              while (i < prvSectionNumber)
              {
                  FullSectionInfo fullSectionInfo = prvFullSectionInfo[i];
                  String sectionName = fullSectionInfo.pubSectionName;

                  //++++++++++++++
                  int sectionNumberConfigFile = prvConfigControlSettings.pubFindSection(sectionName);
                  SectionSettings sectionSettings =
                      (SectionSettings)prvConfigControlSettings.pubSections[sectionNumberConfigFile];

                  //skip section if it isn't enable
                  if (fullSectionInfo.pubIndexableSectionCount != 0 ||
                      sectionSettings.pubEnableInPropertyGrid)
                  {
                      prvComboBoxIndexToSummaryTableIndex[summaryTableIndex] = i;
                      ++summaryTableIndex;

                      if (fullSectionInfo.pubSectionType == "indexable")
                      {
                          // The same suffix as prvSetSectionInThePropertyGrid uses, so its
                          // FindStringExact lookup finds this item.
                          sectionName += (fullSectionInfo.pubIndexableSectionCount + 1).ToString("D2");
                      /*
                       Service code: to format: sprintf("%02d" , x) use x.ToString("D2")
                       У первой индексированной секции может быть имя с индексом '1' или без индекса,
                       при этом у остальных секций этого типа будет числовой индекс.
                      */
                      } // if (fullSectionInfo.pubSectionType == "indexable")

                      prvSectionComboBox.Items.Add(sectionName);
                  }

                  ++i;

              } // while (i < prvSectionNumber)
          }
      }

      private void prvSetCurrentSectionInThePropertyGrid()
      {
          // Off the UI thread, it reruns on the UI thread; there it shows
          // prvCurrentSummarySection.
          if (prvSummaryTablePanel.InvokeRequired)
          {
              this.Invoke(new VoidDelegate(prvSetCurrentSectionInThePropertyGrid));
          }
          else
              prvSetSectionInThePropertyGrid(prvCurrentSummarySection);
      }

      private void prvSetSectionInThePropertyGrid(int parSectionCount)
      {
          // Negative or out-of-range indexes are ignored, which covers the -1 start value and a
          // stale index after a reload.
          if (parSectionCount < 0)
              return;

          if (!(parSectionCount < prvSectionNumber))
              return;

          EnumParameterDescriptor.CreateEnumBuilder();

          // The old collection is emptied before it is replaced, so anything still holding it sees
          // no properties.
          if (prvPropertiesDescriptor != null)
              prvPropertiesDescriptor.Clear();
          prvPropertiesDescriptor = new PropertyDescriptorCollection(null);

          FullSectionInfo fullSectionInfo = prvFullSectionInfo[parSectionCount];

          //++++++++++++++
          int sectionNumberConfigFile =
              prvConfigControlSettings.pubFindSection(fullSectionInfo.pubSectionName);
          SectionSettings sectionSettings =
              (SectionSettings)prvConfigControlSettings.pubSections[sectionNumberConfigFile];

          //++++++++++
          int numberOfParameters = fullSectionInfo.pubParameter_Info.Length;

          string sectionName = fullSectionInfo.pubSectionName;
          if (fullSectionInfo.pubSectionType == "indexable")
          {
              // The menu text names the group in the plural, such as "Copy to Ports...", and
              // prvCopyToSections reuses it as the dialog's caption.
              prvCopyToSectionsMenuItem.Text = "Copy to " + fullSectionInfo.pubSectionName +"s...";
              sectionName += (fullSectionInfo.pubIndexableSectionCount + 1).ToString("D2");
              prvCopyToSectionsMenuItem.Visible = true;
          }
          else
              prvCopyToSectionsMenuItem.Visible = false;

          // FindStringExact matches the whole name. If nothing matches, -1 clears the selection,
          // and the handler then returns early.
          int comboBoxIndex = prvSectionComboBox.FindStringExact(sectionName);
          // Raises SelectedIndexChanged only when the index changes. The handler then finds
          // prvCurrentSummarySection already equal, or the index unchanged, so no second rebuild
          // starts.
          prvSectionComboBox.SelectedIndex = comboBoxIndex;

          for (int j = 0; j < numberOfParameters; ++j)
          {
              FullParameter_Info fullParameterInfo = fullSectionInfo.pubParameter_Info[j];

              //++++++++++++
              int parameterNumber =
                  sectionSettings.pubFindParameter(fullSectionInfo.pubParameter_Info[j].pubParameterAlias);
              ParameterSettings parameterSettings =
                  (ParameterSettings)sectionSettings.pubParameters[parameterNumber];

              //++++++++++
              if (
                  fullParameterInfo.pubParameterEnable &&
                  notLineAllocationOrNeedToShowIt(fullParameterInfo) &&
                  (prvFullMode || fullParameterInfo.pubParameterAccessibility != "private") &&
                  !fullParameterInfo.pubShowOnlyInTheSummary &&
                  fullParameterInfo.pubParameterAccessibility != "public_read_only" &&
                  parameterSettings.pubEnableInPropertyGrid
                 )
              {
                  BaseParameterDescriptor curDescr;
                  // List-like types get a drop-down only with more than one possible value;
                  // otherwise they fall through to the plain string descriptor at the end.
                  if ((fullParameterInfo.pubParameterType == "enum" ||
                       fullParameterInfo.pubParameterType == "predefined_string" ||
                       fullParameterInfo.pubParameterType == "predefined_str_array") &&
                       fullParameterInfo.pubParameterRange > 1
                     )
                  {
                      EnumParameterDescriptor enumPropertyDescriptor = new EnumParameterDescriptor(
                                                                      fullParameterInfo.pubParameterAlias,
                                                                      fullParameterInfo.pubParameterValue,
                                                                      fullParameterInfo.pubParameterDefaultValue,
                                                                      fullParameterInfo.pubParameterPossibleValue,
                                                                      fullParameterInfo.pubParameterPossibleValueAlias
                                                                                 );
                      prvPropertiesDescriptor.Add(enumPropertyDescriptor);
                      curDescr = enumPropertyDescriptor;
                  }
                  else
                      if (fullParameterInfo.pubParameterType == "folder_string")
                      {
                          FolderNameParameterDescriptor stringPropertyDescriptor =
                                    new FolderNameParameterDescriptor(
                                               fullParameterInfo.pubParameterAlias);
                          prvPropertiesDescriptor.Add(stringPropertyDescriptor);

                          curDescr = stringPropertyDescriptor;
                          // Character and length limits are copied only for folder, file and list
                          // types here, and for type "string" in the last branch.
                          curDescr.pubDisabledChars =
                                                        fullParameterInfo.pubDisabledChars;
                          curDescr.pubMaxLength = fullParameterInfo.pubMaxLength;
                      }
                      else
                          if (fullParameterInfo.pubParameterType == "file_string")
                          {
                              FileNameParameterDescriptor stringPropertyDescriptor =
                                        new FileNameParameterDescriptor(fullParameterInfo.pubParameterAlias);
                              prvPropertiesDescriptor.Add(stringPropertyDescriptor);

                              curDescr = stringPropertyDescriptor;
                              curDescr.pubDisabledChars = fullParameterInfo.pubDisabledChars;
                              curDescr.pubMaxLength = fullParameterInfo.pubMaxLength;
                          }
                          else
                              if (fullParameterInfo.pubParameterType == "list_string")
                              {
                                  ListParameterDescriptor stringPropertyDescriptor =
                                            new ListParameterDescriptor(fullParameterInfo.pubParameterAlias);
                                  prvPropertiesDescriptor.Add(stringPropertyDescriptor);
                                  curDescr = stringPropertyDescriptor;
                                  curDescr.pubDisabledChars =
                                                                fullParameterInfo.pubDisabledChars;
                                  curDescr.pubMaxLength =
                                                               fullParameterInfo.pubMaxLength;
                              }
                              else
                                  if (fullParameterInfo.pubParameterType == "int_yes_no")
                                  {
                                      OffOnIntegerParameterDescriptor intParameterDescriptor =
                                                        new OffOnIntegerParameterDescriptor(
                                                                         fullParameterInfo.pubParameterAlias,
                                                                         fullParameterInfo.pubParameterValue,
                                                                         fullParameterInfo.pubParameterDefaultValue,
                                                                         fullParameterInfo.pubParameterMaximum,
                                                                         fullParameterInfo.pubParameterMinimum,
                                                                         false,
                                                                         true
                                                                                   );
                                      prvPropertiesDescriptor.Add(intParameterDescriptor);
                                      curDescr = intParameterDescriptor;
                                  }
                                  else
                                      if (fullParameterInfo.pubParameterType == "int")
                                      {
                                          IntParameterDescriptor intParameterDescriptor =
                                                    new IntParameterDescriptor(
                                                                fullParameterInfo.pubParameterAlias,
                                                                fullParameterInfo.pubParameterValue,
                                                                fullParameterInfo.pubParameterDefaultValue,
                                                                fullParameterInfo.pubParameterMaximum,
                                                                fullParameterInfo.pubParameterMinimum,
                                                                false);
                                          prvPropertiesDescriptor.Add(intParameterDescriptor);
                                          curDescr = intParameterDescriptor;
                                      }
                                      else
                                          if (fullParameterInfo.pubParameterType == "hex")
                                          {
                                              // "hex" and "hex8" build identical descriptors; both
                                              // pass true for hexadecimal.
                                              IntParameterDescriptor intParameterDescriptor =
                                                        new IntParameterDescriptor(
                                                                   fullParameterInfo.pubParameterAlias,
                                                                   fullParameterInfo.pubParameterValue,
                                                                   fullParameterInfo.pubParameterDefaultValue,
                                                                   fullParameterInfo.pubParameterMaximum,
                                                                   fullParameterInfo.pubParameterMinimum,
                                                                   true);
                                              prvPropertiesDescriptor.Add(intParameterDescriptor);
                                              curDescr = intParameterDescriptor;
                                          }
                                          else
                                              if (fullParameterInfo.pubParameterType == "hex8")
                                              {
                                                  IntParameterDescriptor intParameterDescriptor =
                                                      new IntParameterDescriptor(
                                                                fullParameterInfo.pubParameterAlias,
                                                                fullParameterInfo.pubParameterValue,
                                                                fullParameterInfo.pubParameterDefaultValue,
                                                                fullParameterInfo.pubParameterMaximum,
                                                                fullParameterInfo.pubParameterMinimum,
                                                                true
                                                );
                                                  prvPropertiesDescriptor.Add(intParameterDescriptor);
                                                  curDescr = intParameterDescriptor;
                                              }
                                              else
                                                  if (fullParameterInfo.pubParameterType == "float")
                                                  {
                                                      FloatParameterDescriptor floatParameterDescriptor =
                                                      new FloatParameterDescriptor(
                                                             fullParameterInfo.pubParameterAlias,
                                                             fullParameterInfo.pubParameterValue,
                                                             fullParameterInfo.pubParameterDefaultValue,
                                                             fullParameterInfo.pubParameterMaximum,
                                                             fullParameterInfo.pubParameterMinimum,
                                                             fullParameterInfo.pubParameterPrecision);
                                                      prvPropertiesDescriptor.Add(floatParameterDescriptor);
                                                      curDescr = floatParameterDescriptor;
                                                  }
                                                  else
                                                      if (fullParameterInfo.pubParameterType == "float_dbm")
                                                      {
                                                          DBmParameterDescriptor floatParameterDescriptor =
                                                                  new DBmParameterDescriptor(
                                                                  fullParameterInfo.pubParameterAlias,
                                                                  fullParameterInfo.pubParameterValue,
                                                                  fullParameterInfo.pubParameterDefaultValue,
                                                                  fullParameterInfo.pubParameterMaximum,
                                                                  fullParameterInfo.pubParameterMinimum,
                                                                  fullParameterInfo.pubParameterPrecision,
                                                                  false);
                                                          prvPropertiesDescriptor.Add(floatParameterDescriptor);
                                                          curDescr = floatParameterDescriptor;
                                                      }
                                                      else
                                                          if (fullParameterInfo.pubParameterType == "float_dbm_yes_no")
                                                          {
                                                              DBmParameterDescriptor floatParameterDescriptor =
                                                                      new DBmParameterDescriptor(
                                                                      fullParameterInfo.pubParameterAlias,
                                                                      fullParameterInfo.pubParameterValue,
                                                                      fullParameterInfo.pubParameterDefaultValue,
                                                                      fullParameterInfo.pubParameterMaximum,
                                                                      fullParameterInfo.pubParameterMinimum,
                                                                      fullParameterInfo.pubParameterPrecision,
                                                                      true);
                                                              prvPropertiesDescriptor.Add(floatParameterDescriptor);
                                                              curDescr = floatParameterDescriptor;
                                                          }
                                                          else
                                                              if (fullParameterInfo.pubParameterType == "hm_time")
                                                              {
                                                                  // Time parameters use the "HH:mm" format and pass
                                                                  // true, which allows the off state.
                                                                  HMTimeParameterDescriptor hmTimeDescriptor =
                                                                          new HMTimeParameterDescriptor(
                                                                              fullParameterInfo.pubParameterAlias,
                                                                              fullParameterInfo.pubParameterValue,
                                                                              fullParameterInfo.pubParameterDefaultValue,
                                                                              "HH:mm", true);
                                                                  prvPropertiesDescriptor.Add(hmTimeDescriptor);
                                                                  curDescr = hmTimeDescriptor;
                                                              }
                                                              else
                                                              {
                                                                  // Any type not named above gets a plain string
                                                                  // descriptor, and its section and alias are written
                                                                  // to the debug output.
                                                                  StringParameterDescriptor stringPropertyDescriptor =
                                                                            new StringParameterDescriptor(
                                                                              fullParameterInfo.pubParameterAlias);
                                                                  prvPropertiesDescriptor.Add(stringPropertyDescriptor);
                                                                  curDescr = stringPropertyDescriptor;
                                                                  if (fullParameterInfo.pubParameterType == "string")
                                                                  {
                                                                      curDescr.pubDisabledChars =
                                                                                     fullParameterInfo.pubDisabledChars;
                                                                      curDescr.pubMaxLength =
                                                                                    fullParameterInfo.pubMaxLength;
                                                                  }

                                                                  System.Diagnostics.Debug.WriteLine(
                                                            string.Format("section = {0} parameter = {1}",
                                                                          fullSectionInfo.pubSectionName,
                                                                          fullParameterInfo.pubParameterAlias)
                                                                                                     );
                                                              }

                                                      
                  // Settings shared by all descriptor kinds. pubSectnCount and pubParamCount are
                  // host indexes, so edits routed through pubOnChangeValue reach
                  // pubSetParameterValue with the +1 offset handled there.
                  curDescr.pubBaseForm = this;
                  curDescr.pubParamValue = fullParameterInfo .pubParameterValue ;
                  curDescr.pubParamDesc = fullParameterInfo.pubParameterComment;
                  curDescr.pubCategName = fullParameterInfo.pubParameterCategory;
                  curDescr.pubSetCategoryDescription(fullParameterInfo.pubParameterCategoryDesc);
                  curDescr.pubSetParameterDescription(fullParameterInfo.pubParameterComment);
                  // Called after the category and descriptions are set and before the grid sees
                  // the descriptor.
                  curDescr.pubFixAttributeArray();
                  curDescr.pubSectnName = fullSectionInfo.pubSectionName;
                  curDescr.pubSectnType = fullSectionInfo.pubSectionType;
                  curDescr.pubSectnIndexableCount = fullSectionInfo.pubIndexableSectionCount;
                  curDescr.pubSectnIndexableNumber = fullSectionInfo.pubIndexableSectionNumber;
                  curDescr.pubSectnCount = fullSectionInfo.pubCount;

                  curDescr.pubParamCount = fullParameterInfo.pubCount;
                  curDescr.pubReal = fullParameterInfo.pubReal;
                  curDescr.pubParamName = fullParameterInfo.pubParameterName;

                  // Grid edits take the same path as other changes: summary update, dependencies
                  // and dirty flag.
                  curDescr.pubOnChangeValue = new OnChangeValue(pubSetParameterValue);
              } // if (fullParameterInfo.pubParameterEnable && ...)
          } // for (int j = 0; j < numberOfParameters; ++j)
          // SelectedObjects rebuilds the grid every time; Mono's SelectedObject skips the object it shows
          prvSectionPropertyGrid.SelectedObjects = new object[] { this };
      }// len method

      private void SummaryDataGrid_CurrentCellChanged(object sender, System.EventArgs e)
      {
          // Finds the section whose stored grid is the sender; grids belong only to first
          // instances.
          int i = 0;
          for (; i < prvSectionNumber; i++)
              if (prvFullSectionInfo[i].pubSummaryDataGrid == sender)
              { break; }

          if (i < prvSectionNumber)
          {
              if (prvFullSectionInfo[i].pubSectionType == "indexable")
              {
                  int sectionIndexableNumber =
                       prvFullSectionInfo[i].pubSummaryDataGrid.CurrentCell.RowNumber;
                  // The first instance's count is 0, so this adds the clicked row number. Example:
                  // row 2 in the grid of section 4 selects section 6.
                  i -= prvFullSectionInfo[i].pubIndexableSectionCount - sectionIndexableNumber;
              }

              // The property grid is rebuilt only when the section actually changes, and
              // prvCurrentSummarySection is set before the rebuild.
              if (!(prvCurrentSummarySection == i))
              {
                  prvCurrentSummarySection = i;
                  prvSetSectionInThePropertyGrid(i);
              }
          }
      }

      /// <summary>
      /// Same grid lookup without the row step, so it always selects a group's first instance.
      /// </summary>
      private void SummaryDataGrid_Enter(object sender, System.EventArgs e)
      {
          int i = 0;
          for (; i < prvSectionNumber; i++)
              if (prvFullSectionInfo[i].pubSummaryDataGrid == sender)
              { break; }

          if (i < prvSectionNumber)
          {
              if (!(prvCurrentSummarySection == i))
              {
                  prvCurrentSummarySection = i;
                  prvSetSectionInThePropertyGrid(i);
              }
          }
      }
      private void prvSectionComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          // -1 shows up after Items.Clear and when nothing matched, and is ignored.
          int selectedIndex = prvSectionComboBox.SelectedIndex;
          if (selectedIndex < 0)
              return;
          // Turns the combo box position into a section index.
          selectedIndex = prvComboBoxIndexToSummaryTableIndex[selectedIndex];

          if (!(prvCurrentSummarySection == selectedIndex))
          {
              // The property grid is rebuilt before prvCurrentSummarySection changes; the
              // SelectedIndex it sets equals the current one, so no event fires again.
              prvSetSectionInThePropertyGrid(selectedIndex);
              prvCurrentSummarySection = selectedIndex;
          }
      }

      #region function required for explicit implementation of ICustomTypeDescriptor:

      public string GetClassName()
      {
          // The standard TypeDescriptor answer; passing true skips this custom descriptor, so
          // these calls do not loop back into this class.
          return TypeDescriptor.GetClassName(this, true);
      }

      public AttributeCollection GetAttributes()
      {
          return TypeDescriptor.GetAttributes(this, true);
      }

      public string GetComponentName()
      {
          return TypeDescriptor.GetComponentName(this, true);
      }

      public TypeConverter GetConverter()
      {
          return TypeDescriptor.GetConverter(this, true);
      }

      public EventDescriptor GetDefaultEvent()
      {
          return TypeDescriptor.GetDefaultEvent(this, true);
      }

      public PropertyDescriptor GetDefaultProperty()
      {
          return TypeDescriptor.GetDefaultProperty(this, true);
      }

      public object GetEditor(Type editorBaseType)
      {
          return TypeDescriptor.GetEditor(this, editorBaseType, true);
      }

      public EventDescriptorCollection GetEvents(Attribute[] attributes)
      {
          return TypeDescriptor.GetEvents(this, attributes, true);
      }

      public EventDescriptorCollection GetEvents()
      {
          return TypeDescriptor.GetEvents(this, true);
      }

      /// <summary>
      /// The attribute filter is ignored. The grid lists the section's parameter descriptors
      /// instead of the control's own properties, and gets null before any section has been shown.
      /// </summary>
      public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
      {
          return prvPropertiesDescriptor;
      }

      public PropertyDescriptorCollection GetProperties()
      {
          return prvPropertiesDescriptor;
      }

      /// <summary>
      /// The control owns every descriptor, so each GetValue and SetValue receives it as the
      /// component.
      /// </summary>
      public object GetPropertyOwner(PropertyDescriptor pd)
      {
          return this;
      }
      #endregion function required for explicit implementation of ICustomTypeDescriptor:

      #endregion Serialize PropertyBrowser

    #region window moving

    /// <summary>
    /// Set when the summary panel moves and cleared after the next Layout has rebuilt the grids, so
    /// a single move causes one rebuild.
    /// </summary>
    private bool prvLocationWasChanged = false;
    private void prvSummaryTablePanel_LocationChanged(object sender, EventArgs e)
    {
        prvLocationWasChanged = true;
    }

    private void prvSummaryTablePanel_Layout(object sender, LayoutEventArgs e)
    {
        // Rebuilds tables, rows and the combo box, but leaves the property grid as it is.
        if (prvLocationWasChanged)
        {
            prvResetSummaryTable();
            prvCreateSummaryDataTables();
            prvFillSummaryDataTables();
            prvFillSectionComboBox();
            prvLocationWasChanged = false;
        }
    }

    // finc the parameter by alias
    // if no parameter with this alias inside the section return -1
    private int prvFindParameterByAlias(FullSectionInfo parFullSectionInfo, string parParameterAlias)
    {
        // Exact, case-sensitive match on alias; returns the local slot index, or -1.
        ConfigPluginTypes.Parameter_Info[] parParameter_InfoArray =
                         parFullSectionInfo.pubParameter_Info;

        for (int i = 0; i < parParameter_InfoArray.Length; ++i)
            if (parParameter_InfoArray[i].pubParameterAlias == parParameterAlias)
                return i;
        return -1;

    }

    // finc the parameter by name (not by alias)
    // if no such paramemeter return -1
    private int prvFindParameterByName(FullSectionInfo parFullSectionInfo, string parParameterName)
    {
        // Case-insensitive match on name; returns the local slot index, so host index = result -
        // 1.
        ConfigPluginTypes.Parameter_Info[] parParameter_InfoArray =
                         parFullSectionInfo.pubParameter_Info;

        for (int i = 0; i < parParameter_InfoArray.Length; ++i)
            if (parParameter_InfoArray[i].pubParameterName.ToLower() == parParameterName.ToLower())
                return i;
        return -1;

    }

    // finc the section by name
    // if no such section return -1
    private int prvFindSectionByName(string parSectionName)
    {
        // Case-insensitive, first match; for an indexable group that is the count-0 instance.
        for (int i = 0; i < prvFullSectionInfo.Length; ++i)
            if (prvFullSectionInfo[i].pubSectionName.ToLower() == parSectionName.ToLower())
                return i;
        return -1;
    }

    // this function find the parameter value in the parSection by parameter name
    // if parameter with such a name do not exists the function return an empty string
    // the name must be exactly the same as name in the config file
    private string prvGetParameterValue(FullSectionInfo parFullSectionInfo, string parParameterName)
    {
        // Uses prvFindParameter, which matches names case-sensitively, so the name must match
        // exactly.
        ConfigPluginTypes.Parameter_Info parameter_Info = prvFindParameter(parFullSectionInfo, parParameterName);
        if (parameter_Info != null )
            return parameter_Info.pubParameterValue;
        else
            return "";
    }

    // the following function do the same as the previous one but deal not with the values but with aliases
    private string prvGetParameterAlias(FullSectionInfo parFullSectionInfo, string parParameterName)
    {
        // Same lookup as prvGetParameterValue, returning the alias, or an empty string when the
        // name is not found.
        ConfigPluginTypes.Parameter_Info parameter_Info = prvFindParameter(parFullSectionInfo, parParameterName);
        if (parameter_Info != null)
            return parameter_Info.pubParameterAlias;
        else
            return "";
    }

    // finc the parameter by name (not by alias)
    // if no such paramemeter return null
    private ConfigPluginTypes.Parameter_Info prvFindParameter(FullSectionInfo parFullSectionInfo, string parParameterName)
    {
        // Exact, case-sensitive name match returning the parameter object, unlike
        // prvFindParameterByName, which ignores case and returns an index.
        ConfigPluginTypes.Parameter_Info[] parParameter_InfoArray =
                         parFullSectionInfo.pubParameter_Info;

        for (int i = 0; i < parParameter_InfoArray.Length; ++i)
            if (parParameter_InfoArray[i].pubParameterName == parParameterName)
                return parParameter_InfoArray[i];
        return null;

    }


    /// <summary>
    /// Copies the selected property-grid value to chosen instances of the current indexable group.
    /// Ctrl+L or the context menu starts it.
    /// </summary>
    private void prvCopyToSections(object sender, System.EventArgs e)
    {
        ArrayList items = new ArrayList();
        ArrayList indexes = new ArrayList();
        if (prvCurrentSummarySection < 0)
            return;
        FullSectionInfo fullSectionInfo = prvFullSectionInfo[prvCurrentSummarySection];
        string sectionName = fullSectionInfo.pubSectionName;
        // The indexable parameter tells instances apart, so it is refused below and its value
        // labels each instance in the list.
        string parameterName = fullSectionInfo.pubIndexableParameter;
        string parameterAlias = prvGetParameterAlias(fullSectionInfo, parameterName);
        GridItem parameterItem = prvSectionPropertyGrid.SelectedGridItem;
        if (parameterItem == null)
            return;
        // The grid item's label is the descriptor's name, which is the alias, so the lookup is by
        // alias.
        int parameterNumber = prvFindParameterByAlias(fullSectionInfo, parameterItem.Label);
        if (parameterNumber < 0)
            return;
        string parameterValue = fullSectionInfo.pubParameter_Info[parameterNumber].pubParameterValue;

        if (fullSectionInfo.pubParameter_Info[parameterNumber].pubParameterName == parameterName)
        {
            MessageBox.Show("This Parameter cannot be copied",
                prvCopyToSectionsMenuItem.Text,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }
        else
        {
            // Lists every section with the same name: the suffixed instance name, padding spaces,
            // then that instance's indexable parameter value. indexes keeps the section index of
            // each list line.
            for (int i = 0; i < prvFullSectionInfo.Length; ++i)
            {
                if (prvFullSectionInfo[i].pubSectionName == sectionName)
                {
                    string item = sectionName + (prvFullSectionInfo[i].pubIndexableSectionCount + 1).ToString("D2")
                                    + "               " + prvGetParameterValue(prvFullSectionInfo[i], parameterName);
                    items.Add(item);
                    indexes.Add(i);
                }
            }

            CopyToSections copyToSectionsForm = 
                        new CopyToSections(prvCopyToSectionsMenuItem.Text, 
                                            "Section Name    " + parameterAlias, 
                                            items);
            copyToSectionsForm.ShowDialog();

            // The copy runs only when the dialog reports OK.
            if (copyToSectionsForm.pubOk)
            {
                System.Windows.Forms.ListBox.SelectedIndexCollection selectedIndexs =
                                                         copyToSectionsForm.pubGetSelectedItem();

                for (int i = 0; i < selectedIndexs.Count; i++)
                {
                    int selectedIndex = selectedIndexs[i];
                    // The list position maps back to a section index.
                    int realIndex = (int)indexes[selectedIndex];
                    // -1 gives the host index. With parEraseOldValue false, each copy is an
                    // unsaved edit and runs dependencies; instances that already hold the value do
                    // not change.
                    pubSetParameterValue(realIndex, parameterNumber - 1, parameterValue, false);
                }
            }
            // The dialog is disposed whether or not OK was chosen.
            copyToSectionsForm.Dispose();
        }
    }

    #endregion window moving

    /// <summary>
    /// Used with Invoke to rerun the UI-building methods on the UI thread.
    /// </summary>
    private delegate void VoidDelegate();

	} //end of class CConfigControl
} //end of namespace ConfigPlugin
