/*
 * Shows a logger's event log in a read-only grid inside a plugin control. CPlugin receives the
 * ILoggerEventLog interface, creates CEventControl with it, and posts each incoming message onto
 * the control's thread, where the message is appended to a DataTable that is shown through a
 * filterable DataView. A 200 ms timer also polls the logger's current index and pulls in any
 * entries newer than the last one shown, and a gap in message indexes triggers a full reload.
 * Additions and reloads take one shared mutex, and the table is trimmed from the front to the
 * configured maximum. Settings come from EventControlSettings and are edited through
 * EventsFilterForm.
 */
using System;
using System.IO;
using System.Threading;
using System.Data;
using System.Collections;
using System.Reflection;
using System.Diagnostics;

using System.Windows.Forms;
using System.Drawing;

using Common;
using CSharpUtils;
using EventPluginTypes;

namespace EventPlugin
{
    /// <summary>
    /// pubSetLoggerEventLogInterface must be called before pubInitializeControl, because
    /// initialization reads source names and events from the logger interface.
    /// </summary>
    public class CEventControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

        private System.Windows.Forms.DataGrid prvEventLogDataGrid;
        private System.Windows.Forms.Timer prvTimer;

        /// <summary>
        /// Cleared to null when pubGetCurrentIndex throws, which stops the timer from polling after
        /// that.
        /// </summary>
        private EventPluginTypes.ILoggerEventLog prvILoggerEventLog = null;

        private System.Windows.Forms.MenuItem prvMenuItemSettings;
        private System.Windows.Forms.MenuItem prvMenuItemEventsFilter;
        private System.Windows.Forms.MenuItem prvMenuItemSaveEvents;
        private System.Windows.Forms.MenuItem prvMenuItemReloadEvents;

        /// <summary>
        /// Rows are appended in arrival order and trimmed at index 0, so the front of the table
        /// holds the oldest rows.
        /// </summary>
        private System.Data.DataTable prvEventLogDataTable;
        /// <summary>
        /// The grid binds to this view rather than to the table, so the Source filter and Save
        /// Events both see only the rows that pass the filter.
        /// </summary>
        private System.Data.DataView prvEventLogDataView;

        private EventControlSettings prvEventControlSettings;
        /// <summary>
        /// Read from the logger once at initialization and used to build the logger-only row
        /// filter.
        /// </summary>
        private string[] prvSourcesName;

