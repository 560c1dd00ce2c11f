/*
 * Presents one configuration parameter as a string property for a descriptor-based property
 * display. The descriptor stores the value itself, so the component argument passed to GetValue
 * and SetValue is ignored. Callers fill the public fields, add category and description
 * attributes, and then call pubFixAttributeArray so those attributes are published. SetValue
 * checks the new text against pubMaxLength and pubDisabledChars and shows a message box when a
 * check fails. Otherwise it stores the text and, for real parameters, reports it through
 * pubOnChangeValue together with the section and parameter counters.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

namespace ConfigPlugin
{
	/// <summary>
	/// PropertyDescriptor для строки.
	/// </summary>
	public class BaseParameterDescriptor : System.ComponentModel.PropertyDescriptor
	{
		#region fields
		/// <summary>
		/// Called by SetValue after an accepted edit when pubReal is true, with pubSectnCount,
		/// pubParamCount, the new text and false. It is invoked without a null check, so it must be
		/// assigned before a real parameter is edited.
		/// </summary>
		public OnChangeValue pubOnChangeValue;

		/// <summary>
		/// Used as both Name and DisplayName of the property.
		/// </summary>
		public string pubParamAlias="";
		public string pubParamName="";
		public string pubParamValue="";
		public string pubParamDesc="";
		public string pubCategName="";
		public string pubCategDesc="";
		public string pubSectnName="";
		public string pubSectnType="";
		public string pubDisabledChars="";

		/// <summary>
		/// Read by pubGetFullSectionName: an indexable section gets this value plus one as a
		/// two-digit suffix.
		/// </summary>
		public int pubSectnIndexableCount=0;
		public int pubSectnIndexableNumber=0;
		public int pubSectnCount=0;
		public int pubParamCount=0;
		/// <summary>
		/// When false, accepted edits still update the stored value but pubOnChangeValue is not
		/// called.
		/// </summary>
		public bool pubReal=true;
		public UserControl pubBaseForm=null;
		/// <summary>
		/// SetValue rejects text longer than this; with the initial 0, any non-empty text is
		/// rejected.
		/// </summary>
		public int pubMaxLength=0;
		
		/// <summary>
		/// Attributes collected by the setters; they reach the property only when
		/// pubFixAttributeArray copies them into AttributeArray.
		/// </summary>
		protected ArrayList prvAttributeArray;

		#endregion fields

		#region public methods

		/// <summary>
		/// Конструктор.
		/// </summary>
		public BaseParameterDescriptor(string parParamAlias) :
			base(parParamAlias, null)
		{
			pubParamAlias=parParamAlias;
			prvAttributeArray=new ArrayList();
		}

		/// <summary>
		/// Установка категории и текста описания.
		/// </summary>
		/// <param name="parCategDesc">Категория и текст описания.</param>
		public void pubSetCategoryDescription(string parCategDesc)
		{
			pubCategDesc=parCategDesc;
			// Each call appends another CategoryAttribute and keeps the earlier ones; the Category
			// property reads pubCategName, not this text.
			prvAttributeArray.Add(new CategoryAttribute(parCategDesc));
		}

		/// <summary>
		/// Установка текущего значения.
		/// </summary>
		/// <param name="parParamValue">Значение.</param>
		public virtual void pubSetCurrentValue(string parParamValue)
		{
			pubParamValue=parParamValue;
		}

		/// <summary>
		/// Установка значения по-умолчанию.
		/// </summary>
		/// <param name="parDefaultValue">Значение по-умолчанию.</param>
		public virtual void pubSetDefault(string parDefaultValue)
		{
		}

		/// <summary>
		/// Получение полного имени секции (с индексом при необходимости).
		/// </summary>
		/// <returns>Полное имя.</returns>
		public string pubGetFullSectionName()
		{
			string lcRetVal=pubSectnName;
			// The comparison is case-sensitive. Example: name "Port", type "indexable", count 0
			// gives "Port01", and count 9 gives "Port10". Any other type returns the name
			// unchanged.
			if(pubSectnType=="indexable") lcRetVal+=(pubSectnIndexableCount+1).ToString("D2");
			return lcRetVal;
		}

		/// <summary>
		/// Установка текста границ переменной.
		/// </summary>
		/// <param name="parParamDesc">Границы переменной.</param>
		public void pubSetParameterDescription(string parParamDesc)
		{
			pubParamDesc=parParamDesc;
			prvAttributeArray.Add(new DescriptionAttribute(parParamDesc));
		}

		/// <summary>
		/// Установка кэша атрибутов.
		/// </summary>
		public void pubFixAttributeArray()
		{
			// AttributeArray needs a typed Attribute[], so the ArrayList is copied element by
			// element. Call this after all pubSet calls, because attributes added later are not
			// seen until it runs again.
			int lcArrayLength=prvAttributeArray.Count;
			Attribute[] lcTempAttrArray=new Attribute[lcArrayLength];
			for(int i=0; i<lcArrayLength; i++) lcTempAttrArray[i]=(Attribute)prvAttributeArray[i];
			this.AttributeArray=lcTempAttrArray;
		}

		public override bool CanResetValue(object component)
		{
			return true;
		}

		public override System.Type ComponentType
		{
			get
			{
				return typeof(String);
			}
		}

		public override string Category 
		{
			get
			{
				return this.pubCategName;
			}
		}

		public override string DisplayName
		{
			get
			{
				return this.pubParamAlias;
			}
		}

		public override object GetValue(object component)
		{
			return  pubParamValue;
		}

		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public override string Name
		{
			get
			{
				return this.pubParamAlias;
			}
		}

		public override System.Type PropertyType
		{
			get
			{
				return typeof(string);
			}
		}

		public override void ResetValue(object component)
		{
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		public override void SetValue(object component, object value)
		{
			// A null value throws here, before any check runs.
			string lcStrValue=value.ToString();
			// A rejected value leaves pubParamValue unchanged; the message box is owned by
			// pubBaseForm.
			if(lcStrValue.Length>pubMaxLength)
			{
				string lcErrorMessage=String.Format("Too long string, maximum length = {0}", pubMaxLength);
				MessageBox.Show(pubBaseForm, lcErrorMessage, "Too long string",
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
				return;
			}
			// Only the first forbidden character found is reported. Example: pubDisabledChars ",;"
			// and input "a;b" gives "Wrong character = ;".
			for(int i=0; i<pubDisabledChars.Length; i++)
			{
				if(lcStrValue.IndexOf(pubDisabledChars[i])!=-1)
				{
                    string lcErrorMessage=String.Format("Wrong character = {0}", pubDisabledChars[i]);
					MessageBox.Show(pubBaseForm, lcErrorMessage, "Wrong character",
						MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					return;
				}
			}
			pubParamValue=lcStrValue;
			if(pubReal)
			{
				//Вызов обработчика события изменения значения в форме.
				pubOnChangeValue(pubSectnCount, pubParamCount, pubParamValue, false);
			}
		}
		#endregion public methods
	}
}
