using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace ConfigPlugin
{
	/// <summary>
	/// Represent a control unit for a value selection using trackbar
	/// </summary>
	public class ExtendedTrackBar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Value of minimun value of parameter
		/// </summary>
		private float prvMinimumValue;

		/// <summary>
		/// Value of maximum value of parameter
		/// </summary>
		private float prvMaximumValue;

		/// <summary>
		/// Value of current value of parameter
		/// </summary>
		private float prvCurrentValue;

		/// <summary>
		/// Value of precision of parameter
		/// </summary>
		private float prvPrecision;
				
		/// <summary>
		/// String representing format to show current value of parameter
		/// </summary>
		private string prvFormat;

		/// <summary>
		/// Track bar control
		/// </summary>
		private System.Windows.Forms.TrackBar prvTrackBar;

		/// <summary>
		/// Label control for minimum value
		/// </summary>
		private System.Windows.Forms.Label prvMinLabel;

		/// <summary>
		/// Label control for maximum value
		/// </summary>
		private System.Windows.Forms.Label prvMaxLabel;

		/// <summary>
		/// Label control for current value
		/// </summary>
		private System.Windows.Forms.Label prvCurLabel;

		/// <summary>
		/// Is possible to disable and enable parameter
		/// </summary>
		private bool prvEnableDisable;

		/// <summary>
		/// Checkbox control for disabling 
		/// </summary>
		private System.Windows.Forms.CheckBox prvDisableCheckBox;

		/// <summary>
		/// Specify whether parameter is disabled
		/// </summary>
		private bool prvDisable;

		/// <summary>
		/// Update label with current value.
		/// </summary>
		public void pubSetCurrentValue()
		{
			int parTackBarValue = prvTrackBar.Value;
			// Maps the trackbar position linearly onto the min..max range. Example: min 0, max 10,
			// Maximum 100 and position 25 give 0 + 25/100 * 10 = 2.5.
			prvCurrentValue = prvMinimumValue + (float)parTackBarValue / (float)prvTrackBar.Maximum * (prvMaximumValue-prvMinimumValue);
			// The dBV figure is the dBm value minus 3.2385375, then doubled by the next line.
			// Example: 10 dBm gives (10 - 3.2385375) * 2 = 13.522925 dBV.
			float parVoltValue = prvCurrentValue - 3.2385375F;
			parVoltValue += parVoltValue;
			prvCurLabel.Text = prvCurrentValue.ToString(prvFormat, CConfigControl.pubNumberFormatInfo)
				+ "dBm (" + parVoltValue.ToString(prvFormat, CConfigControl.pubNumberFormatInfo) + "dBV)"; 
		}

		/// <summary>
		/// Get value of current value, represented by this control. 
		/// In case of disable parameter return string "disable".
		/// </summary>
		/// <returns>Current value or a string "disable" if parameter is disabled</returns>
		public object pubGetCurrentValue()
		{
			// A disabled parameter reports the text "disable" instead of a number. Callers must
			// accept either a string or a float.
			if (prvDisable)
				return "disable";
			else
				return prvCurrentValue;
		}


		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ExtendedTrackBar(float parMinimumValue, float parMaximumValue, float parCurrentValue, float parPrecision, bool parEnableDisable, bool parDisable)
		{
			prvMinimumValue = parMinimumValue;
			prvMaximumValue = parMaximumValue;
			prvCurrentValue = parCurrentValue;
			prvEnableDisable = parEnableDisable;
			//Check value
			if (prvCurrentValue>prvMaximumValue)
				prvCurrentValue = prvMaximumValue;
			if (prvCurrentValue<prvMinimumValue)
				prvCurrentValue = prvMinimumValue;

			prvPrecision = parPrecision;
			//Initialize format
			prvFormat = "F";
			// Builds a fixed-point format such as "F2" for precision 2. It is used for the min,
			// max and current labels.
			prvFormat += prvPrecision.ToString();
			
			// The controls must exist before the trackbar and labels are set below.
			// InitializeComponent reads prvEnableDisable, so that flag has to be assigned before
			// this call.
			InitializeComponent();

			//Initialize track bar
			float parDistance = prvMaximumValue - prvMinimumValue;
			for (int i=0;i<prvPrecision;i++)
				parDistance *= 10F;
			// One trackbar step equals one unit in the last shown decimal. Example: range 0..5
			// with precision 2 gives 5 * 10 * 10 = 500 steps, so each step is 0.01.
			prvTrackBar.Maximum = (int)parDistance;
			// Ticks are placed every tenth of the range. When the range has fewer than 10 steps,
			// this truncates to 0.
			prvTrackBar.TickFrequency = (int)(parDistance / 10.0F);

			//Set track bar position
			float parTrackBarValue = prvTrackBar.Maximum * ((prvCurrentValue - prvMinimumValue)/(prvMaximumValue - prvMinimumValue));
			// Rounded to the nearest step, since ValueChanged recomputes the stored value from the
			// position; a truncated position would lower it by a step.
			prvTrackBar.Value = (int)Math.Round(parTrackBarValue);

			//Set labels values
			prvMinLabel.Text = prvMinimumValue.ToString(prvFormat, CConfigControl.pubNumberFormatInfo);
			prvMaxLabel.Text = prvMaximumValue.ToString(prvFormat, CConfigControl.pubNumberFormatInfo);
			float parVoltValue = prvCurrentValue - 3.2385375f;
			parVoltValue += parVoltValue;
			prvCurLabel.Text = prvCurrentValue.ToString(prvFormat, CConfigControl.pubNumberFormatInfo)
				+ "dBm (" + parVoltValue.ToString(prvFormat, CConfigControl.pubNumberFormatInfo) + "dBV)";

			//Initialize check box for enabling/disabling
			if (prvEnableDisable)
			{
				// The disabled state is taken from the arguments only when disabling is allowed.
				// Otherwise it stays false, and the checkbox is never created.
				prvDisable = parDisable;
				//Parameter is disabled
				if (prvDisable)
				{
					prvTrackBar.Enabled = false;
					prvDisableCheckBox.Checked = true;
				}
				else 
				{
					prvTrackBar.Enabled = true;
					prvDisableCheckBox.Checked = false;
				}
			}
			else
				prvDisable = false;
		}

		/// <summary>
		/// Every trackbar move recomputes the current value and refreshes the label, so
		/// prvCurrentValue always follows the slider.
		/// </summary>
		private void prvTrackBarValueChanged(object sender, System.EventArgs e)
		{
			pubSetCurrentValue();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.prvTrackBar = new System.Windows.Forms.TrackBar();
			this.prvMinLabel = new System.Windows.Forms.Label();
			this.prvMaxLabel = new System.Windows.Forms.Label();
			this.prvCurLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.prvTrackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// prvTrackBar
			// 
			this.prvTrackBar.Location = new System.Drawing.Point(30, 0);
			this.prvTrackBar.Maximum = 100;
			this.prvTrackBar.Name = "prvTrackBar";
			this.prvTrackBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.prvTrackBar.Size = new System.Drawing.Size(90, 45);
			this.prvTrackBar.TabIndex = 0;
			this.prvTrackBar.TickFrequency = 10;
			this.prvTrackBar.ValueChanged += new System.EventHandler(this.prvTrackBarValueChanged);
			// 
			// prvMinLabel
			// 
			this.prvMinLabel.Location = new System.Drawing.Point(0, 15);
			this.prvMinLabel.Name = "prvMinLabel";
			this.prvMinLabel.Size = new System.Drawing.Size(30, 15);
			this.prvMinLabel.TabIndex = 1;
			this.prvMinLabel.Text = "";
			this.prvMinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// prvMaxLabel
			// 
			this.prvMaxLabel.Location = new System.Drawing.Point(120, 15);
			this.prvMaxLabel.Name = "prvMaxLabel";
			this.prvMaxLabel.Size = new System.Drawing.Size(30, 15);
			this.prvMaxLabel.TabIndex = 2;
			this.prvMaxLabel.Text = "";
			this.prvMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// prvCurLabel
			// 
			this.prvCurLabel.Location = new System.Drawing.Point(25, 32);
			this.prvCurLabel.Name = "prvCurLabel";
			this.prvCurLabel.Size = new System.Drawing.Size(100, 15);
			this.prvCurLabel.TabIndex = 3;
			this.prvCurLabel.Text = "";
			this.prvCurLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ExtendedTrackBar
			// 
			this.Controls.Add(this.prvCurLabel);
			this.Controls.Add(this.prvMaxLabel);
			this.Controls.Add(this.prvMinLabel);
			this.Controls.Add(this.prvTrackBar);
			this.Name = "ExtendedTrackBar";
			if (prvEnableDisable)
			{
				//Create check box
				this.prvDisableCheckBox = new System.Windows.Forms.CheckBox();
				this.prvDisableCheckBox.Location = new System.Drawing.Point(38, 48);
				this.prvDisableCheckBox.Name = "prvDisableCheckBox";
				this.prvDisableCheckBox.TabIndex = 4;
				this.prvDisableCheckBox.Text = "Disable";
				this.prvDisableCheckBox.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
				this.Controls.Add(this.prvDisableCheckBox);
				this.Size = new System.Drawing.Size(150, 72);
			}
			else
				this.Size = new System.Drawing.Size(150, 48);
			((System.ComponentModel.ISupportInitialize)(this.prvTrackBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Check state of checkbox has changed.
		/// </summary>
		/// <param name="sender">Control that raised this event</param>
		/// <param name="parEventArgs">Standard event argument</param>
		private void checkBox_CheckedChanged(object sender, System.EventArgs parEventArgs)
		{
			//Disable track bar
			if (prvDisableCheckBox.Checked)
			{
				// Greys out the slider while disabled but keeps its position, so re-enabling
				// restores the previous value.
				prvTrackBar.Enabled = false;
				prvDisable = true;
			}
			else
			//Enable track bar
			{
				prvTrackBar.Enabled = true;
				prvDisable = false;
			}
		}
	}

	/// <summary>
	/// Extended version of BaseParameterDescriptor that interpret
	/// parameter value as string object.
	/// </summary>
	public class FileNameParameterDescriptor : BaseParameterDescriptor
	{
		/// <summary>
		/// Initialize new instance of FileNameParameterDescriptor
		/// </summary>
		/// <param name="parParamAlias">Alias name of parameter</param>
		public FileNameParameterDescriptor(string parParamAlias)
			: base(parParamAlias)
		{
			prvAttributeArray.Add(new EditorAttribute(typeof(FileNameEditor), typeof(UITypeEditor)));
		}
	}

	public class FloatDropDownEditor : UITypeEditor
	{
		public FloatDropDownEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Called when a UI type editor should display its UI, typically 
		/// because the user clicked a button, display a drop-down, or a modal dialog
		/// of some variety.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
		/// <param name="provider">A service provider object through which editing services 
		/// can be obtained.</param>
		/// <param name="value">An instance of the value being edited.</param>
		/// <returns>The new value of the object. If the value of the object has 
		/// not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService editorService =
				(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (editorService == null) 
			{
				// Without the editor service no drop-down can be shown, so null is returned
				// instead of a value.
				return null;
			}
			NumericUpDown parNumericControl = new NumericUpDown();
			try 
			{
				float parMaxValue = ((FloatParameterDescriptor)context.PropertyDescriptor).pubMaximumValue;
				float parMinValue = ((FloatParameterDescriptor)context.PropertyDescriptor).pubMinimumValue;
				int parPrecision = ((FloatParameterDescriptor)context.PropertyDescriptor).pubPrecision;
				double parIncrement = 1.0;
				for (int i=0;i<parPrecision;i++)
					parIncrement *= 0.1;
				// The step is 10^-precision. Example: precision 3 gives 0.001, shown with 3
				// decimal places.
				parNumericControl.Increment = Convert.ToDecimal(parIncrement);
				// A bound that fell back to the float range takes the widest decimal one, which is
				// narrower.
				parNumericControl.Maximum = parMaxValue == float.MaxValue ? decimal.MaxValue : Convert.ToDecimal(parMaxValue);
				parNumericControl.Minimum = parMinValue == float.MinValue ? decimal.MinValue : Convert.ToDecimal(parMinValue);
				parNumericControl.DecimalPlaces = parPrecision;
				// The value arrives as the string formatted by GetValue. It is parsed with the
				// same number format so the decimal separator matches. A value outside
				// Minimum..Maximum makes the Value setter throw.
				parNumericControl.Value = decimal.Parse(value.ToString(), CConfigControl.pubNumberFormatInfo);
					
				editorService.DropDownControl(parNumericControl);
				// A decimal is returned. FloatParameterDescriptor.SetValue sees that this is not a
				// string and parses it with the current culture.
				return parNumericControl.Value;
			}
			finally
			{
				if (parNumericControl != null) parNumericControl.Dispose();
			}
		}
	}

	/// <summary>
	/// Extended version of BaseParameterDescriptor that interpret
	/// parameter value as float object.
	/// </summary>
	public class FloatParameterDescriptor : BaseParameterDescriptor
	{
		/// <summary>
		/// Set new value of current string value of this parameter
		/// </summary>
		/// <param name="parParamValue">New string parameter of current value</param> 
		public override void pubSetCurrentValue(string parParamValue)
		{
			prvCurrentValue = float.Parse(parParamValue, CConfigControl.pubNumberFormatInfo);
		}

		/// <summary>
		/// Set value of default string value of this parameter
		/// </summary>
		/// <param name="parParamValue">New string parameter of current value</param> 
		public override void pubSetDefault(string parParamValue)
		{
			//Parse float value
			float parNewValue = float.Parse(parParamValue, CConfigControl.pubNumberFormatInfo);
			// Repeating the same default leaves the current value alone. Only a different default
			// overwrites the current value as well.
			if (parNewValue == prvDefaultValue)
				return;
			prvCurrentValue = parNewValue;
			prvDefaultValue = parNewValue;
		}

		/// <summary>
		/// Current value of float parameter
		/// </summary>
		private float prvCurrentValue = 0.0F;

		/// <summary>
		/// Default value of float parameter
		/// </summary>
		private float prvDefaultValue = 0.0F;

		/// <summary>
		/// Maximum value of float parameter
		/// </summary>
		public float pubMaximumValue = 0;

		/// <summary>
		/// Minimum value of float parameter
		/// </summary>
		public float pubMinimumValue = 0;

		/// <summary>
		/// Precision of float parameter
		/// </summary> 
		public int pubPrecision = 0;

		/// <summary>
		/// String defiling for format of float parameter
		/// </summary>
		public string pubFormat;

		/// <summary>
		/// Initialize new instance of FloatParameterDescriptor
		/// </summary>
		/// <param name="parParamAlias">Alias name of parameter</param>
		/// <param name="parParamCurValue">String value of current parameter value</param>
		/// <param name="parParamDefault">String value of default parameter value</param>
		/// <param name="parMaximumValue">String value of maximum parameter value</param>
		/// <param name="parMinimumValue">String value of minimum parameter value</param>
		public FloatParameterDescriptor(string parParamAlias, string parParamCurValue, 
			string parParamDefault, string parMaximumValue, string parMinimumValue, 
			string parPrecision)
			: base(parParamAlias)
		{
			//Parse precision
			try
			{
				// If the precision text is invalid, precision stays 0 and the format becomes "F0".
				pubPrecision = int.Parse(parPrecision);
			}
			catch (Exception){}
			pubFormat = "F";
			pubFormat += pubPrecision.ToString();
			//Parse maximum value
			try
			{
				pubMaximumValue = float.Parse(parMaximumValue.ToString(), CConfigControl.pubNumberFormatInfo);
			}
			catch (Exception)
			{
				// A missing or invalid bound falls back to the widest float range, so clamping has
				// no effect on that side.
				pubMaximumValue = float.MaxValue;
			}

			//Parse minimum value
			try
			{
				pubMinimumValue = float.Parse(parMinimumValue.ToString(), CConfigControl.pubNumberFormatInfo);
			}
			catch (Exception)
			{
				pubMinimumValue = float.MinValue;
			}

			//Parse default value
			try
			{
				prvDefaultValue = float.Parse(parParamDefault.ToString(), CConfigControl.pubNumberFormatInfo);
			}
			catch (Exception)
			{
				prvDefaultValue = 0.0F;
			}

			//Parse current value
			try
			{
				prvCurrentValue = float.Parse(parParamCurValue.ToString(), CConfigControl.pubNumberFormatInfo);
			}
			catch (Exception)
			{
				// A current value that cannot be parsed falls back to the default, so the default
				// must be parsed before this.
				prvCurrentValue = prvDefaultValue;
			}

			prvAttributeArray.Add(new EditorAttribute(typeof(FloatDropDownEditor), typeof(UITypeEditor)));
		}

		/// <summary>
		/// Returns a string representing the value of this control given by the property.
		/// </summary>
		/// <param name="component">The component on which the property exists</param>
		/// <returns>String object</returns>
		public override object GetValue(object component)
		{
			return prvCurrentValue.ToString(pubFormat, CConfigControl.pubNumberFormatInfo);
		}

		/// <summary>
		/// Sets a new value for this ParameterDescriptor as currently applied to a specific component.
		/// </summary>
		/// <param name="component">The component on which the property exists</param>
		/// <param name="value">String object with new value. If value if not string then ToString method is performed</param>
		public override void SetValue(object component, object value)
		{
			float parNewValue = prvCurrentValue;
			//Try parse value
			try
			{
				// Strings come from the grid text box and use the shared number format. Other
				// objects, such as the editor's decimal, are parsed with the current culture.
				if (value.GetType() == typeof(string))
					parNewValue = float.Parse(value.ToString(), CConfigControl.pubNumberFormatInfo);
				else
					parNewValue = float.Parse(value.ToString());
					
			}
			catch (Exception){}
			
			//Value not changed, do nothing
			if (prvCurrentValue == parNewValue)
				return;	

			//Check value range
			if (parNewValue > pubMaximumValue)
				parNewValue = pubMaximumValue;
			// The maximum is checked before the minimum. If the bounds are inverted, the minimum
			// wins.
			if (parNewValue < pubMinimumValue)
				parNewValue = pubMinimumValue;

			//Set new value
			prvCurrentValue = parNewValue;

			//Send signal to create core uint parameter if this is real parameter
			if (pubReal)
			{
				// Only real parameters report back. The value is sent already formatted with the
				// parameter's precision.
				pubOnChangeValue(pubSectnCount, pubParamCount,
					prvCurrentValue.ToString(pubFormat, CConfigControl.pubNumberFormatInfo), false);
			}
		}
	}

	/// <summary>
	/// Extended version of BaseParameterDescriptor that interpret
	/// parameter value as string object.
	/// </summary>
	public class FolderNameParameterDescriptor : BaseParameterDescriptor
	{
		/// <summary>
		/// Initialize new instance of FolderNameParameterDescriptor
		/// </summary>
		/// <param name="parParamAlias">Alias name of parameter</param>
		public FolderNameParameterDescriptor(string parParamAlias)
			: base(parParamAlias)
		{
			prvAttributeArray.Add(new EditorAttribute(typeof(FolderNameEditor), typeof(UITypeEditor)));
		}
	}

	/// <summary>
	/// Extended version of BaseParameterDescriptor that interpret
	/// parameter value as time object.
	/// </summary>
	public class HMTimeParameterDescriptor : BaseParameterDescriptor
	{
		/// <summary>
		/// Current value of time parameter
		/// </summary>
		private string prvCurrentValue;

		/// <summary>
		/// Parameter can be disabled or enabled
		/// </summary>
		public bool pubEnableDisable;

		/// <summary>
		/// Parameter is enabled or disabled
		/// </summary>
		public bool pubDisable;

		/// <summary>
		/// String of marking disabling parameter.
		/// This string could be "disable", "no" or "off"
		/// </summary>
		public string pubDisableString;

		/// <summary>
		/// Default value of time parameter
		/// </summary>
		public string pubDefaultValue;

		/// <summary>
		/// String representation of format of time
		/// </summary>
		public string pubFormat;

		/// <summary>
		/// Set new value of current string value of this parameter
		/// </summary>
		/// <param name="parParamValue">New string parameter of current value</param> 
		public override void pubSetCurrentValue(string parParamValue)
		{
			prvCurrentValue = parParamValue;
		}

		/// <summary>
		/// Set value of default string value of this parameter
		/// </summary>
		/// <param name="parParamValue">New string parameter of current value</param> 
		public override void pubSetDefault(string parParamValue)
		{
			string parNewValue = parParamValue;
			if (parNewValue == pubDefaultValue)
				return;
			pubSetCurrentValue(parNewValue);
			pubDefaultValue = parNewValue;
		}

		/// <summary>
		/// Initialize new instance of HMTimeParameterDescriptor
		/// </summary>
		/// <param name="parParamAlias">Alias name of parameter</param>
		/// <param name="parParamCurValue">String value of current parameter value</param>
		/// <param name="parParamDefault">String value of default parameter value</param>
		/// <param name="parFormat">String represent format of time</param>
		/// <param name="parEnableDisable">Allowing disabling/enabling parameter</param>
		public HMTimeParameterDescriptor(string parParamAlias, string parParamCurValue, 
			string parParamDefault, string parFormat, bool parEnableDisable)
			: base(parParamAlias)
		{
			//Parameter can be disabled or enabled
			pubEnableDisable = parEnableDisable;
			//Parameter is disabled at the moment
			pubDisable = false;
			//String for disabled parameter
			pubDisableString = "off";
			pubDefaultValue = parParamDefault;
			//Format of date and time
			pubFormat = parFormat;
			//If parameter can be disabled and current value represent disabling
			if (parParamCurValue != "disable" && parParamCurValue != "no" && parParamCurValue != "off")
			{
				//Set current value. The value is correct because is checked inside
				//CConfigPlugIn::pubAddCmndToCurValArray
				prvCurrentValue = parParamCurValue;
			}
			//Parameter is disabled
			else
			{
				pubDisableString = parParamCurValue;
				// While disabled, the shown time falls back to the default value.
				prvCurrentValue = pubDefaultValue;
				pubDisable = true;
			}
			
			prvAttributeArray.Add(new EditorAttribute(typeof(DateTimeDropDownEditor), typeof(UITypeEditor)));
		}

		/// <summary>
		/// Returns a string representing the value of this control given by the property.
		/// </summary>
		/// <param name="component">The component on which the property exists</param>
		/// <returns>String object</returns>
		public override object GetValue(object component)
		{
			if (pubDisable)
				return pubDisableString;
			else
				return prvCurrentValue;
		}

		/// <summary>
		/// Sets a new value for this ParameterDescriptor as currently applied to a specific component.
		/// </summary>
		/// <param name="component">The component on which the property exists</param>
		/// <param name="value">String object with new value. If value if not string then ToString method is performed</param>
		public override void SetValue(object component, object value)
		{
			string parNewValue = prvCurrentValue;
			string parValueString = value.ToString();

			//If value is not disable string
			if (parValueString != "disable" && parValueString != "no" &&
				parValueString != "off")
			{
				parNewValue = parValueString;
				// Compare new value and old value
				if (prvCurrentValue != parNewValue
					|| pubDisable)
				{
					pubDisable = false;
					prvCurrentValue = parNewValue;
					//Send signal to create core 32 uint parameter if this is real parameter
					if (pubReal)
					{
						pubOnChangeValue(pubSectnCount, pubParamCount, prvCurrentValue, false);
					}
				}
			}
			//Value is disable "off" string for disabling parameter
			else
			{
				// Repeating a disable word while already disabled sends nothing and keeps the
				// first word.
				if (!pubDisable)
				{
					pubDisable = true;
					pubDisableString = parValueString;
					//Send signal to create core 32 uint parameter if this is real parameter
					if (pubReal)
					{
						pubOnChangeValue(pubSectnCount, pubParamCount, pubDisableString, false);
					}
				}			
			}		
		}

	}


	public class IntegerDropDownEditor : UITypeEditor
	{
		public IntegerDropDownEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Called when a UI type editor should display its UI, typically 
		/// because the user clicked a button, display a drop-down, or a modal dialog
		/// of some variety.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
		/// <param name="provider">A service provider object through which editing services 
		/// can be obtained.</param>
		/// <param name="value">An instance of the value being edited.</param>
		/// <returns>The new value of the object. If the value of the object has 
		/// not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService editorService =
				(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (editorService == null) 
			{
				return null;
			}
			NumericUpDown parNumericControl = new NumericUpDown();
			try 
			{
				int parMaxValue = ((IntParameterDescriptor)context.PropertyDescriptor).pubMaximumValue;
				int parMinValue = ((IntParameterDescriptor)context.PropertyDescriptor).pubMinimumValue;
				bool parIsHex = ((IntParameterDescriptor)context.PropertyDescriptor).pubIsHexadecimal;
				parNumericControl.Maximum = parMaxValue;
				parNumericControl.Minimum = parMinValue;
				if (parIsHex)
				{
					parNumericControl.Hexadecimal = true;
					// Hex values arrive without a prefix, because GetValue formats them with "X".
					// The value is parsed as hex to match.
					parNumericControl.Value = int.Parse(value.ToString(), System.Globalization.NumberStyles.HexNumber);
				}
				else
					parNumericControl.Value = int.Parse(value.ToString(), System.Globalization.NumberStyles.Integer);
					
				editorService.DropDownControl(parNumericControl);
				// An int is returned. IntParameterDescriptor.SetValue takes non-string values
				// through Convert.ToInt32.
				return Convert.ToInt32(parNumericControl.Value);
			}
			finally
			{
				if (parNumericControl != null) parNumericControl.Dispose();
			}
		}
	}

	/// <summary>
	/// Extended version of BaseParameterDescriptor that interpret
	/// parameter value as integer object.
	/// </summary>
	public class IntParameterDescriptor : BaseParameterDescriptor
	{
		/// <summary>
		/// Current value of integer parameter.
		/// </summary>
		private int prvCurrentValue = 0;

		/// <summary>
		/// Default value of integer parameter.
		/// </summary>
		private int prvDefaultValue = 0;

		/// <summary>
		/// Is integer parameter hexadecimal
		/// </summary>
		public bool pubIsHexadecimal = false;

		/// <summary>
		/// Maximum value of integer parameter.
		/// </summary>
		public int pubMaximumValue = 0;

		/// <summary>
		/// Minimum value of integer parameter.
		/// </summary>
		public int pubMinimumValue = 0;

		/// <summary>
		/// Set new value of current string value of this parameter
		/// </summary>
		/// <param name="parParamValue">New string parameter of current value</param> 
		public override void pubSetCurrentValue(string parParamValue)
		{
			//Parse hexadecimal value
			if (pubIsHexadecimal)
				prvCurrentValue = int.Parse(parParamValue, 
					System.Globalization.NumberStyles.HexNumber);
			//Parse decimal value
			else
				prvCurrentValue = int.Parse(parParamValue);
		}

		/// <summary>
		/// Set value of default string value of this parameter
		/// </summary>
		/// <param name="parParamValue">New string parameter of current value</param> 
		public override void pubSetDefault(string parParamValue)
		{
			//Parse int value
			int parNewValue = int.Parse(parParamValue);
			if (parNewValue == prvDefaultValue)
				return;
			prvCurrentValue = parNewValue;
			prvDefaultValue = parNewValue;
		}

		/// <summary>
		/// Initialize new instance of IntParameterDescriptor
		/// </summary>
		/// <param name="parParamAlias">Alias name of parameter</param>
		/// <param name="parParamCurValue">String value of current parameter value</param>
		/// <param name="parParamDefault">String value of default parameter value</param>
		/// <param name="parMaximumValue">String value of maximum parameter value</param>
		/// <param name="parMinimumValue">String value of minimum parameter value</param>
		public IntParameterDescriptor(string parParamAlias, string parParamCurValue, 
			string parParamDefault, string parMaximumValue, string parMinimumValue, 
			bool parIsHexadecimal)
			: base(parParamAlias)
		{
			//Parse maximum value
			try
			{
				pubMaximumValue = int.Parse(parMaximumValue.ToString(), System.Globalization.NumberStyles.Integer);
			}
			catch (Exception)
			{
				pubMaximumValue = int.MaxValue;
			}

			//Parse minimum value
			try
			{
				pubMinimumValue = int.Parse(parMinimumValue.ToString(), System.Globalization.NumberStyles.Integer);
			}
			catch (Exception)
			{
				pubMinimumValue = int.MinValue;
			}

			//Parse default value
			try
			{
				prvDefaultValue = int.Parse(parParamDefault.ToString(), System.Globalization.NumberStyles.Integer);
			}
			catch (Exception)
			{
				// When the default cannot be parsed, it stays 0. The current value is overwritten
				// right after this.
				prvCurrentValue = prvDefaultValue;
			}
			
			//Parse current value
			try
			{
				if (parIsHexadecimal)
					prvCurrentValue = int.Parse(parParamCurValue.ToString(), System.Globalization.NumberStyles.HexNumber);
				else
					prvCurrentValue = int.Parse(parParamCurValue.ToString(), System.Globalization.NumberStyles.Integer);
			}
			catch (Exception)
			{
				prvCurrentValue = prvDefaultValue;
			}
			
			// Assigned after parsing, and the constructor itself uses parIsHexadecimal instead.
			pubIsHexadecimal = parIsHexadecimal;
			prvAttributeArray.Add(new EditorAttribute(typeof(IntegerDropDownEditor), typeof(UITypeEditor)));
		}

		/// <summary>
		/// Returns a string representing the value of this control given by the property.
		/// </summary>
		/// <param name="component">The component on which the property exists</param>
		/// <returns>String object</returns>
		public override object GetValue(object component)
		{
			if (pubIsHexadecimal)
				return prvCurrentValue.ToString("X");
			else
				return prvCurrentValue.ToString();
		}

		/// <summary>
		/// Sets a new value for this ParameterDescriptor as currently applied to a specific component.
		/// </summary>
		/// <param name="component">The component on which the property exists</param>
		/// <param name="value">Integer object with new value</param>
		public override void SetValue(object component, object value)
		{
			int parNewValue = prvCurrentValue;

			//Try parse value
			try
			{
				// Only string input is parsed as hex. An int from the editor is already numeric,
				// so a hex-looking string parsed as decimal would give the wrong number.
				if (pubIsHexadecimal && value.GetType() == typeof(string))
					parNewValue =
						int.Parse(value.ToString(), System.Globalization.NumberStyles.HexNumber);
				else
					parNewValue = Convert.ToInt32(value);
					
			}
			catch (Exception){}

			//Value not changed, do nothing
			if (prvCurrentValue == parNewValue)
				return;	

			//Check value range
			if (parNewValue > pubMaximumValue)
				parNewValue = pubMaximumValue;
			if (parNewValue < pubMinimumValue)
				parNewValue = pubMinimumValue;

			//Set new value
			prvCurrentValue = parNewValue;

			//Send signal to create core 32 uint parameter if this is real parameter
			if (pubReal)
			{
				//If hexadecimal then convert to hex string
				if (pubIsHexadecimal)
				{
					// Hex values are reported in lowercase, while GetValue shows them in
					// uppercase.
					pubOnChangeValue(pubSectnCount, pubParamCount, prvCurrentValue.ToString("x"), false);
				}
				else
				{
					pubOnChangeValue(pubSectnCount, pubParamCount, prvCurrentValue.ToString(), false);
				}
			}
		}

	}

	public class ListDropDownEditor : UITypeEditor
	{
		public ListDropDownEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Called when a UI type editor should display its UI, typically 
		/// because the user clicked a button, display a drop-down, or a modal dialog
		/// of some variety.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
		/// <param name="provider">A service provider object through which editing services 
		/// can be obtained.</param>
		/// <param name="value">An instance of the value being edited.</param>
		/// <returns>The new value of the object. If the value of the object has 
		/// not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService editorService =
				(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (editorService == null) 
			{
				return null;
			}
			String parParamString = ((ListParameterDescriptor)context.PropertyDescriptor).pubParamValue;
			ExtendedListBox parListBoxControl = new ExtendedListBox(parParamString);
			try 
			{
				editorService.DropDownControl(parListBoxControl);
				// Returns the list text as edited in the drop-down control.
				return parListBoxControl.pubStringList;
			}
			finally
			{
				if (parListBoxControl != null) parListBoxControl.Dispose();
			}
		}
	}

	/// <summary>
	/// Extended version of BaseParameterDescriptor that interpret
	/// parameter value as string object separate by comma.
	/// </summary>
	public class ListParameterDescriptor : BaseParameterDescriptor
	{
		/// <summary>
		/// Initialize new instance of ListParameterDescriptor
		/// </summary>
		/// <param name="parParamAlias">Alias name of parameter</param>
		public ListParameterDescriptor(string parParamAlias)
			: base(parParamAlias)
		{
			prvAttributeArray.Add(new EditorAttribute(typeof(ListDropDownEditor), typeof(UITypeEditor)));
		}

		/// <summary>
		/// Sets a new value for this ParameterDescriptor as currently applied to a specific component.
		/// </summary>
		/// <param name="component">The component on which the property exists</param>
		/// <param name="value">String object with list values separated by comma. 
		/// If value if not string then ToString method is performed</param>
		public override void SetValue(object component, object value)
		{
			string parNewValue = value.ToString();			
			// Values that are too long are rejected with a message and not stored.
			if (parNewValue.Length > pubMaxLength)
			{
				string parShowMessage = string.Format(
					"Too long string, maximum length = {0}",
					pubMaxLength);
				MessageBox.Show(pubBaseForm,
					parShowMessage, "Too long string", 
					MessageBoxButtons.OK, MessageBoxIcon.Error,
					MessageBoxDefaultButton.Button1,
					MessageBoxOptions.RightAlign);
			}
			//Checking disabled characters
			else
			{
				for (int i=0;i<pubDisabledChars.Length;i++)
				{
					// The first disabled character found is reported, and the value is not stored.
					if (parNewValue.IndexOf(pubDisabledChars[i]) != -1)
					{
						string parShowMessage = string.Format(
							"Wrong character = {0}",
							pubDisabledChars[i]);
						System.Windows.Forms.MessageBox.Show(pubBaseForm,
							parShowMessage, "Wrong character", 
							MessageBoxButtons.OK, MessageBoxIcon.Error,
							MessageBoxDefaultButton.Button1,
							MessageBoxOptions.RightAlign);
						return;
					}
				}
				//Only digits are acceptable
				for (int i=0;i<parNewValue.Length;i++)
				{
					// Anything other than digits and commas is dropped silently, with no message.
					// An empty string passes.
					if (!char.IsDigit(parNewValue[i]) && parNewValue[i] != ',')
						return;
				}
				pubParamValue = parNewValue;

				//Send signal to create core uint parameter if this is real parameter
				if (pubReal)
				{
					pubOnChangeValue(pubSectnCount, pubParamCount, pubParamValue, false);
				}
			}
		}
	}

	public class OffOnIntegerDropDownEditor : UITypeEditor
	{
		public OffOnIntegerDropDownEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Called when a UI type editor should display its UI, typically 
		/// because the user clicked a button, display a drop-down, or a modal dialog
		/// of some variety.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
		/// <param name="provider">A service provider object through which editing services 
		/// can be obtained.</param>
		/// <param name="value">An instance of the value being edited.</param>
		/// <returns>The new value of the object. If the value of the object has 
		/// not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService editorService =
				(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (editorService == null) 
			{
				return null;
			}
			bool parEnableDisable = 
				((OffOnIntegerParameterDescriptor)context.PropertyDescriptor).pubEnableDisable;
			bool parOffChecked = 
				((OffOnIntegerParameterDescriptor)context.PropertyDescriptor).pubDisable;
			int parMaxValue = 
				((OffOnIntegerParameterDescriptor)context.PropertyDescriptor).pubMaximumValue;
			int parMinValue = 
				((OffOnIntegerParameterDescriptor)context.PropertyDescriptor).pubMinimumValue;
			int parDefaultValue = 
				((OffOnIntegerParameterDescriptor)context.PropertyDescriptor).pubDefaultValue;
			bool parIsHex = 
				((OffOnIntegerParameterDescriptor)context.PropertyDescriptor).pubIsHexadecimal;
			string parValueString;
			// While the parameter is off, the editor starts from the default. If the default lies
			// outside min..max, it starts from the minimum, so the control never opens out of
			// range. Either is given as hex text for a hexadecimal parameter.
			if (parOffChecked)
			{
				if (parDefaultValue < parMinValue
					|| parDefaultValue > parMaxValue)
					parValueString = parMinValue.ToString(parIsHex ? "X" : "D");
				else
					parValueString = parDefaultValue.ToString(parIsHex ? "X" : "D");
			}
			else
				parValueString = value.ToString();
			ExtendedInteger parIntegerControl = new ExtendedInteger(parValueString,
				parMaxValue, parMinValue, parIsHex, true, parOffChecked);
			try 
			{
				editorService.DropDownControl(parIntegerControl);
				// May return a disable word or a number string, both of which SetValue accepts.
				return parIntegerControl.pubGetCurrentValue();
			}
			finally
			{
				if (parIntegerControl != null) parIntegerControl.Dispose();
			}
		}
	}

	/// <summary>
	/// Extended version of BaseParameterDescriptor that interpret
	/// parameter value as string object.
	/// </summary>
	public class OffOnIntegerParameterDescriptor : BaseParameterDescriptor
	{
		/// <summary>
		/// Current value of integer parameter.
		/// </summary>
		private string prvCurrentValue;

		/// <summary>
		/// Default value of integer parameter.
		/// </summary>
		public int pubDefaultValue = 0;

		/// <summary>
		/// Parameter can be disabled or enabled
		/// </summary>
		public bool pubEnableDisable;

		/// <summary>
		/// Parameter is enabled or disabled
		/// </summary>
		public bool pubDisable;

		/// <summary>
		/// String of marking disabling parameter.
		/// This string could be "disable", "no" or "off"
		/// </summary>
		public string pubDisableString;

		/// <summary>
		/// Is integer parameter hexadecimal
		/// </summary>
		public bool pubIsHexadecimal = false;

		/// <summary>
		/// Maximum value of integer parameter.
		/// </summary>
		public int pubMaximumValue = 0;

		/// <summary>
		/// Minimum value of integer parameter.
		/// </summary>
		public int pubMinimumValue = 0;

		/// <summary>
		/// Set new value of current string value of this parameter
		/// </summary>
		/// <param name="parParamValue">New string parameter of current value</param> 
		public override void pubSetCurrentValue(string parParamValue)
		{
			prvCurrentValue = parParamValue;
		}

		/// <summary>
		/// Set value of default string value of this parameter
		/// </summary>
		/// <param name="parParamValue">New string parameter of current value</param> 
		public override void pubSetDefault(string parParamValue)
		{
			//Parse int value
			int parNewValue = int.Parse(parParamValue);
			if (parNewValue == pubDefaultValue)
				return;
			// Stores the string as given, not reformatted from the parsed integer.
			prvCurrentValue = parParamValue;
			pubDefaultValue = parNewValue;
		}

		/// <summary>
		/// Initialize new instance of OffOnIntegerParameterDescriptor
		/// </summary>
		/// <param name="parParamAlias">Alias name of parameter</param>
		/// <param name="parParamCurValue">String value of current parameter value</param>
		/// <param name="parParamDefault">String value of default parameter value</param>
		/// <param name="parMaximumValue">String value of maximum parameter value</param>
		/// <param name="parMinimumValue">String value of minimum parameter value</param>
		/// <param name="parIsHexadecimal">Is current value hexadecimal</param>
		/// <param name="parEnableDisable">Allowing disabling/enabling parameter</param>
		public OffOnIntegerParameterDescriptor(string parParamAlias, string parParamCurValue, 
			string parParamDefault, string parMaximumValue, string parMinimumValue, 
			bool parIsHexadecimal, bool parEnableDisable)
			: base(parParamAlias)
		{
			//Parse maximum value
			try
			{
				pubMaximumValue = int.Parse(parMaximumValue.ToString(), System.Globalization.NumberStyles.Integer);
			}
			catch (Exception)
			{
				pubMaximumValue = int.MaxValue;
			}

			//Parse minimum value
			try
			{
				pubMinimumValue = int.Parse(parMinimumValue.ToString(), System.Globalization.NumberStyles.Integer);
			}
			catch (Exception)
			{
				pubMinimumValue = int.MinValue;
			}

			//Parse default value
			try
			{
				pubDefaultValue = int.Parse(parParamDefault.ToString(), System.Globalization.NumberStyles.Integer);
			}
			catch (Exception)
			{
				pubDefaultValue = 0;
			}

			//Set current value. The value is correct because is checked inside
			//CConfigControl::pubAddCmndToCurValArray

			prvCurrentValue = parParamCurValue;
			pubIsHexadecimal = parIsHexadecimal;
			//Parameter can be disabled or enabled
			pubEnableDisable = parEnableDisable;
			//Parameter is disabled at the moment
			pubDisable = false;
			//String for disabled parameter
			pubDisableString = "off";
			
			//If parameter can be disabled and current value represent disabling
			if (parParamCurValue != "disable" && parParamCurValue != "no" && parParamCurValue != "off")
			{
				//Set current value. The value is correct because is checked inside
				//CConfigPlugIn::pubAddCmndToCurValArray
				prvCurrentValue = parParamCurValue;
			}
			//Parameter is disabled
			else
			{
				pubDisableString = parParamCurValue;
				// A disabled parameter keeps an in-range number to show when it is switched back
				// on. An out-of-range default is replaced by the minimum.
				if (pubDefaultValue < pubMinimumValue
					|| pubDefaultValue > pubMaximumValue)
					prvCurrentValue = pubMinimumValue.ToString();
				else
					prvCurrentValue = pubDefaultValue.ToString();
				pubDisable = true;
			}
			prvAttributeArray.Add(new EditorAttribute(typeof(OffOnIntegerDropDownEditor), typeof(UITypeEditor)));
		}

		/// <summary>
		/// Sets a new value for this ParameterDescriptor as currently applied to a specific component.
		/// </summary>
		/// <param name="component">The component on which the property exists</param>
		/// <param name="value">String object with new value. If value if not string then ToString method is performed</param>
		public override void SetValue(object component, object value)
		{
			string parNewValue = value.ToString();

			//If value is not disable string
			if (parNewValue != "disable" && parNewValue != "no" &&
				parNewValue != "off")
			{
				// Text that is no number keeps the current value; a number is kept within its range.
				int parIntValue;
				if (!int.TryParse(parNewValue, pubIsHexadecimal ? System.Globalization.NumberStyles.HexNumber :
					System.Globalization.NumberStyles.Integer, null, out parIntValue))
					return;
				parNewValue = Math.Max(Math.Min(parIntValue, pubMaximumValue), pubMinimumValue).ToString(pubIsHexadecimal ? "X" : "D");
				// Compare new value and old value			
				if (prvCurrentValue != parNewValue
					|| pubDisable)
				{
					pubDisable = false;
					prvCurrentValue = parNewValue;

					//Send signal to create core 32 uint parameter if this is real parameter
					if (pubReal)
					{
						pubOnChangeValue(pubSectnCount, pubParamCount, prvCurrentValue, false);
					}
				}
			}
			//Value is disable "off" string for disabling parameter
			else
			{
				// Repeating a disable word while already disabled sends nothing and keeps the
				// first word.
				if (!pubDisable)
				{
					pubDisable = true;
					pubDisableString = parNewValue;

					//Send signal to create core 32 uint parameter if this is real parameter
					if (pubReal)
					{
						pubOnChangeValue(pubSectnCount, pubParamCount, pubDisableString, false);
					}
				}			
			}
		}

		/// <summary>
		/// Returns a string representing the value of this control given by the property.
		/// </summary>
		/// <param name="component">The component on which the property exists</param>
		/// <returns>String object</returns>
		public override object GetValue(object component)
		{
			if (pubDisable)
				return pubDisableString;
			else
				return prvCurrentValue;
		}
	}

	/// <summary>
	/// Extended version of BaseParameterDescriptor that interpret
	/// parameter value as string object.
	/// </summary>
	public class StringParameterDescriptor : BaseParameterDescriptor
	{
		/// <summary>
		/// Initialize new instance of StringParameterDescriptor
		/// </summary>
		/// <param name="parParamAlias">Alias name of parameter</param>
		public StringParameterDescriptor(string parParamAlias)
			: base(parParamAlias)
		{		
		}
	}
}