        /// <summary>
        /// Snapshot of logger entries that fills the table, replaced on each initialization and
        /// reload.
        /// </summary>
        public System.Collections.ArrayList pubEventLogItems;
        //---------------------------------------
        public void pubInitializeControl()
        {
            prvInitializeEventLogTable();
			// Trims the table in case the logger returned more entries than the configured
			// maximum.
			prvRemoveEventsFromTableIfNeed();
            prvInitializeMenuItems();
        }
        //---------------------------------------
        public void pubSetLoggerEventLogInterface(EventPluginTypes.ILoggerEventLog parILoggerEventLog)
        {
            prvILoggerEventLog = parILoggerEventLog;
        }
        //---------------------------------------
        public void pubMessageEvent(EventPluginTypes.EventLogEntryInfo parEvent)
        {
			prvAddReceivedEvent(parEvent);
        }
        //---------------------------------------
		public MenuItem[] pubGetMenu()
		{
			// Only the Settings parent item is returned, and its three children carry the actions;
			// before pubInitializeControl the array holds a single null item.
			return new MenuItem[]{prvMenuItemSettings};
		}
        //---------------------------------------
        private ArrayList prvNewEventArrayList = new ArrayList();
        /// <summary>
        /// Taken while rows are added and while the table is rebuilt, and it covers the two index
        /// fields below as well.
        /// </summary>
        private Mutex prvNewEventArrayListMutex = new Mutex();
        /// <summary>
        /// False until the first row is added and again after a reload; while it is false, the next
        /// message is added without any order check and the timer does not poll.
        /// </summary>
        private bool prvPreviousEventIndexExist = false;
        /// <summary>
        /// pubIndex of the most recently added row, compared against incoming messages and against
        /// the logger's current index.
        /// </summary>
        private int prvPreviousEventIndex = 0;
        //---------------------------------------
        private void prvAddReceivedEvent(EventPluginTypes.EventLogEntryInfo parEvent)
        {
			prvNewEventArrayListMutex.WaitOne();
			// The incoming pubIndex minus one is compared with the last shown index. If they are
			// equal, the message directly follows and is added; if the received value is greater,
			// entries were missed and the table is reloaded; if it is smaller, the message was
			// already shown and is dropped. For example, with 10 last shown, pubIndex 11 gives 10
			// and is added, pubIndex 13 gives 12 and reloads, and pubIndex 9 gives 8 and is
			// dropped.
			int tmpReceivedIndex = parEvent.pubIndex - 1;
			bool tmpFlagReloadEvents = false;

			// Until a first entry has been shown, every message is shown with no ordering check.
			if(prvPreviousEventIndexExist)
			{
				if(prvPreviousEventIndex < tmpReceivedIndex)
				{
					tmpFlagReloadEvents = true;
				}
				else if(prvPreviousEventIndex > tmpReceivedIndex)
				{
					// The mutex is released on this early return as well, which keeps WaitOne and
					// ReleaseMutex paired.
					prvNewEventArrayListMutex.ReleaseMutex();
					return;
				}
				prvPreviousEventIndex = parEvent.pubIndex;
			}

			if(!tmpFlagReloadEvents)
			{
				prvAddEventToTable(parEvent);
				prvRemoveEventsFromTableIfNeed();
			}

			// The mutex is released before the reload because OnReloadEvents takes it itself.
			prvNewEventArrayListMutex.ReleaseMutex();

			if(tmpFlagReloadEvents)
				OnReloadEvents(null, null);
        }
        //---------------------------------------
        private void prvTimer_Tick(object sender, System.EventArgs e)
        {
            // Polling starts only after a row has been shown, and it stops once a failed call has
            // cleared the interface.
            if(prvPreviousEventIndexExist && prvILoggerEventLog != null)
            {
				int tmpCurrentIndex;
                try
                {
					tmpCurrentIndex = prvILoggerEventLog.pubGetCurrentIndex();
                }
                catch
                {
					// With the interface dropped, later ticks skip polling instead of repeating a
					// call that fails every 200 ms.
					prvILoggerEventLog = null;
					return;
                }

				if(prvPreviousEventIndex == tmpCurrentIndex)
				{
					// nothing changes in the events
					return;
				}

				ArrayList tmpArrayList = null;
				try
				{
					// Fetches entries starting from the last shown index; a failure is only
					// traced, and this tick then adds nothing.
					tmpArrayList = prvILoggerEventLog.pubGetEventLogArrayStartingFrom(prvPreviousEventIndex);
				}
				catch
				{
					Trace.WriteLine("exception in the prvILoggerEventLog.pubGetEventLogArrayStartingFrom");
				}
				
				if(tmpArrayList != null)
				{
					// Layout is suspended so the grid handles the whole batch of rows at once.
					prvEventLogDataGrid.SuspendLayout();
					prvNewEventArrayListMutex.WaitOne();
					int tmpArrayListCount = tmpArrayList.Count;
					for(int i = 0; i < tmpArrayListCount; i++)
					{
						// Each add advances prvPreviousEventIndex, so the next tick compares
						// against the newest fetched entry.
						prvAddEventToTable((EventPluginTypes.EventLogEntryInfo)tmpArrayList[i]);
					}
					prvNewEventArrayListMutex.ReleaseMutex();

					// Trims the oldest rows past the limit.
					prvRemoveEventsFromTableIfNeed();
					prvEventLogDataGrid.ResumeLayout();
				}
            }
        }
        //---------------------------------------
		private void prvRemoveEventsFromTableIfNeed()
		{
			int tmpRemovingItemNumber;
			// Rows are removed from the front until at most pubMaxEventsNumber remain. For
			// example, 230 rows with a limit of 200 means 30 removals at index 0; at or under the
			// limit nothing is removed, and a limit of 0 empties the table.
			tmpRemovingItemNumber = prvEventLogDataTable.Rows.Count - prvEventControlSettings.pubMaxEventsNumber;
			if(tmpRemovingItemNumber > 0)
			{
				for(int i = 0; i < tmpRemovingItemNumber; i++)
					prvEventLogDataTable.Rows.RemoveAt(0);
			}
		}
        //---------------------------------------
        private void prvAddEventToTable(EventPluginTypes.EventLogEntryInfo parEvent)
        {
            // Every field is stored as a string, the time through ToString. Recording pubIndex
            // here also sets the flag that enables order checks and timer polling.
            DataRow tmpRow = prvEventLogDataTable.NewRow();
            tmpRow["Type"] = parEvent.pubType;
            tmpRow["Time"] = parEvent.pubTime.ToString();
            tmpRow["Source"] = parEvent.pubSource;
            tmpRow["Message"] = parEvent.pubMessage;
            prvEventLogDataTable.Rows.Add(tmpRow);

			prvPreviousEventIndexExist = true;
			prvPreviousEventIndex = parEvent.pubIndex;
        }
        //---------------------------------------
        private void prvInitializeEventLogTable()
        {
            // create dataset
            string tmpDataSetName = "EventLogDataSet";
            // The table style below uses this name as its MappingName, which is how the grid picks
            // up the column styles for this table.
            string tmpTableName = "EventLogDataTable";
            DataSet tmpDataSet = new DataSet(tmpDataSetName);
            prvEventLogDataTable = tmpDataSet.Tables.Add(tmpTableName);

            // create columns
            string[] tmpColumnNames = new string[]{"Type", "Time", "Source", "Message"};
			// Widths in pixels, paired by position with the column names; the column count is
			// taken from this array.
			int[] tmpColumnWidths = new int[]{70, 120, 140, 800};
            int tmpColumnsNumber = tmpColumnWidths.Length;
            DataGridColumnStyle[] tmpGridColumnStyle = new DataGridColumnStyle[tmpColumnsNumber];
            for(int i = 0; i < tmpColumnsNumber; i++)
            {
                prvEventLogDataTable.Columns.Add(tmpColumnNames[i], typeof(string));

                DataGridTextBoxColumn tmpTextBoxColumn = new DataGridTextBoxColumn();
                tmpTextBoxColumn.Format = "";
                tmpTextBoxColumn.FormatInfo = null;
                tmpTextBoxColumn.HeaderText = tmpColumnNames[i];
                // MappingName ties each grid column to the DataTable column of the same name.
                tmpTextBoxColumn.MappingName = tmpColumnNames[i];
                tmpTextBoxColumn.Width = tmpColumnWidths[i];
                tmpGridColumnStyle[i] = tmpTextBoxColumn;
            }

            // add tables to dataset
            DataGridTableStyle tmpTableStyle = new DataGridTableStyle();
            tmpTableStyle.HeaderForeColor = SystemColors.ControlText;
            tmpTableStyle.MappingName = tmpTableName;
            tmpTableStyle.GridColumnStyles.AddRange(tmpGridColumnStyle);
            tmpTableStyle.HeaderBackColor = Color.PowderBlue;
            prvEventLogDataGrid.TableStyles.Add(tmpTableStyle);


            //-------------------------------
            prvSourcesName = new string[prvILoggerEventLog.pubGetSourcesNumber()];
            for(int i = 0; i < prvSourcesName.Length; i++)
                prvSourcesName[i] = prvILoggerEventLog.pubGetSourceName(i);


            prvEventLogDataView = new DataView(prvEventLogDataTable);
            prvEventLogDataView.AllowDelete = true;
            prvEventLogDataView.AllowEdit    = true;
            prvEventLogDataView.AllowNew     = true;
            prvEventLogDataGrid.DataSource = prvEventLogDataView;

            // Clearing and refilling happen under the same mutex that message and timer additions
            // take.
            prvNewEventArrayListMutex.WaitOne();
            prvNewEventArrayList.Clear();
            prvEventLogDataTable.Clear();


            prvGetEventsTable();
            prvFillEventsTable();
            prvFilterEventsInTheTable();

			prvNewEventArrayListMutex.ReleaseMutex();
        }
        //-------------------------------
        private void prvGetEventsTable()
        {
            // Monitoring is paused while up to pubMaxEventsNumber entries are read, then resumed.
            prvILoggerEventLog.pubStopMonitoring();
            pubEventLogItems = prvILoggerEventLog.pubGetEventLogArray(prvEventControlSettings.pubMaxEventsNumber);
            prvILoggerEventLog.pubStartMonitoring();
        }
        //-------------------------------
        private void prvFillEventsTable()
        {
            // Each added row updates prvPreviousEventIndex, so after the loop it holds the last
            // entry's pubIndex; an empty list leaves the index tracking unchanged.
            int tmpCount = pubEventLogItems.Count;
            for(int i = 0; i < tmpCount; i++)
            {
                // new event
                prvAddEventToTable((EventPluginTypes.EventLogEntryInfo)pubEventLogItems[i]);
            }
         }
        //-------------------------------
        private void prvFilterEventsInTheTable()
        {
            // With the option on, the view keeps only rows whose Source equals a logger source
            // name; for example, sources A and B give Source='A'OR Source='B'. If there are no
            // source names, the existing filter is left in place. With the option off, the empty
            // filter shows all rows.
            if(prvEventControlSettings.pubShowOnlyLoggerEvents)
            {
                if(prvSourcesName.Length > 0)
                {
                    string tmpCondition = "Source='" + prvEscapeFilterValue(prvSourcesName[0]) + "'"; 

                    for(int i = 1; i < prvSourcesName.Length; i++)
                        tmpCondition = tmpCondition + "OR Source='" + prvEscapeFilterValue(prvSourcesName[i]) + "'";

                    prvEventLogDataView.RowFilter = tmpCondition;
                }
            }
            else
                prvEventLogDataView.RowFilter = "";
        }
        //-------------------------------
        private static string prvEscapeFilterValue(string parValue)
        {
            // Doubles single quotes so that a name stays one string literal in the filter
            // expression, so App's becomes App''s; null is passed through and concatenates as
            // empty.
            if(parValue == null)
                return parValue;
            return parValue.Replace("'", "''");
        }

