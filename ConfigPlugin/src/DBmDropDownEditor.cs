/*
 * Drop-down editor for DBmParameterDescriptor values. It reads the range, precision and disable
 * state from the descriptor in the context, shows an ExtendedTrackBar in the drop-down, and
 * returns that control's value once the drop-down closes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace ConfigPlugin
{
	public class DBmDropDownEditor : UITypeEditor
	{
		public DBmDropDownEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object  EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService evs = 
				(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			// If the host offers no editor service, null is returned and no control is created.
			if (evs == null) 
			{
				return null;
			}
			else
			{
				// The context's descriptor is cast to DBmParameterDescriptor, so this editor works
				// only for properties described by that type, which registers it through
				// EditorAttribute.
				float lcMaximumValue=((DBmParameterDescriptor)context.PropertyDescriptor).pubMaximumValue;
				float lcMinimumValue=((DBmParameterDescriptor)context.PropertyDescriptor).pubMinimumValue;
				int lcPrecision=((DBmParameterDescriptor)context.PropertyDescriptor).pubPrecision;
				bool lcEnableDisable=((DBmParameterDescriptor)context.PropertyDescriptor).pubEnableDisable;
				bool lcDisable=((DBmParameterDescriptor)context.PropertyDescriptor).pubDisable;
				float lcDouble;
				// A disabled value is shown as a word rather than a number, so the default value
				// is used as the start point instead of parsing the text.
				if(lcDisable) lcDouble=((DBmParameterDescriptor)context.PropertyDescriptor).pubDefaultValue; else lcDouble=Single.Parse(value.ToString(), CConfigControl.pubNumberFormatInfo);
				ExtendedTrackBar lcSingleValueEditor=new ExtendedTrackBar(lcMinimumValue, lcMaximumValue, lcDouble, lcPrecision, lcEnableDisable, lcDisable);
				try
				{
					// DropDownControl returns only when the drop-down closes. The value is read
					// after that, and the finally block disposes the control on both paths.
					evs.DropDownControl(lcSingleValueEditor);
					return lcSingleValueEditor.pubGetCurrentValue();
				}
				finally
				{
					if(lcSingleValueEditor!=null) lcSingleValueEditor.Dispose();
				}
			}
		}
	}
}
