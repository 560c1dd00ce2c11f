/*
 * Drop-down control for a time-like value. It holds a DateTimePicker in up/down mode with a custom
 * format, plus an "off" checkbox when enable/disable is allowed. The constructor parses the start
 * text with DateTime.Parse, and pubGetCurrentValue returns "off" while disabled or the picker's
 * formatted text otherwise.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ConfigPlugin
{
	public class ExtendedDateTime : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.DateTimePicker prvDateTimePicker;
		private System.Windows.Forms.CheckBox prvDisableCheckBox;
		private System.ComponentModel.Container components = null;

		private string prvDateTimeString;
		private string prvFormat;
		private bool prvEnableDisable;
		private bool prvDisable;

		public ExtendedDateTime(string parDateTimeString, string parFormat, bool parEnableDisable, bool parDisable)
		{
			prvDateTimeString=parDateTimeString;
			prvEnableDisable=parEnableDisable;
			prvFormat=parFormat;
			
			// InitializeComponent reads prvEnableDisable and prvFormat, so both must be assigned
			// before this call.
			InitializeComponent();
			
			// DateTime.Parse throws for text it cannot read in the current culture.
			prvDateTimePicker.Value=DateTime.Parse(prvDateTimeString);
			if(prvEnableDisable)
			{
				prvDisable=parDisable;
				if(prvDisable)
				{
					this.prvDateTimePicker.Enabled=false;
					prvDisableCheckBox.Checked=true;
				}
				else
				{
					this.prvDateTimePicker.Enabled=true;
					prvDisableCheckBox.Checked=false;
				}
			}
			else prvDisable=false;
		}

		public object pubGetCurrentValue()
		{
			if(prvDisable) return "off";
			// The picker's text follows CustomFormat; for example, format "HH:mm" gives "07:30".
			prvDateTimeString=this.prvDateTimePicker.Text;
			return prvDateTimeString;
		}

		#region | Windows Form Designer generated code | 
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.prvDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			if(prvEnableDisable)
			{
				this.prvDisableCheckBox = new System.Windows.Forms.CheckBox();
				this.prvDisableCheckBox.Location = new System.Drawing.Point(38, 28);
				this.prvDisableCheckBox.Name = "prvDisableCheckBox";
				this.prvDisableCheckBox.TabIndex = 1;
				this.prvDisableCheckBox.Text = "off";
				this.prvDisableCheckBox.CheckedChanged+=new System.EventHandler(checkBox_CheckedChanged);
				this.Controls.Add(this.prvDisableCheckBox);
				this.Size = new System.Drawing.Size(70, 52);
			}
			else this.Size = new System.Drawing.Size(70, 28);
			this.prvDateTimePicker.Location = new System.Drawing.Point(0, 0);
			this.prvDateTimePicker.Name = "prvDateTimePicker";
			this.prvDateTimePicker.CustomFormat = prvFormat;
			this.prvDateTimePicker.Format = DateTimePickerFormat.Custom;
			this.prvDateTimePicker.Size = new System.Drawing.Size(this.Width, 20);
			this.prvDateTimePicker.Dock = DockStyle.Top;
			this.prvDateTimePicker.ShowUpDown = true;
			this.prvDateTimePicker.TabIndex = 0;
			this.Controls.Add(this.prvDateTimePicker);
			this.Name = "ExtendedDateTime";
			this.ResumeLayout(false);
		}
		#endregion

		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			if(this.prvDisableCheckBox.Checked)
			{
				this.prvDateTimePicker.Enabled=false;
				prvDisable=true;
			}
			else
			{
				this.prvDateTimePicker.Enabled=true;
				prvDisable=false;
			}
		}
	}
}