        /// <summary>
        /// Copies both values back however the dialog was closed, saves them, then trims rows to
        /// the new limit and reapplies the filter. Raising the limit adds no older rows until a
        /// reload.
        /// </summary>
        private void OnEventsFilter(object sender, System.EventArgs e)
        {
            EventsFilterForm tmpEventsFilterForm = new EventsFilterForm();
            tmpEventsFilterForm.pubMaximumEventsNumber = prvEventControlSettings.pubMaxEventsNumber;
            tmpEventsFilterForm.pubShowOnlyLoggerEvents = prvEventControlSettings.pubShowOnlyLoggerEvents;

            tmpEventsFilterForm.ShowDialog();

            prvEventControlSettings.pubMaxEventsNumber = tmpEventsFilterForm.pubMaximumEventsNumber;
            prvEventControlSettings.pubShowOnlyLoggerEvents = tmpEventsFilterForm.pubShowOnlyLoggerEvents;

            prvEventControlSettings.pubWriteSettings();

			prvEventLogDataGrid.SuspendLayout();
			prvRemoveEventsFromTableIfNeed();
			prvFilterEventsInTheTable();
            prvEventLogDataGrid.ResumeLayout();
        }

        /// <summary>
        /// Writes only the rows visible through the view, in view order, one line each as Type;
        /// Time; Source; Message.
        /// </summary>
        private void OnSaveEvents(object sender, System.EventArgs e)
        {
            SaveFileDialog tmpSaveFileDialog = new SaveFileDialog();
            tmpSaveFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            tmpSaveFileDialog.FilterIndex = 1;
            tmpSaveFileDialog.RestoreDirectory = true;


            if(tmpSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                StreamWriter tmpStreamWriter = new StreamWriter(tmpSaveFileDialog.FileName);
                if(tmpStreamWriter != null)
                {
                    int tmpCount = prvEventLogDataView.Count;
                    for(int i = 0; i < tmpCount; i++)
                    {
                        DataRowView tmpRow = prvEventLogDataView[i];
                        string tmpString = tmpRow["Type"].ToString() + "; " + tmpRow["Time"].ToString() + "; " + tmpRow["Source"].ToString() + "; " + tmpRow["Message"].ToString();
                        tmpStreamWriter.WriteLine(tmpString);
                    }
                    tmpStreamWriter.Close();
                }
            }
        }

