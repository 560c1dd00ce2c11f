/*
 * Describes a floating-point parameter that can also hold a disable word: "disable", "no" or
 * "off". The constructor parses precision, limits, default and current value from text, falls back
 * where parsing fails, and registers DBmDropDownEditor for the property. GetValue returns the
 * disable word or the number formatted to a fixed precision. SetValue accepts either a Single or
 * text, clamps numbers to the range, and reports changes through pubOnChangeValue.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace ConfigPlugin
{
	/// <summary>
	/// PropertyDescriptor для дробных.
	/// </summary>
	public class DBmParameterDescriptor : BaseParameterDescriptor
	{
		#region constructors
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="parParamCurValue">Текущее значение.</param>
		/// <param name="parParamDefault">Значение по-умолчанию.</param>
		/// <param name="parMaximumValue">Максимум.</param>
		/// <param name="parMinimumValue">Минимум.</param>
		/// <param name="parPrecision">Точность.</param>
		public DBmParameterDescriptor(string parParamAlias, string parParamCurValue, string parParamDefault, string parMaximumValue, string parMinimumValue, string parPrecision, bool parEnableDisable):
			base(parParamAlias)
		{
			pubEnableDisable=parEnableDisable;
			pubDisable=false;
			pubDisableString="disable";
			try
			{
				// If the text cannot be parsed, pubPrecision keeps its initial 0, which gives the
				// format "F0".
				pubPrecision=Int32.Parse(parPrecision);
			}
			catch(Exception)
			{
			}
			// Example: precision 2 gives "F2", so 3.14159 is shown as "3.14".
			pubFormat="F";
			pubFormat+=pubPrecision.ToString();
			try
			{
				pubMaximumValue=Single.Parse(parMaximumValue, CConfigControl.pubNumberFormatInfo);
			}
			catch(Exception)
			{
				// A missing or unreadable maximum means no upper bound; the minimum falls back to
				// Single.MinValue in the same way.
				pubMaximumValue=Single.MaxValue;
			}
			try
			{
				pubMinimumValue=Single.Parse(parMinimumValue, CConfigControl.pubNumberFormatInfo);
			}
			catch(Exception)
			{
				pubMinimumValue=Single.MinValue;
			}
			try
			{
				pubDefaultValue=Single.Parse(parParamDefault, CConfigControl.pubNumberFormatInfo);
			}
			catch(Exception)
			{
				pubDefaultValue=0;
			}
			// The disable words are compared case-sensitively, and the given word is kept so
			// GetValue can show it back.
			if(parParamCurValue!="disable" && parParamCurValue!="no" && parParamCurValue!="off")
			{
				try
				{
					prvCurrentValue=Single.Parse(parParamCurValue, CConfigControl.pubNumberFormatInfo);
				}
				catch(Exception)
				{
					prvCurrentValue=pubDefaultValue;
				}
			}
			else
			{
				pubDisableString=parParamCurValue;
				prvCurrentValue=pubDefaultValue;
				pubDisable=true;
			}
			// Binds this property to DBmDropDownEditor; like the other attributes, it takes effect
			// only after pubFixAttributeArray.
			prvAttributeArray.Add(new EditorAttribute(typeof(DBmDropDownEditor), typeof(UITypeEditor)));
		}
		#endregion constructors

		#region fields
		private Single prvCurrentValue=0;
		public Single pubDefaultValue=0;
		public Single pubMaximumValue=0;
		public Single pubMinimumValue=0;
		public int pubPrecision=0;
		public string pubFormat;
		public bool pubEnableDisable;
		public bool pubDisable;
		public string pubDisableString;
		#endregion fields

		#region public methods

		public override object GetValue(object component)
		{
			if(pubDisable) return pubDisableString;
			return  prvCurrentValue.ToString(this.pubFormat, CConfigControl.pubNumberFormatInfo);
		}

		public override void SetValue(object component, object value)
		{
			Single lcDoubleValue=prvCurrentValue;
			String lcStrValue;
			// A Single is first formatted with pubFormat and then parsed again below, so it is
			// rounded to the precision. Example: with precision 1, 2.46 becomes "2.5" and then
			// 2.5.
			String lcValueTypeName=value.GetType().ToString();
			if(lcValueTypeName=="System.Single")
			{
				lcDoubleValue=(Single)value;
				lcStrValue=lcDoubleValue.ToString(this.pubFormat, CConfigControl.pubNumberFormatInfo);
			}
			else
			{
					lcStrValue=value.ToString();
			}
			if(lcStrValue!="disable" && lcStrValue!="no" && lcStrValue!="off")
			{
				// Unreadable text leaves lcDoubleValue at the current value. That changes nothing,
				// except that a disabled parameter is re-enabled with its old number.
				try
				{
					lcDoubleValue=Single.Parse(lcStrValue, CConfigControl.pubNumberFormatInfo);
				}
				catch(Exception)
				{
				}
				if(prvCurrentValue!=lcDoubleValue || pubDisable)
				{
					pubDisable=false;

					// Clamping happens after the change test. Example: with range 0 to 10 and
					// current value 10, input 15 differs from 10, is clamped back to 10, and still
					// fires the callback.
					if(lcDoubleValue>pubMaximumValue) lcDoubleValue=pubMaximumValue;
					if(lcDoubleValue<pubMinimumValue) lcDoubleValue=pubMinimumValue;
					prvCurrentValue=lcDoubleValue;
					//Вызов обработчика события изменения значения в форме.
					if(pubReal)
					{
						pubOnChangeValue(pubSectnCount, pubParamCount, prvCurrentValue.ToString(this.pubFormat, CConfigControl.pubNumberFormatInfo), false);
					}
				}
			}
			else
			{
				// The switch to disabled is reported once. A different disable word given while
				// already disabled does not replace pubDisableString.
				if(!pubDisable)
				{
					pubDisable=true;
					pubDisableString=lcStrValue;
					//Вызов обработчика события изменения значения в форме.
					if(pubReal)
					{
						pubOnChangeValue(pubSectnCount, pubParamCount, pubDisableString, false);
					}
				}
			}
		}
		/// <summary>
		/// Установка текущего значения.
		/// </summary>
		/// <param name="parParamValue">Значение.</param>
		public override void pubSetCurrentValue(string parParamValue)
		{
			// Unreadable text throws here. The disable state is not touched and no callback fires.
			prvCurrentValue=Single.Parse(parParamValue, CConfigControl.pubNumberFormatInfo);
		}

		/// <summary>
		/// Установка значения по-умолчанию.
		/// </summary>
		/// <param name="parParamValue">Значение по-умолчанию.</param>
		public override void pubSetDefault(string parParamValue)
		{
			Single lcDefaultValue=Single.Parse(parParamValue, CConfigControl.pubNumberFormatInfo);
			// A default equal to the old one changes nothing; a new default also replaces the
			// current value.
			if(lcDefaultValue==pubDefaultValue) return;
			this.prvCurrentValue=lcDefaultValue;
			this.pubDefaultValue=lcDefaultValue;
		}
		#endregion public methods
	}
}
