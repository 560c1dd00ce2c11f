/*
 * About dialog that stacks a fixed set of text labels, plus one label per caller-supplied version
 * string, 30 pixels apart, followed by a link label and an OK button. The constructor sizes the
 * window from the label count and fills the labels by index. It also reads the installed product
 * name from an uninstall registry entry. Clicking the link opens it through explorer.exe, and OK
 * closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using Microsoft.Win32;

namespace ConfApp
{
	public class FormAbout : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Label[] prvLabels;
		private int prvX = 30;
		private int prvY = 30;
		private int prvYStep = 30;
		private int prvBaseLabelsNumber = 6;
		private LinkLabel prvLinkLabel;
		private Button bOK;

		public FormAbout(Array parVersions)
		{
			InitializeComponent();
			int n = parVersions.Length;
            
			// Six fixed labels: index 0 shows the software version and 1 this program's file
			// version. The n version strings go to 2..n+1, and four contact lines go to n+2..n+5.
			int nLabelsInAll = prvBaseLabelsNumber + n;
			prvLabels = new Label[nLabelsInAll];

			int nextY = prvY;

            this.SuspendLayout();
            // Height leaves room for the labels plus the link, the button and margins. With n = 2
            // there are 8 labels at y = 30..240, the link at 270 and the button at 300 to 323, and
            // the height is (8 + 3.5) * 30 = 345.
            this.ClientSize = new System.Drawing.Size(292, (int)((nLabelsInAll + 3.5)*prvYStep));
			for (int k = 0; k < nLabelsInAll; k++)
			{
				Label label = new Label();
				label.AutoSize = true;
				label.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
				label.Location = new Point(prvX, nextY);
				label.Name = "Label" + k;
				label.Size = new Size(215, 13);
				label.TabIndex = k+1;
				label.Text = "Label" + k;
				label.Visible = true;
				nextY = nextY + prvYStep;
				Controls.Add(label);
				prvLabels[k] = label;
			}

			// Each element of parVersions must be a string or null; the cast throws for any other
			// type.
			for (int k = 0; k < n; k++)
				prvLabels[k+2].Text = (string)parVersions.GetValue(k);

			
			// Uses DisplayName, falling back to DisplayVersion and then "Unknown" when a value is
			// missing. Registry.GetValue returns null instead of the default if the key itself is
			// absent.
			string softwareVersion = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\WELLAVEX Audio Logger_is1",
				"DisplayName",
				Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\WELLAVEX Audio Logger_is1",
				"DisplayVersion", "Unknown"));


			prvLabels[0].Text = "Software version: " + softwareVersion;
			prvLabels[1].Text = "WELLAVEX Logger Integration Utility: " +
				FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

			prvLabels[n+2].Text = "Example Audio Systems, Inc. ";
			prvLabels[n+3].Text = "Contact information:";
			prvLabels[n+4].Text = "100 Example Street, Springfield, ST 00000";
			prvLabels[n+5].Text = "(555) 010-0000, FAX (555) 010-0001";

			prvLinkLabel = new LinkLabel();
			prvLinkLabel.AutoSize = true;
			prvLinkLabel.Location = new System.Drawing.Point(prvX, nextY);
			prvLinkLabel.Name = "LinkLabel";
			prvLinkLabel.Size = new Size(152, 13);
			// Tab order continues after the labels, which take 1..nLabelsInAll.
			prvLinkLabel.TabIndex = 1 + nLabelsInAll;
			prvLinkLabel.TabStop = true;
			prvLinkLabel.Text = "http://www.audio-vendor.example";
			prvLinkLabel.Visible = true;
			prvLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(prvLinkLabel_LinkClicked);
			nextY = nextY + prvYStep;
			Controls.Add(prvLinkLabel);

			bOK = new Button();
			bOK.Location = new System.Drawing.Point(109, nextY);
			bOK.Name = "bOK";
			bOK.Size = new System.Drawing.Size(75, 23);
			bOK.TabIndex = 2 + nLabelsInAll;
			bOK.Text = "OK";
			bOK.Click += new System.EventHandler(bOK_Click);
			Controls.Add(bOK);

            this.ResumeLayout(false);
            this.PerformLayout();
        }

		private void prvLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Microsoft.VisualBasic.Interaction.Shell("explorer.exe http://www.audio-vendor.example", Microsoft.VisualBasic.AppWinStyle.NormalFocus, false, 1000);
		}

		private void bOK_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbout));
            this.SuspendLayout();
            // 
            // FormAbout
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About WELLAVEX Logger Integration Utility";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