        /// <summary>
        /// Also reached from prvAddReceivedEvent when a gap in indexes is found. Resetting the
        /// index tracking lets the first message after the refill through without an order check.
        /// </summary>
        private void OnReloadEvents(object sender, System.EventArgs e)
        {
            prvEventLogDataGrid.SuspendLayout();
            prvNewEventArrayListMutex.WaitOne();
            prvNewEventArrayList.Clear();
			prvPreviousEventIndexExist = false;
			prvPreviousEventIndex = 0;

            prvEventLogDataTable.Clear();

            prvGetEventsTable();
            prvFillEventsTable();
            prvFilterEventsInTheTable();
			prvNewEventArrayListMutex.ReleaseMutex();
            prvEventLogDataGrid.ResumeLayout();
        }

        /// <summary>
        /// Builds a Settings menu whose three children open the filter dialog, save the visible
        /// events and reload the table.
        /// </summary>
        private void prvInitializeMenuItems()
        {
            prvMenuItemSettings = new System.Windows.Forms.MenuItem();
            prvMenuItemEventsFilter = new System.Windows.Forms.MenuItem();
            prvMenuItemSaveEvents = new System.Windows.Forms.MenuItem();
            prvMenuItemReloadEvents = new System.Windows.Forms.MenuItem();

            prvMenuItemSettings.Index = -1;
            prvMenuItemSettings.Text = "&Settings";
            prvMenuItemSettings.MenuItems.Add(prvMenuItemEventsFilter);
            prvMenuItemSettings.MenuItems.Add(prvMenuItemSaveEvents);
            prvMenuItemSettings.MenuItems.Add(prvMenuItemReloadEvents);

            prvMenuItemEventsFilter.Index = 0;
            prvMenuItemEventsFilter.Text = "Events Filter...";
            prvMenuItemEventsFilter.Click += new System.EventHandler(OnEventsFilter);

            prvMenuItemSaveEvents.Index = 1;
            prvMenuItemSaveEvents.Text = "Save Events...";
            prvMenuItemSaveEvents.Click += new System.EventHandler(OnSaveEvents);

            prvMenuItemReloadEvents.Index = 2;
            prvMenuItemReloadEvents.Text = "Reload Events";
            prvMenuItemReloadEvents.Click += new System.EventHandler(OnReloadEvents);
        }
		//---------------------------------------
		public CEventControl()
		{
            // When no stored settings exist, defaults are used and written back at once.
            prvEventControlSettings = (EventControlSettings)EventControlSettings.pubReadSettings();
            if(prvEventControlSettings == null)
            {
                prvEventControlSettings = new EventControlSettings();
                prvEventControlSettings.pubWriteSettings();
            }
            // InitializeComponent creates prvTimer, so it must run before the timer is started.
            InitializeComponent();
		    prvTimer.Start();
        }

