/*
 * Keeps the main window's placement, the chosen plugin, the host name and per-plugin options,
 * saved to ConfAppSettings.xml through the inherited serializer. ReadSettings loads that file or
 * starts from defaults. It then marks each plugin listed in plugin.cfg as present, creating
 * missing entries through FindOrAddPluginSettings, which the public lookup methods also use.
 * WriteSettings repairs invalid geometry before saving. HostInfo and PluginInfo are plain records;
 * Present is excluded from XML, so it only reflects the latest plugin.cfg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using CSharpUtils;
using System.Windows.Forms;
using System.Drawing;

namespace ConfApp
{
	public class ConfAppSettings : ObjectToFromFileSerializer
	{
		[XmlElement]
		public Point Location;
		[XmlElement]
		public Size Size;
		[XmlElement]
		public FormWindowState WindowState;
		[XmlElement]
		public string ActivePluginName;
        [XmlElement]
        public string Host;
        [XmlElement(Type = typeof(PluginInfo))]
        public ArrayList PluginSettings;
        public ConfAppSettings()
		{
			Size = new Size(800, 600);
            Host = "localhost";
        }

        /// <summary>
        /// Keeps PluginSettings order and returns the stored objects, not copies; ConnectionConfig
        /// matches its tree nodes to this list by index.
        /// </summary>
        public List<PluginInfo> GetPresentPlugins() {
            List<PluginInfo> present = new List<PluginInfo>();
            for (int i = 0; i < PluginSettings.Count; ++i) {
                PluginInfo pi = PluginSettings[i] as PluginInfo;
                if (pi.Present)
                    present.Add(pi);
            }
            return present;
        }

        /// <summary>
        /// A null or wrongly typed result from the base reader falls back to defaults. Presence is
        /// filled in afterwards because Present is never read from XML.
        /// </summary>
        public static ConfAppSettings ReadSettings()
        {
            ConfAppSettings settings = prtReadSettings("ConfAppSettings.xml", typeof(ConfAppSettings)) as ConfAppSettings;
            if (settings == null)
                settings = new ConfAppSettings();
            FillPluginPresence(settings);
            return settings;
        }
        private static void FillPluginPresence(ConfAppSettings settings) {
            // Opening throws if plugin.cfg is missing, so reading settings requires that file.
            StreamReader reader = new StreamReader("plugin.cfg");
            while (true) {
                string line = reader.ReadLine();
                if (line == null)
                    break;
                else {
                    // Blank lines and lines starting with '#' are skipped. Any other line is used
                    // verbatim, without trimming, as a plugin name, and a repeated name finds the
                    // same entry.
                    if (line == "" || line[0] == '#')
                        continue;
                    PluginInfo plugin = settings.FindOrAddPluginSettings(line);
                    plugin.Present = true;
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Example: a Size of (0, 450) is saved as (800, 450), and a Location of (-8, 20) as (100,
        /// 20). These are struct fields, so setting Width or X changes the stored value in place.
        /// </summary>
        public void WriteSettings()
		{
			if(Size.Width <= 0 )
				Size.Width = 800;
			if(Size.Height <= 0 )
				Size.Height = 600;
			if(Location.X < 0 )
				Location.X = 100;
			if(Location.Y < 0 )
				Location.Y = 100;
            prtWriteSettings("ConfAppSettings.xml", typeof(ConfAppSettings));
        }

        /// <summary>
        /// Exact-name linear search. When nothing matches it appends a new entry (enabled, no port,
        /// not present), so the result is never null.
        /// </summary>
        private PluginInfo FindOrAddPluginSettings(string name) {
            if (PluginSettings == null)
                PluginSettings = new ArrayList();
            foreach (PluginInfo pi in PluginSettings)
                if (pi.Name == name)
                    return pi;
            PluginInfo plugin = new PluginInfo(name);
            PluginSettings.Add(plugin);
            return plugin;
        }

        public void AdjustPluginSettings(string name, bool is_enabled, string port) {
            PluginInfo pi = FindOrAddPluginSettings(name);
            pi.Enabled = is_enabled;
            pi.Port = port;
        }

        public PluginInfo GetPluginSettings(string name) {
            return FindOrAddPluginSettings(name);
        }
    }

    public class HostInfo
    {
        public string pubName;
        public string pubAddress;
        public string pubPluginName;
        public bool pubEnable;
        private bool prvChanged;
        
        [XmlElement(Type = typeof(PluginInfo))]
        public ArrayList pubPluginsInfo;

        /// <summary>
        /// Copies only the name, address and enable flag; the other fields keep their defaults.
        /// </summary>
        public HostInfo(HostInfo parHostInfo)
        {
            this.pubEnable = parHostInfo.pubEnable;
            this.pubName = parHostInfo.pubName;
            this.pubAddress = parHostInfo.pubAddress;
        }

        public HostInfo()
        {
            this.pubPluginName = null;
            prvChanged = false;
            pubEnable = true;
        }
        public HostInfo(string parName)
        {
            this.pubName = parName;
            this.pubAddress = parName;
            this.pubPluginName = null;
            prvChanged = false;
            pubEnable = true;
        }
        public int pubFindPlugin()
        {
            return pubPluginName == null ? -1 : pubFindPlugin(pubPluginName);
        }
        /// <summary>
        /// Appends a new entry when no name matches. ArrayList.Add returns the new index, so with
        /// three entries and no match the result is 3, and this overload never returns -1.
        /// </summary>
        public int pubFindPlugin(string parName)
        {
            int i;

            if(pubPluginsInfo == null)
                pubPluginsInfo = new ArrayList();
            int number_of_plugins = this.pubPluginsInfo.Count;
            for (i = 0; i < number_of_plugins; i++)
            {
                PluginInfo pi = (PluginInfo)this.pubPluginsInfo[i];
                if (pi.Name == parName)
                    return i;
            }
            return (pubPluginsInfo.Add(new PluginInfo(parName)));
        }

        public bool pubIsChanged()
        {
            return prvChanged;
        }

        public void pubSetChanged(bool parChanged)
        {
            prvChanged = parChanged;
        }
    }

    public class PluginInfo
    {
        public bool Enabled;
        public string Port;
        public string Name;
        [XmlIgnore]
        public bool Present;
        public PluginInfo() {
            Enabled = true;
            Port = null;
            Name = null;
            Present = false;
        }
        /// <summary>
        /// Full copy including Present; the connection dialog edits such copies rather than the
        /// stored entries.
        /// </summary>
        public PluginInfo(PluginInfo o) {
            this.Enabled = o.Enabled;
            this.Port = o.Port;
            this.Name = o.Name;
            this.Present = o.Present;
        }
        public PluginInfo(string name) {
            this.Name = name;
            this.Port = null;
            this.Enabled = true;
            this.Present = false;
        }
    }
}
