/*
 * Drop-down editor for HMTimeParameterDescriptor values. It reads the enable/disable flags, the
 * display format and the default text from the descriptor, shows an ExtendedDateTime in the
 * drop-down, and returns that control's text, or "off", after the drop-down closes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace ConfigPlugin
{
	public class DateTimeDropDownEditor : UITypeEditor
	{
		public DateTimeDropDownEditor()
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
				bool lcEnableDisable=((HMTimeParameterDescriptor)context.PropertyDescriptor).pubEnableDisable;
				bool lcDisable=((HMTimeParameterDescriptor)context.PropertyDescriptor).pubDisable;
				string lcFormat=((HMTimeParameterDescriptor)context.PropertyDescriptor).pubFormat;
				string lcString;
				// While disabled, the shown value is a disable word that would not parse as a
				// time, so the descriptor's default text is used as the start value.
				if(lcDisable) lcString=((HMTimeParameterDescriptor)context.PropertyDescriptor).pubDefaultValue; else lcString=value.ToString();
				ExtendedDateTime lcSingleValueEditor = new ExtendedDateTime(lcString, lcFormat, lcEnableDisable, lcDisable);
				try
				{
					// This call blocks until the drop-down closes; the control is disposed in the
					// finally block whether reading the value succeeds or not.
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