		protected override void Dispose( bool disposing )
		{
            // The timer is stopped first so that no tick runs while the control is being torn
            // down.
            prvTimer.Stop();
			if( disposing )
			{
				if (components != null) 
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
            this.components = new System.ComponentModel.Container();
            this.prvEventLogDataGrid = new System.Windows.Forms.DataGrid();
            this.prvTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.prvEventLogDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // prvEventLogDataGrid
            // 
            this.prvEventLogDataGrid.AllowNavigation = false;
            this.prvEventLogDataGrid.DataMember = "";
            this.prvEventLogDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prvEventLogDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.prvEventLogDataGrid.Location = new System.Drawing.Point(0, 0);
            this.prvEventLogDataGrid.Name = "prvEventLogDataGrid";
            this.prvEventLogDataGrid.ReadOnly = true;
            this.prvEventLogDataGrid.Size = new System.Drawing.Size(336, 264);
            this.prvEventLogDataGrid.TabIndex = 0;
            // 
            // prvTimer
            // 
            this.prvTimer.Interval = 200;
            this.prvTimer.Tick += new System.EventHandler(this.prvTimer_Tick);
            // 
            // CEventControl
            // 
            this.Controls.Add(this.prvEventLogDataGrid);
            this.Name = "CEventControl";
            this.Size = new System.Drawing.Size(336, 264);
            ((System.ComponentModel.ISupportInitialize)(this.prvEventLogDataGrid)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}

    //------------------------------------------------
    // main plugin class
    public class CPlugin : MarshalByRefObject, IPlugin, IEventPluginControl
    {
        /// <summary>
        /// The interface received from the host; while it is null, GetControl builds no control.
        /// </summary>
        private EventPluginTypes.ILoggerEventLog prvILoggerEventLog = null;
        private ArrayList prvEventLogItems;

        private CEventControl prvEventControl = null;


        //-----------------------------
        public Control GetControl()
        {
            // Each call made with an interface builds a fresh control and replaces the stored one,
            // setting the interface before initialization because initialization reads from it.
            // Without an interface, the previous control, which may be null, is returned.
            if(prvILoggerEventLog != null)
            {
                prvEventControl = new CEventControl();
                prvEventControl.pubEventLogItems = prvEventLogItems;
                prvEventControl.pubSetLoggerEventLogInterface(prvILoggerEventLog);
                prvEventControl.pubInitializeControl();
            }
            return prvEventControl;
        }
        //-----------------------------
        public string GetCaption()
        {
            return "Logger Event Log";
        }
        //-----------------------------
        public Icon GetIcon()
        {
            // Loaded from an embedded resource stream, asking for the 48 by 48 image.
            return new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("EventPlugin.EventPlugin.ico"), 48, 48);
        }
        //-----------------------------
        public MenuItem[] GetMenu()
        {
            // Null until GetControl has built a control.
            if(prvEventControl == null)
                return null;
            else
                return prvEventControl.pubGetMenu();
        }
        //-----------------------------
        public void ReleasePlugin()
        {
            if(prvEventControl != null)
            {
                // Once the field is null, pubMessageEvent drops incoming messages.
                prvEventControl.Dispose();             
                prvEventControl = null;
            }
        }
        //-----------------------------
        public bool NeedThisConnection(string parConnectionName)
        {
            return false;
        }
        //-----------------------------
        public void CheckControl()
        {}
        //-----------------------------
        public string GetVersion()
        {
            // Reports the file version of the assembly on disk.
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }
        //-----------------------------
        public void Connected(string parConnectionName)
        {}
        //-----------------------------
        public void pubSetLoggerEventLogInterface(EventPluginTypes.ILoggerEventLog parILoggerEventLog)
        {
            // A non-null interface leads to reading the settings, writing defaults if none exist,
            // and fetching up to the configured number of entries.
            prvILoggerEventLog = parILoggerEventLog;
            if(prvILoggerEventLog != null)
            {
                EventControlSettings tmpEventControlSettings = (EventControlSettings)EventControlSettings.pubReadSettings();
                if(tmpEventControlSettings == null)
                {
                    tmpEventControlSettings = new EventControlSettings();
                    tmpEventControlSettings.pubWriteSettings();
                }
                prvEventLogItems = prvILoggerEventLog.pubGetEventLogArray(tmpEventControlSettings.pubMaxEventsNumber);
            }
        }
        //-----------------------------
        public void pubMessageEvent(EventPluginTypes.EventLogEntryInfo parEvent)
        {
			// Messages arrive off the UI thread, so they are posted to the control's thread.
			// Messages that arrive before a control and its window handle exist are dropped.
			CEventControl tmpEventControl = prvEventControl;
			// The local copy keeps the null check and the invoke on one instance even if
			// ReleasePlugin clears the field in between.
			if(tmpEventControl != null && tmpEventControl.IsHandleCreated)
				tmpEventControl.BeginInvoke(new MethodInvoker(delegate{tmpEventControl.pubMessageEvent(parEvent);}));
        }
    }
}
