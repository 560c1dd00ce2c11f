/*
 * Drop-down control for an integer in decimal or hexadecimal form. It holds a NumericUpDown
 * bounded by the given minimum and maximum, plus an "off" checkbox when enable/disable is allowed.
 * The start text is parsed in the chosen base, and pubGetCurrentValue returns "off" while disabled
 * or the value as text otherwise.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace ConfigPlugin
{
	public class ExtendedInteger : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.NumericUpDown prvNumericUpDown;
		private System.Windows.Forms.CheckBox prvDisableCheckBox;
		private System.ComponentModel.Container components = null;

		private string prvCurrentValue;
		private int prvMaximumValue;
		private int prvMinimumValue;
		private bool prvIsHexadecimal;
		private bool prvEnableDisable;
		private bool prvDisable;

		public ExtendedInteger(string parCurrentValue, int parMaximumValue, int parMinimumValue, bool parIsHexadecimal, bool parEnableDisable, bool parDisable)
		{
			prvCurrentValue=parCurrentValue;
			prvEnableDisable=parEnableDisable;
			prvMaximumValue=parMaximumValue;
			prvMinimumValue=parMinimumValue;
			prvIsHexadecimal=parIsHexadecimal;
			
			// InitializeComponent reads all the fields set above, so they must be assigned before
			// this call.
			InitializeComponent();
			
			// Parses hex or decimal text, as InitializeComponent does; a value outside Minimum and
			// Maximum makes the NumericUpDown throw.
			prvNumericUpDown.Value=int.Parse(parCurrentValue, prvIsHexadecimal ? NumberStyles.HexNumber : NumberStyles.Integer);
				// Without enable/disable, prvDisableCheckBox is null and this branch is the only
				// place that touches it.
				if(prvEnableDisable)
			{
				prvDisable=parDisable;
				if(prvDisable)
				{
					this.prvNumericUpDown.Enabled=false;
					prvDisableCheckBox.Checked=true;
				}
				else
				{
					this.prvNumericUpDown.Enabled=true;
					prvDisableCheckBox.Checked=false;
				}
			}
			else prvDisable=false;
		}

		public object pubGetCurrentValue()
		{
			if(prvDisable) return "off";
			// A hexadecimal value is returned as hex text, the way it is read.
			prvCurrentValue=prvIsHexadecimal ? ((int)this.prvNumericUpDown.Value).ToString("X") : this.prvNumericUpDown.Value.ToString();
			return prvCurrentValue;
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
			this.prvNumericUpDown = new System.Windows.Forms.NumericUpDown();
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
			this.prvNumericUpDown.Location = new System.Drawing.Point(0, 0);
			this.prvNumericUpDown.Name = "prvNumericUpDown";
			this.prvNumericUpDown.Size = new System.Drawing.Size(this.Width, 20);
			this.prvNumericUpDown.Dock = DockStyle.Top;
			this.prvNumericUpDown.TabIndex = 0;
			this.prvNumericUpDown.Maximum = prvMaximumValue;
			this.prvNumericUpDown.Minimum = prvMinimumValue;
			if(prvIsHexadecimal)
			{
				this.prvNumericUpDown.Hexadecimal=true;
				this.prvNumericUpDown.Value=int.Parse(prvCurrentValue, NumberStyles.HexNumber);
			}
			else this.prvNumericUpDown.Value=int.Parse(prvCurrentValue, NumberStyles.Integer);
			this.Controls.Add(this.prvNumericUpDown);
			this.Name = "ExtendedInteger";
			this.ResumeLayout(false);
		}
		#endregion

		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			// The checkbox toggles both the control's Enabled state and prvDisable, which decides
			// whether pubGetCurrentValue returns "off".
			if(this.prvDisableCheckBox.Checked)
			{
				this.prvNumericUpDown.Enabled=false;
				prvDisable=true;
			}
			else
			{
				this.prvNumericUpDown.Enabled=true;
				prvDisable=false;
			}
		}
	}
}
