/*
 * Builds the whole configuration once, in the constructor. Devices come from consecutive
 * [DeviceNN] sections, and each catalog section becomes one or more entries whose values are read
 * from the ini file or taken from the catalog default. Reads by index or by name go straight to
 * prvSections. Every write passes through prvSetValues under a lock on prvSections: validate,
 * follow dependencies, save to the ini file under its lock, commit in memory, issue a new
 * configuration ID, and then notify the registered notificators outside the lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ConfigFile;
using ConfigPluginTypes;
using ControlServer.Utils;
using CSharpUtils;

namespace ControlServer
{
    /// <summary>
    /// The ILoggerConfig that ControlServer publishes: the catalog's sections with their values
    /// from the ini file, an indexable section once per instance (Line once per line of the
    /// devices, the others once per [DeviceNN]). Edits are saved to the ini file and announced to
    /// every registered notificator.
    /// </summary>
    public class LoggerConfig : MarshalByRefObject, ILoggerConfig
    {
        /// <summary>
        /// Milliseconds that the ini reader and locker may wait for the file.
        /// </summary>
        private const int prvTimeout = 2000;

        private IIniFile prvIniFile;
        private ExtSectionInfoList prvSections = new ExtSectionInfoList();
        private DependencyInfoList prvDependencies;
        private List<DeviceEntry> prvDevices = new List<DeviceEntry>();
        /// <summary>
        /// A new GUID for each instance and for each saved change, and the value
        /// ConfigPluginConnection polls as its liveness check. The settings ID is fixed for the
        /// life of the instance.
        /// </summary>
        private string prvConfigurationID = Guid.NewGuid().ToString();
        private string prvSettingsID = Guid.NewGuid().ToString();
        private bool prvStarted;
        private event dlgNewConfigurationEvent prvNewConfiguration;
        private ICallbackScheduler prvScheduler = new CallbackImmediateScheduler();

        public LoggerConfig(string iniFileName, string catalogFileName)
        {
            LoggerCatalog catalog = LoggerCatalog.pubRead(catalogFileName);
            // Given prvSections while it is still empty; the sections are added below.
            prvDependencies = new DependencyInfoList(prvSections);
            prvDependencies.AddRange(catalog.pubDependencies);
            prvIniFile = new IniFile(iniFileName);
            using (iniFileReader reader = new iniFileReader(prvIniFile, prvTimeout))
            {
                IIniFile ini = reader.getFile();
                int lines = 0;
                // Numbering starts at Device01 and stops at the first gap. For example, Device01,
                // Device02 and Device04 give two devices.
                for (int n = 1; ini.HasSection("Device" + n.ToString("D2")); n++)
                {
                    DeviceEntry device = new DeviceEntry();
                    device.number = n;
                    device.sectionName = "Device" + n.ToString("D2");
                    device.type = ini.GetValue(device.sectionName, "Type");
                    // A missing or non-numeric Lines value makes int.Parse throw, and the
                    // constructor fails.
                    device.lineCount = int.Parse(ini.GetValue(device.sectionName, "Lines"));
                    // For example, Device01 with Lines=4 and Device02 with Lines=2 get firstLine 1
                    // and 5, and lines ends at 6.
                    device.firstLine = lines + 1;
                    lines += device.lineCount;
                    prvDevices.Add(device);
                }
                foreach (CatalogSection section in catalog.pubSections)
                {
                    SectionInfo info = section.pubSectionInfo;
                    bool indexable = info.pubSectionType == "indexable";
                    // With the devices above, a plain section gets 1 entry, Line gets 6 (Line01 to
                    // Line06), and any other indexable section gets 2.
                    int count = !indexable ? 1 : info.pubSectionName == "Line" ? lines : prvDevices.Count;
                    for (int k = 0; k < count; k++)
                    {
                        ExtSectionInfo ext = new ExtSectionInfo(indexable ? info.pubSectionName + (k + 1).ToString("D2") : info.pubSectionName);
                        ext.pubAliases[0] = new SectionInfo(info);
                        // The two fields take count and k exactly as assigned here. For example,
                        // Line03 of six gets 6 and 2.
                        ext.pubAliases[0].pubIndexableSectionNumber = count;
                        ext.pubAliases[0].pubIndexableSectionCount = k;
                        ext.pubAliases[0].pubParameterNumber = section.pubParameters.Length;
                        foreach (Parameter_Info described in section.pubParameters)
                        {
                            Parameter_Info parameter = new Parameter_Info(described);
                            // Looked up under the physical name. An absent key takes the catalog
                            // default and is flagged as not present in the ini file.
                            string value = ini.GetValue(ext.pubPhysicalName, parameter.pubParameterName);
                            parameter.pubPresentInIniFile = value != null;
                            parameter.pubParameterValue = value != null ? value : parameter.pubParameterDefaultValue;
                            ext.addParameter(parameter);
                        }
                        prvSections.Add(ext);
                    }
                }
            }
            prvStarted = true;
        }

        // published for as long as the server runs
        public override object InitializeLifetimeService()
        {
            // A null lease keeps the published object alive for as long as the server runs.
            return null;
        }

        public void SetConfigNotificator(IConfigNotificator parIConfigNotificator)
        {
            // Registering the same notificator twice adds it twice, and each Reset call removes
            // one of the copies.
            prvNewConfiguration += parIConfigNotificator.pubNewConfigurationEvent;
        }

        public void ResetConfigNotificator(IConfigNotificator parIConfigNotificator)
        {
            prvNewConfiguration -= parIConfigNotificator.pubNewConfigurationEvent;
        }

        public string GetConfigurationID() { return prvConfigurationID; }
        public string GetSettingsID() { return prvSettingsID; }
        public int GetSectionNumber() { return prvSections.Count; }
        public SectionInfo GetSectionInfo(int parSectionNumber) { return prvSections[parSectionNumber].pubAliases[0]; }
        public int GetDependencyNumber() { return prvDependencies.Count; }
        public Dependency_Info GetDependency_Info(int parDependencyNumber) { return prvDependencies[parDependencyNumber]; }
        public bool WasStarted() { return prvStarted; }

        public Parameter_Info GetParameter_Info(int parSectionNumber, int parParameterNumber)
        {
            return prvSections[parSectionNumber].pubParamList[parParameterNumber];
        }

        public SectionInfo GetSectionInfoByName(string parSectionName)
        {
            int section = prvSections.pubFindSectionIndex(parSectionName);
            return section == -1 ? null : GetSectionInfo(section);
        }

        public Parameter_Info GetParameter_InfoByName(string parSectionName, string parParameterName)
        {
            Parameter_Value place = prvFind(parSectionName, parParameterName, null);
            return place == null ? null : GetParameter_Info(place.pubSectionCount, place.pubParameterCount);
        }

        public string GetParameterValue(string parSectionName, string parParameterName)
        {
            Parameter_Info parameter = GetParameter_InfoByName(parSectionName, parParameterName);
            return parameter == null ? null : parameter.pubParameterValue;
        }

        public bool SetParameterValue(int parSectionNumber, int parParameterNumber, string parValue)
        {
            return prvSetValues(new List<Parameter_Value> { new Parameter_Value(parSectionNumber, parParameterNumber, parValue) });
        }

        public bool SetParameterValue(string parSectionName, string parParameterName, string parParameterValue)
        {
            return SetParameterValues1(new ArrayList { new Parameter_Value1(parSectionName, parParameterName, parParameterValue) });
        }

        public bool SetParameterValues(ArrayList parChangedParameters)
        {
            // ArrayList.ToArray throws InvalidCastException if any element is not a
            // Parameter_Value.
            return prvSetValues(new List<Parameter_Value>((Parameter_Value[])parChangedParameters.ToArray(typeof(Parameter_Value))));
        }

        // false, with nothing changed, when a name is not in the configuration
        public bool SetParameterValues1(ArrayList parChangedParameters)
        {
            List<Parameter_Value> values = new List<Parameter_Value>();
            foreach (Parameter_Value1 named in parChangedParameters)
            {
                Parameter_Value place = prvFind(named.pubSectionName, named.pubParameterName, named.pubParameterValue);
                // Returns before anything is validated or saved, so an unknown name leaves the
                // whole batch unapplied.
                if (place == null)
                    return false;
                values.Add(place);
            }
            return prvSetValues(values);
        }

        // the section (physical name such as Line03) and parameter indexes of a name, null when absent
        private Parameter_Value prvFind(string parSectionName, string parParameterName, string parValue)
        {
            int section = prvSections.pubFindSectionIndex(parSectionName);
            // -1 for an unknown parameter or an unknown section.
            int parameter = section == -1 ? -1 : prvSections[section].pubFindParameterIndex(parParameterName);
            return parameter == -1 ? null : new Parameter_Value(section, parameter, parValue);
        }

        /// <summary>
        /// Validates each value, adds what the dependencies derive from it, saves the changes to the
        /// ini file under its lock, then gives a new configuration ID and tells the notificators;
        /// false when the file can't be locked in time.
        /// </summary>
        private bool prvSetValues(List<Parameter_Value> parValues)
        {
            ConfigurationEventArgs args = new ConfigurationEventArgs();
            args.parChangedParameters = new ArrayList();
            // Writers are serialized by this lock; the read methods don't take it.
            lock (prvSections)
            {
                List<Parameter_Info> pending = new List<Parameter_Info>();
                try
                {
                    // the list grows with the derived values; an unchanged value ends a chain
                    for (int i = 0; i < parValues.Count; i++)
                    {
                        // For example, setting A may add a derived B through the dependencies. B
                        // is then processed by this same loop, and a B that validates to the value
                        // pubGetUpdatedParameterValue() reports is skipped, which ends that chain.
                        Parameter_Info parameter = GetParameter_Info(parValues[i].pubSectionCount, parValues[i].pubParameterCount);
                        string value = parameter.pubValidate(parValues[i].pubParameterValue);
                        if (value == parameter.pubGetUpdatedParameterValue())
                            continue;
                        parameter.pubUpdatedParameterValue = value;
                        pending.Add(parameter);
                        args.parChangedParameters.Add(new Parameter_Value(parValues[i].pubSectionCount, parValues[i].pubParameterCount, value));
                        // This grows the local list. SetParameterValues and SetParameterValues1
                        // pass lists they built themselves, so the caller's ArrayList stays
                        // unchanged.
                        parValues.AddRange(prvDependencies.pubCheckDependency(parValues[i].pubSectionCount, parameter.pubParameterName));
                    }
                    // When nothing differs, there is no file write, no new ID and no notification.
                    if (pending.Count == 0)
                        return true;
                    // Every changed value is written under the exclusive file lock, so a second
                    // change of the same parameter overwrites the first.
                    using (iniFileLocker locker = new iniFileLocker(prvIniFile, prvTimeout))
                        foreach (Parameter_Value changed in args.parChangedParameters)
                            locker.getFile().SetValue(prvSections[changed.pubSectionCount].pubPhysicalName,
                                GetParameter_Info(changed.pubSectionCount, changed.pubParameterCount).pubParameterName, changed.pubParameterValue);
                    foreach (Parameter_Info parameter in pending)
                    {
                        // Values are committed in memory only after the ini writes finished
                        // without an exception.
                        parameter.pubParameterValue = parameter.pubUpdatedParameterValue;
                        parameter.pubPresentInIniFile = true;
                    }
                }
                catch (configurationUnavailable)
                {
                    return false;
                }
                finally
                {
                    // Pending values are cleared on every path, including a failed lock.
                    foreach (Parameter_Info parameter in pending)
                        parameter.pubUpdatedParameterValue = null;
                }
                // The event args carry both the old and the new configuration ID.
                args.pubPreviousConfigurationID = prvConfigurationID;
                prvConfigurationID = args.pubNewConfigurationID = Guid.NewGuid().ToString();
            }
            // The event is read into a local after the lock is released, so the notificators run
            // outside it.
            dlgNewConfigurationEvent notificators = prvNewConfiguration;
            if (notificators != null)
                prvScheduler.schedule(notificators.GetInvocationList(),
                    delegate(Delegate call) { ((dlgNewConfigurationEvent)call)(args); },
                    delegate(Delegate call) { prvNewConfiguration -= (dlgNewConfigurationEvent)call; });
            return true;
        }
    }
}
