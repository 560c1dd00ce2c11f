/*
 * Implements the logger-configuration plugin. CPlugin takes a logger configuration interface,
 * copies its sections, parameters and dependencies into local arrays, and hands them to a
 * CConfigControl that it creates on request. FullSectionInfo and FullParameter_Info extend the
 * configuration types with display state, including a synthetic "Section Name" entry in slot 0 of
 * each section's parameter array. Configuration and settings events are forwarded to the control's
 * UI thread, and CheckControl polls reload the control once a new configuration ID has been seen
 * on two polls in a row. GetControl builds nothing until pubSetLoggerConfigInterface has received
 * a non-null interface.
 */
using System;
using System.Data;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

using Common;   // from new common.dll

namespace ConfigPlugin
{
	/// <summary>
	/// GlobalizedProperty attribute must be assigned to a property which needs to be globalized.
	/// 
	/// Settings
	/// Name - the name of a resource
	/// Table - the name of resource table
	/// Description - the description of a resource
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=false, Inherited=true)]
	public class GlobalizedPropertyAttribute: Attribute
	{
		
		private string								resourceName								= "";
		private string								resourceDescription							= "";
		private string								resourceTable								= "";

		/// <summary>
		/// Only Name is passed positionally; Description and Table can be set as named arguments in
		/// the attribute usage.
		/// </summary>
		public GlobalizedPropertyAttribute(string name)
		{
			resourceName									= name;
		}
		
		public string Name
		{
			get{return resourceName;}set{resourceName = value;}
		}
		
		public string Description
		{
			get{return resourceDescription;}set{resourceDescription = value;}
		}
		
		public string Table
		{
			get{return resourceTable;}set{resourceTable = value;}
		}

	}

    /// <summary>
    /// A parameter entry with display state, built either from a logger parameter or as a synthetic
    /// summary-only row.
    /// </summary>
    public class FullParameter_Info : ConfigPluginTypes.Parameter_Info
    {
        /// <summary>
        /// holds the old value of parameter
        /// </summary>
        public string pubParameterOldValue;
        /// <summary>
        /// pubShowOnlyInTheSummary marks rows that the property grid skips; pubReal is false for
        /// rows that were not read from the logger configuration.
        /// </summary>
        public bool pubShowOnlyInTheSummary;
        public bool pubReal;
        /// <summary>
        /// parameter's order in parent structure
        /// </summary>
        public int pubCount = 0;
      
        /// <summary>
        /// Records the parameter's value at load time in pubParameterOldValue.
        /// </summary>
        public FullParameter_Info(ConfigPluginTypes.Parameter_Info parParameter_Info)
            :base(parParameter_Info)
        {
            pubParameterOldValue = parParameter_Info.pubParameterValue;
            pubShowOnlyInTheSummary = false;
            pubReal = true;
        }

        /// <summary>
        /// Builds a synthetic row, such as the "Section Name" entry that prvGetSectionsInfo puts in
        /// slot 0.
        /// </summary>
        public FullParameter_Info(string parName, string parValue)
            : base(parName, parValue)
        {
            pubParameterOldValue = parValue;
            pubShowOnlyInTheSummary = true;
            pubReal = false;
        }

        
    }
	
	public class FullSectionInfo : ConfigPluginTypes.SectionInfo
	{
		/// <summary>
		/// Slot 0 is the synthetic section-name row and slot i holds the logger's parameter i-1, so
		/// Length is pubParameterNumber + 1. The array stays null when pubParameterNumber is
		/// negative.
		/// </summary>
		public FullParameter_Info[] pubParameter_Info;
        public DataGrid pubSummaryDataGrid;
        public DataTable pubSummaryDataTable;
        public DataGridTableStyle pubSummaryDataGridTableStyle;
        /// <summary>
        /// Position of this section in the logger configuration, set by prvGetSectionsInfo.
        /// </summary>
        public int pubCount = 0;
        public bool pubReal = true;

		public FullSectionInfo(ConfigPluginTypes.SectionInfo parSectionInfo)
			:base(parSectionInfo)
		{
		}
	}
	
	/// <summary>
	/// Summary description for CPlugin.
	/// </summary>
	public class CPlugin : System.MarshalByRefObject, Common.IPlugin, ConfigPluginTypes.IConfigNotificator, ConfigPluginTypes.IConfigPluginControl
	{
		#region private attributes
		private ConfigPluginTypes.ILoggerConfig prvILoggerConfig = null;
		private CConfigControl prvConfigControl = null;
        /// <summary>
        /// Counts consecutive visible polls in pubCheckConfiguration whose ID differs from the one
        /// the control shows.
        /// </summary>
        private int prvConfigurationEventCount = 0;
        /// <summary>
        /// Configuration ID seen at the last load or at the last poll made while the control was
        /// visible.
        /// </summary>
        private string prvConfigurationID = "";

        private int prvSectionNumber = 0;
        private int prvDependencyNumber = 0;
        private FullSectionInfo[] prvFullSectionInfo;
        private ConfigPluginTypes.Dependency_Info[] prvDependencyInfo;
		#endregion
		
		#region IConfigNotificatorMembers;
		
		/// <summary>
		/// BeginInvoke queues the call on the control's UI thread and returns without waiting for
		/// it to run.
		/// </summary>
		public void pubNewConfigurationEvent(ConfigPluginTypes.ConfigurationEventArgs locEvent)
		{
            if (prvConfigControl != null)
			    prvConfigControl.BeginInvoke(new MethodInvoker(delegate() { prvConfigControl.pubNewConfigurationEvent(locEvent); }));
		}

		public void pubNewSettingsEvent()
		{
            if(prvConfigControl!=null)
			    prvConfigControl.BeginInvoke(new MethodInvoker(delegate() { prvConfigControl.pubNewSettingsEvent(); }));
		}

		#endregion

		#region IConfigPluginControlMembers
		/// <summary>
		/// Without a logger interface, this returns whatever control already exists, possibly null.
		/// Otherwise it builds a new control and hands it the arrays by reference, so both objects
		/// share them. It then sets the logger interface and initializes the control, in that
		/// order. A failure at any step is traced, the new control is disposed, and null is
		/// returned.
		/// </summary>
		public Control GetControl()
		{
			if (prvILoggerConfig != null)
			{
				prvConfigControl = null;
				try
				{
					prvConfigControl = new CConfigControl();
				}
				catch
				{
                    Trace.WriteLine("exception in the CPlugin::GetControl, place: prvConfigControl = new CConfigControl();");
					return null;
				}
				
				prvConfigControl.prvFullSectionInfo = prvFullSectionInfo;
				prvConfigControl.prvSectionNumber = prvSectionNumber;
				prvConfigControl.prvDependencyInfo = prvDependencyInfo;
				prvConfigControl.prvDependencyNumber = prvDependencyNumber;
                prvConfigControl.pubConfigurationID = prvConfigurationID;


				try
				{
					prvConfigControl.pubSetLoggerConfigInterface(prvILoggerConfig);
				}
				catch
				{
                    Trace.WriteLine("exception in the CPlugin::GetControl, place: prvConfigControl.pubSetLoggerConfigInterface(prvILoggerConfig);");
					prvConfigControl.Dispose();
					prvConfigControl = null;
					return null;
				}
				try
				{
                    prvConfigControl.pubInitializeControl();
				}
				catch(Exception e)
				{
                    Trace.WriteLine("exception in the CPlugin::GetControl, place: prvConfigControl.pubInitializeControl();");
                    Trace.WriteLine(e.ToString());
					prvConfigControl.Dispose();
					prvConfigControl = null;
					return null;
				}
			}
			return prvConfigControl;
		}
		
		public string GetCaption()
		{
			return "Logger Configuration";
		}
		
		public System.Drawing.Icon GetIcon()
		{
			// Reads the icon embedded in the assembly under this resource name and requests it at
			// 48 by 48.
			return new System.Drawing.Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("ConfigPlugin.ConfigPlugin.ico"), 48, 48);
		}
		
		/// <summary>
		/// Returns null until GetControl has produced a control.
		/// </summary>
		public MenuItem[] GetMenu()
		{
			if (prvConfigControl == null)
				return null;
			return prvConfigControl.pubGetMenu();
		}
		
		/// <summary>
		/// Disposes the current control; a later GetControl builds a new one.
		/// </summary>
		public void ReleasePlugin()
		{
			if (prvConfigControl != null)
			{
				prvConfigControl.Dispose();
				prvConfigControl = null;
			}
		}
		#endregion

        #region ICommonInterface
        public bool NeedThisConnection(string parConnectionName)
        {
            return false;
        }

        /// <summary>
        /// Swallows every exception from the poll, so a failing check only writes a trace line.
        /// </summary>
        public void CheckControl()
        {
            try
            {
                pubCheckConfiguration();
            }
            catch
            {
                Trace.WriteLine("some exception in the pubCheckConfiguration");
            }
        }

        public string GetVersion()
        {
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }


        public void Connected(string parConnectionName)
        {
        }

        #endregion

        

		#region Plugin Specific Methods
		
		/// <summary>
		/// this method is used for checking Logger Configuration interface pointer
		/// in the case of it is not null, then we will get needed information
		/// from the configuration.
		/// </summary>
		/// <param>parILoggerConfig</param>
		public void pubSetLoggerConfigInterface(ConfigPluginTypes.ILoggerConfig parILoggerConfig)
		{
			// Sections are read before dependencies. A null interface only clears the stored
			// pointer and keeps the arrays from an earlier load.
			prvILoggerConfig = parILoggerConfig;
			if (prvILoggerConfig != null)
			{
				prvGetSectionsInfo();
				prvGetDependencyInfo();
			}
		}

        /// <summary>
        /// Reloads only after a new ID has been seen on two visible polls in a row. For example, if
        /// the control shows "A" and the logger reports "B": poll 1 makes the count 1, but the
        /// stored ID is still "A", so nothing reloads and the stored ID becomes "B". Poll 2 makes
        /// the count 2 and the stored ID matches, so the control reloads and takes "B". Poll 3 then
        /// resets the count to 0. Polls made while the control is hidden change nothing.
        /// </summary>
        public void pubCheckConfiguration()
        {
            if (prvILoggerConfig == null)
                return;
            if (!prvILoggerConfig.WasStarted())
                return;

            string locConfigurationID = prvILoggerConfig.GetConfigurationID();
            if (prvConfigControl != null && prvConfigControl.Visible)
            {
                if (locConfigurationID != prvConfigControl.pubConfigurationID)
                    prvConfigurationEventCount++;
                else
                    prvConfigurationEventCount = 0;
                if (prvConfigurationEventCount >= 2 && prvConfigurationID == locConfigurationID)
                {
                    prvConfigControl.pubReloadData();
                    prvConfigControl.pubConfigurationID = locConfigurationID;
                    Trace.WriteLine("pubCheckConfiguration: " + locConfigurationID);
                }
                prvConfigurationID = locConfigurationID;
            }
        }

		/// <summary>
		/// gets info about the sections
		/// </summary>
		private void prvGetSectionsInfo()
		{
            // Below one section, this returns before reading the ID, so prvFullSectionInfo keeps
            // its earlier value (null on a first load) while prvSectionNumber holds the count just
            // read.
            prvSectionNumber = prvILoggerConfig.GetSectionNumber();
            if (prvSectionNumber < 1)
            {
                Trace.WriteLine("prvGetSectionsInfo: prvSectionNumber=" + prvSectionNumber.ToString());
                return;
            }
            prvConfigurationID = prvILoggerConfig.GetConfigurationID();

            prvFullSectionInfo = new FullSectionInfo[prvSectionNumber];

            for (int counter = 0; counter < prvSectionNumber; counter++)
            {
                FullSectionInfo locFullSectionInfo = new FullSectionInfo(prvILoggerConfig.GetSectionInfo(counter));
                prvFullSectionInfo[counter] = locFullSectionInfo;

                string locSectionName = locFullSectionInfo.pubSectionName;
                if (locFullSectionInfo.pubParameterNumber >= 0)
                {
                    // One extra slot for the section-name row; for example, pubParameterNumber 3
                    // gives 4 slots.
                    int locParameterNumber = locFullSectionInfo.pubParameterNumber + 1;
                    locFullSectionInfo.pubParameter_Info = new FullParameter_Info[locParameterNumber];
                    locFullSectionInfo.pubCount = counter;

                    // Indexable sections are shown with a two-digit suffix of count plus one, so a
                    // count of 4 yields the name followed by "05".
                    if (locFullSectionInfo.pubSectionType == "indexable")
                    {
                        locSectionName += (locFullSectionInfo.pubIndexableSectionCount + 1).ToString("D2");
                    }

                    locFullSectionInfo.pubParameter_Info[0] = new FullParameter_Info("Section Name", locSectionName);

                    for (int counter1 = 1; counter1 < locParameterNumber; counter1++)
                    {
                        // Slot counter1 takes logger parameter counter1 - 1, and pubCount keeps
                        // that logger-side index.
                        prvFullSectionInfo[counter].pubParameter_Info[counter1] = new FullParameter_Info(prvILoggerConfig.GetParameter_Info(counter, counter1 - 1));
                        prvFullSectionInfo[counter].pubParameter_Info[counter1].pubCount = counter1 - 1;
                    }
                }
            }
		}

		/// <summary>
		/// gets info about dependencies
		/// </summary>
		private void prvGetDependencyInfo()
		{
			// Dependencies are copied in the order the logger reports them.
			prvDependencyNumber = prvILoggerConfig.GetDependencyNumber();
			// With zero dependencies prvDependencyInfo is an empty array, as the control reads its Length.
			prvDependencyInfo = new ConfigPluginTypes.Dependency_Info[prvDependencyNumber];
			if (prvDependencyNumber == 0)
				return;

			for (int counter = 0; counter < prvDependencyNumber; counter++)
				prvDependencyInfo[counter] = prvILoggerConfig.GetDependency_Info(counter);
		}

		#endregion
	}
}
