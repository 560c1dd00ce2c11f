/*
 * Dialog that edits the host name and the Enabled and Port options of the plugins marked present
 * in a ConfAppSettings instance. A tree has one root node tagged with the host string and one
 * child per present plugin tagged with a PluginInfo copy. Selecting a node swaps in a host or
 * plugin panel whose change handlers write straight into that node's Tag. Only the OK button
 * copies the tags back into the settings, matching children to present plugins by position, and
 * IsAccepted tells the caller which button closed the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ConfApp
{
    public class ConnectionConfig : Form
    {
        ConfAppSettings settings;

        Button btnCancel;
        Button btnOK;
        TreeView plugintree;
        /// <summary>
        /// True only when the form was closed by OK; Cancel or closing the window leaves it false.
        /// </summary>
        public bool IsAccepted { get { return isAccepted; } }

        static class CtlUtil
        {
            static public Label CreateLabel(string text, Point location)
            {
                Label lbl = new Label();
                lbl.Text = text;
                lbl.Location = location;
                lbl.AutoSize = true;
                return lbl;
            }
            static public TextBox CreateTextBox(Point location, Size size)
            {
                TextBox txt = new TextBox();
                txt.Location = location;
                txt.Size = size;
                return txt;
            }
            static public Button CreateButton(string text, Point location, int tabindex, EventHandler onclick)
            {
                Button btn = new Button();
                btn.Text = text;
                btn.Location = location;
                btn.TabIndex = tabindex;
                btn.Click += onclick;
                return btn;
            }
            static public CheckBox CreateCheckBox(string text, Point location)
            {
                CheckBox chkbox = new CheckBox();
                chkbox.Text = text;
                chkbox.Location = location;
                chkbox.AutoSize = true;
                return chkbox;
            }
        }
        private class HostSettingsControl : Control
        {
            TextBox txtHost;

            /// <summary>
            /// Host is assigned before the handler is attached, so filling in the initial text does
            /// not fire on_host_change.
            /// </summary>
            public HostSettingsControl(string host, EventHandler on_host_change)
            {
                InitializeControl();

                Host = host;
                txtHost.TextChanged += on_host_change;
            }
            private void InitializeControl()
            {
                SuspendLayout();

                this.Controls.Add(CtlUtil.CreateLabel("Host:", 
                    new Point(0, 0)));
                
                this.Controls.Add(txtHost = CtlUtil.CreateTextBox(
                    new Point(0, 20),
                    new Size(150, 40)));
                this.ResumeLayout();
                this.Size = new Size(250, 100);
                this.Visible = true;
            }
            public string Host
            {
                get { return txtHost.Text; }
                set { txtHost.Text = value; }
            }
        }

        private class PluginSettingsControl : Control
        {
            TextBox txtPort;
            CheckBox chkEnabled;

            /// <summary>
            /// Initial values are set before the handlers are attached, so they raise neither
            /// on_port nor on_enabled. The Enabled assignment goes to this class's Enabled
            /// property, which hides Control.Enabled and toggles the checkbox rather than the
            /// control's enabled state.
            /// </summary>
            public PluginSettingsControl(string port, bool enabled, EventHandler on_enabled, EventHandler on_port)
            {
                InitializeControl();

                Port = port;
                this.Enabled = enabled;
                txtPort.TextChanged += on_port;
                chkEnabled.CheckedChanged += on_enabled;
            }
            private void InitializeControl()
            {
                SuspendLayout();

                this.Controls.Add(chkEnabled = CtlUtil.CreateCheckBox("Enabled",
                    new Point(0, 0)));

                this.Controls.Add(CtlUtil.CreateLabel("Port number:",
                    new Point(0, 30)));

                this.Controls.Add(txtPort = CtlUtil.CreateTextBox(
                    new Point(0, 50),
                    new Size(150, 10)));

                this.ResumeLayout();
                this.Size = new Size(200, 200);
                this.Visible = true;
            }
            public string Port
            {
                get { return txtPort.Text; }
                set { txtPort.Text = value; }
            }
            public bool Enabled
            {
                get { return chkEnabled.Checked; }
                set { chkEnabled.Checked = value; }
            }

        }

        /// <summary>
        /// Children are added in GetPresentPlugins order, which UpdateSettingsByTree relies on.
        /// Each child's Tag is a copy, so panel edits leave the settings untouched until OK.
        /// </summary>
        void CreatePluginTree()
        {
            ArrayList treenodes = new ArrayList();
            List<PluginInfo> plugins = settings.GetPresentPlugins();
            for (int i = 0; i < plugins.Count; ++i) {
                PluginInfo plugin = plugins[i];
                TreeNode node = new TreeNode(plugin.Name);
                node.Tag = new PluginInfo(plugin);
                treenodes.Add(node);
            }
            TreeNode hostnode = new TreeNode(settings.Host ?? "",
                    (TreeNode[])treenodes.ToArray(typeof(TreeNode)));
            hostnode.Tag = settings.Host;
            plugintree.Nodes.Add(hostnode);
        }

        /// <summary>
        /// Child i is taken to be the i-th present plugin, so the set and order of present plugins
        /// must not change while the dialog is open. The root Tag holds the possibly edited host
        /// text.
        /// </summary>
        void UpdateSettingsByTree()
        {
            settings.Host = plugintree.Nodes[0].Tag as string;
            List<PluginInfo> plugins = settings.GetPresentPlugins();
            for (int i = 0; i < plugintree.Nodes[0].Nodes.Count; ++i) {
                PluginInfo plugin = plugintree.Nodes[0].Nodes[i].Tag as PluginInfo;
                plugins[i].Enabled = plugin.Enabled;
                plugins[i].Port = plugin.Port;
            }
        } 

        /// <summary>
        /// Panel currently shown beside the tree; null until a node is first selected.
        /// </summary>
        private Control nodectl = null;
        bool isAccepted = false;
        
        public ConnectionConfig(ConfAppSettings s)
        {
            InitializeComponent();
            isAccepted = false;
            settings = s;
            CreatePluginTree();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Selecting a node shows its panel. OK sets the flag and copies the edits back before
        /// closing, and Cancel closes without copying.
        /// </summary>
        private void InitializeComponent()
        {
            this.plugintree = new TreeView();
            this.plugintree.ImageIndex = -1;
            this.plugintree.Location = new Point(10, 10);
            this.plugintree.Anchor = AnchorStyles.Left | AnchorStyles.Right
                | AnchorStyles.Top | AnchorStyles.Bottom;
            this.plugintree.SelectedImageIndex = -1;
            this.plugintree.Size = new Size(160, 176);
            this.plugintree.TabIndex = 0;
            this.plugintree.AfterSelect += 
                delegate(object sender, TreeViewEventArgs e) {
                    ShowSettingsForNode(e.Node);
                };

            this.btnCancel = CtlUtil.CreateButton("&Cancel", new Point(191, 208), 6,
                delegate(object sender, EventArgs e)
                {
                    isAccepted = false;
                    this.Close();
                });
            btnCancel.Anchor = AnchorStyles.Bottom;
            this.btnOK = CtlUtil.CreateButton("&OK", new Point(71, 208), 7,
                delegate(object sender, EventArgs e)
                {
                    isAccepted = true;
                    UpdateSettingsByTree();
                    this.Close();
                });
            btnOK.Anchor = AnchorStyles.Bottom;

            this.SuspendLayout();
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(340, 246);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.plugintree);
            this.Text = "Connections";
            ResumeLayout(false);
        }

        /// <summary>
        /// Each edit in the host box updates both the root Tag, which OK copies to settings.Host,
        /// and the root node's label.
        /// </summary>
        private HostSettingsControl CreateHostSettingsControl(TreeNode node)
        {
            return new HostSettingsControl(
                settings.Host,
                delegate(object sender, EventArgs e) {
                    node.Tag =
                        plugintree.Nodes[0].Text = (sender as TextBox).Text;
                });
        }

        /// <summary>
        /// Both handlers close over the node's PluginInfo copy, so checkbox and port edits land in
        /// the Tag immediately.
        /// </summary>
        private PluginSettingsControl CreatePluginSettingsControl(TreeNode node)
        {
            PluginInfo pi = node.Tag as PluginInfo;
            return new PluginSettingsControl(
                pi.Port,
                pi.Enabled,
                delegate(object sender, EventArgs e) {
                    pi.Enabled = (sender as CheckBox).Checked;
                },
                delegate(object sender, EventArgs e) {
                    pi.Port = (sender as TextBox).Text;
                });
        }

        private void ShowSettingsForNode(TreeNode node)
        {
            // Only one settings panel is shown at a time; removing null on first selection is
            // allowed by Controls.Remove. The removed panel is disposed.
            this.Controls.Remove(nodectl);
            if (nodectl != null)
                nodectl.Dispose();
            // A string Tag marks the root host node; any other tag is treated as a plugin's
            // PluginInfo.
            this.Controls.Add(this.nodectl = 
                (typeof(string) != node.Tag.GetType())
                ? CreatePluginSettingsControl(node)
                : CreateHostSettingsControl(node));
            // Placed 10 pixels right of the tree, which is x = 10 + 160 + 10 = 180 with the
            // initial tree geometry.
            nodectl.Location = new Point(plugintree.Location.X + plugintree.Size.Width + 10, 10);
            nodectl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        }
    }

}
