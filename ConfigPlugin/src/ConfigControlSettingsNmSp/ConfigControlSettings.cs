/*
 * Holds the XML-serialized settings for the configuration control: an enable flag, the summary
 * panel size and a list of sections, each with its own list of per-parameter settings. Sections
 * and parameters are looked up by exact name with a linear scan, and the Find methods append
 * default entries for unknown names, so a lookup always yields a valid index. pubReadSettings
 * loads ConfigControlSettings.xml, seeds it from ConfigControlSettings.def when that gives null,
 * and otherwise merges in sections and parameters found only in the .def file. pubWriteSettings
 * saves back to the .xml.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections;

using CSharpUtils;

namespace ConfigControlSettingsNmSp
{
	/// <summary>
	/// summary description for Parameter.
	/// </summary>
	public class ParameterSettings
	{
		/// <summary>
		/// pubEnable is the summary-table check state and pubEnableInPropertyGrid the property-grid
		/// one, as SummaryTableConfigForm reads and writes them.
		/// </summary>
		public bool			pubEnable;
		public bool			pubEnableInPropertyGrid;
		public Size			pubCellSize;
		public string       pubName;
		
		/// <summary>
		/// Leaves every field at its default; XmlSerializer needs a parameterless constructor to
		/// build instances.
		/// </summary>
		public ParameterSettings()
		{
		}

        /// <summary>
        /// Defaults for a parameter that has no stored settings yet: shown in both views, with an
        /// 80 by 15 cell.
        /// </summary>
        public ParameterSettings(string parName)
        {
            pubName = parName;
            pubEnable = true;
            pubEnableInPropertyGrid = true;
            pubCellSize = new Size(80, 15);
        }

		/// <summary>
		/// Copies name, flags and cell size field by field; Size is a value type, so the copy
		/// shares no state with parParameter.
		/// </summary>
		public ParameterSettings(ParameterSettings parParameter)
		{
			pubName			= parParameter.pubName;
			pubEnable		= parParameter.pubEnable;
			pubEnableInPropertyGrid		= parParameter.pubEnableInPropertyGrid;
			pubCellSize		= new Size(80, 15);
			pubCellSize.Height	= parParameter.pubCellSize.Height;
			pubCellSize.Width 	= parParameter.pubCellSize.Width;
		}
	}
	
	/// <summary>
	/// summary description for SectionSettings.
	/// </summary>
	public class SectionSettings
	{
		public bool							pubEnable;
		public bool							pubEnableInPropertyGrid;
		public Size							pubRawHeaderSize;
		public string						pubName;
		/// <summary>
		/// Type tells XmlSerializer to write and read the untyped ArrayList items as
		/// ParameterSettings elements.
		/// </summary>
		[XmlElement(Type = typeof(ParameterSettings))]
		public ArrayList					pubParameters;

		public SectionSettings()
		{
		}

        public SectionSettings(string parName)
        {
            pubName = parName;
            pubEnable = true;
            pubEnableInPropertyGrid = true;
            pubRawHeaderSize = new Size(15, 15);
            pubParameters = new ArrayList();
        }


        /// <summary>
        /// Copies only the section's own fields; pubParameters starts empty and is filled
        /// afterwards by pubAddMissingSection.
        /// </summary>
        public SectionSettings(SectionSettings parSection)
        {
            pubName = parSection.pubName;
            pubEnable = parSection.pubEnable;
            pubEnableInPropertyGrid = parSection.pubEnableInPropertyGrid;
            pubRawHeaderSize = new Size(15, 15);
            pubRawHeaderSize.Height = parSection.pubRawHeaderSize.Height;
            pubRawHeaderSize.Width = parSection.pubRawHeaderSize.Width;
            pubParameters = new ArrayList();
        }
		
		/// <summary>
		/// returns the index of the parameter settings with the given name,
		/// adding default settings when they don't exist yet.
		/// </summary>
		public int pubFindParameter(string parName)
		{
			int locIndex;
			int locIndexAbove = pubParameters.Count;
			for (locIndex = 0; locIndex < locIndexAbove; locIndex++)
			{
				ParameterSettings locParameter = (ParameterSettings)pubParameters[locIndex];
				if (locParameter.pubName == parName)
				{
					break;
				}
			}
			// locIndex equals the count only when the scan found no match; with duplicate names
			// the first one wins. ArrayList.Add returns the new slot, for example 3 for a list
			// that held 3 entries.
			if (locIndex != locIndexAbove)
				return locIndex;
			else
			{
				ParameterSettings locParameter = new ParameterSettings(parName);
				locIndex = pubParameters.Add(locParameter);
				return locIndex;
			}
		}

        /// <summary>
        /// Adds a copy of parParameter when no entry has its name, an empty list included.
        /// </summary>
        public void pubAddMissingParameter(ParameterSettings parParameter)
        {
            ParameterSettings locParameter;
            int locIndex;
            int locIndexAbove = pubParameters.Count;
            for (locIndex = 0; locIndex < locIndexAbove; locIndex++)
            {
                locParameter = (ParameterSettings)pubParameters[locIndex];
                if (locParameter.pubName == parParameter.pubName)
                {
                    break;
                }
            }
            if (locIndex == locIndexAbove)
            {
                locParameter = new ParameterSettings(parParameter);
                pubParameters.Add(locParameter);
            }
        }

        /// <summary>
        /// Adds each entry of parParameters whose name is missing here; entries already present
        /// keep their stored values.
        /// </summary>
        public void pubCompareAndAddNonExistenSettings(ArrayList parParameters)
        {
            int locIndexAbove = parParameters.Count;
            for (int locIndex = 0; locIndex < locIndexAbove; locIndex++)
                pubAddMissingParameter((ParameterSettings)parParameters[locIndex]);
        }
	}

	/// <summary>
	/// summary description for ConfigControlSettings.
	/// </summary>
	public class ConfigControlSettings: ObjectToFromFileSerializer
	{
        [XmlElement()]
        public bool         pubEnable;
        [XmlElement()]
        public Size         pubSummaryTablePanelSize;
		[XmlElement (Type = typeof (SectionSettings))]
		public ArrayList	pubSections;

        /// <summary>
        /// When the first read gives null, the .def file overwrites the .xml and the read is
        /// repeated. A failed copy is swallowed, so the result can still be null. The relative
        /// paths resolve against the process's current directory.
        /// </summary>
        public static object pubReadSettings()
        {
            object obj;
            obj = prtReadSettings("ConfigControlSettings.xml", typeof(ConfigControlSettings));
            if (obj == null)
            {
                try
                {
                    File.Copy("ConfigControlSettings.def", "ConfigControlSettings.xml", true);
                }
                catch
                {
                }

                obj = prtReadSettings("ConfigControlSettings.xml", typeof(ConfigControlSettings));
            }
            else
            {
                // With a readable .xml, defaults only add what is missing; stored values are never
                // replaced by .def values.
                object locDefObj = prtReadSettings("ConfigControlSettings.def", typeof(ConfigControlSettings));
                if (locDefObj != null)
                    ((ConfigControlSettings)obj).pubCompareAndAddNonExistenSettings((ConfigControlSettings)locDefObj);
            }

            return obj;
        }

        /// <summary>
        /// Serializes this object through the base class into the same .xml file that
        /// pubReadSettings loads.
        /// </summary>
        public void pubWriteSettings()
        {
            prtWriteSettings("ConfigControlSettings.xml", typeof(ConfigControlSettings));
        }

		/// <summary>
		/// Defaults for a fresh object: enabled, a 460 by 500 summary panel and no sections.
		/// </summary>
		public ConfigControlSettings()
		{
            pubEnable = true;
            pubSummaryTablePanelSize = new Size(460, 500);
			pubSections = new ArrayList();
		}
        
        /// <summary>
        /// this method performs comparison between what was read from configcontrolsettings.xml and what
        /// exists in configcontrolsettings.def, and adds the sections and parameters
        /// which don't exist yet in this object.
        /// </summary>
        /// <param name="o"></param>
        public void pubCompareAndAddNonExistenSettings(ConfigControlSettings o)
        {
            int locIndexAbove = o.pubSections.Count;
            for (int locIndex = 0; locIndex < locIndexAbove; locIndex++)
                pubAddMissingSection((SectionSettings)o.pubSections[locIndex]);
        }
	
        /// <summary>
        /// this method looks for the given section and adds it when it doesn't exist,
        /// then adds the parameters of the given section which don't exist yet.
        /// </summary>
        /// <param name="parSection"></param>
		public void pubAddMissingSection(SectionSettings parSection)
		{
			SectionSettings locSectionSettings = null;
            int locIndex;
            int locIndexAbove = pubSections.Count;
            for (locIndex = 0; locIndex < locIndexAbove; locIndex++)
            {
                locSectionSettings = (SectionSettings)pubSections[locIndex];
                if (locSectionSettings.pubName == parSection.pubName)
                {
                    break;
                }
            }
            if (locIndex == locIndexAbove)
                locSectionSettings = new SectionSettings(parSection);

            // The parameters are merged before a new section is appended. A new section starts
            // with an empty list, so all its default parameters are copied in.
            locSectionSettings.pubCompareAndAddNonExistenSettings(parSection.pubParameters);

            if (locIndex == locIndexAbove)
                pubSections.Add(locSectionSettings);
		}

        /// <summary>
        /// Same lookup-or-append rule as SectionSettings.pubFindParameter; unknown names get a
        /// section built by the name constructor.
        /// </summary>
        public int pubFindSection(string parName)
        {
			int locIndex;
			int locIndexAbove = pubSections.Count;
			for (locIndex = 0; locIndex < locIndexAbove; locIndex++)
			{
				SectionSettings locSectionSettings = (SectionSettings)pubSections[locIndex];
				if (locSectionSettings.pubName == parName)
				{
					break;
				}
			}
			if (locIndex != locIndexAbove)
				return locIndex;
			else
			{
				SectionSettings locSectionSettings = new SectionSettings(parName);
				locIndex = pubSections.Add(locSectionSettings);
				return locIndex;
			}
        }
	}
}
