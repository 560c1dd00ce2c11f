/*
 * Describes a parameter chosen from a fixed list. The constructor emits a runtime enum whose
 * literals are the display aliases numbered by list position, while the descriptor itself stores
 * only that position. CreateEnumBuilder must run before the first instance is built, because every
 * constructor defines its enum in the shared static module. Raw values are matched
 * case-insensitively, and SetValue reports the raw value rather than the alias.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections;


namespace ConfigPlugin
{
	/// <summary>
	/// PropertyDescriptor для перечислений.
	/// </summary>
	public class EnumParameterDescriptor : BaseParameterDescriptor
	{
		#region constructors
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="parParamAlias">Название перечисления.</param>
		/// <param name="parParamCurValue">Текущее значение.</param>
		/// <param name="parParamDefault">Значение по-умолчанию.</param>
		/// <param name="parPossibleValues">Все возможные значения в исходной строчной форме.</param>
		/// <param name="parPossibleValuesAliases">Все возможные значения для отображения.</param>
		public EnumParameterDescriptor(string parParamAlias, string parParamCurValue, string parParamDefault, ArrayList parPossibleValues, ArrayList parPossibleValuesAliases):
			base(parParamAlias)
		{
			// Each enum is a type named after the parameter alias in one shared module, so aliases
			// must differ among the enum descriptors built after one CreateEnumBuilder call.
			prvEnumBuilder=prvModuleBuilder.DefineEnum(parParamAlias, TypeAttributes.Public, typeof(int));
			prvPossibleValues=parPossibleValues;
			prvPossibleValuesAliases=parPossibleValuesAliases;
			string lcParamDefault=parParamDefault.ToLower();
			string lcParamCurValue=parParamCurValue.ToLower();
			// Each literal's value is its index, so the alias list must be at least as long as the
			// value list. Example: values {"yes","no"} with current "NO" give prvCurrentValue 1.
			// No match leaves 0, and with duplicates the last match wins.
			for(int i=0;  i<prvPossibleValues.Count; i++)
			{
				prvEnumBuilder.DefineLiteral((string)parPossibleValuesAliases[i], i);
				string lcPossibleValue=((string)prvPossibleValues[i]).ToLower();
				if(lcPossibleValue==lcParamDefault) prvDefaultValue=i;
				if(lcPossibleValue==lcParamCurValue) prvCurrentValue=i;
			}
			// CreateType completes the enum; no literal can be added after this.
			prvEnumType=prvEnumBuilder.CreateType();
		}
		#endregion constructors

		#region fields
		private int prvCurrentValue=0;
		private int prvDefaultValue=0;
		private EnumBuilder prvEnumBuilder;
		private Type prvEnumType;
		private ArrayList prvPossibleValues;
		private ArrayList prvPossibleValuesAliases;
		/// <summary>
		/// Shared by all instances; these are null until CreateEnumBuilder has run.
		/// </summary>
		private static AssemblyBuilder prvAssemblyBuilder;
		private static ModuleBuilder prvModuleBuilder;
		#endregion fields

		#region public methods
		/// <summary>
		/// Установка текущего значения.
		/// </summary>
		/// <param name="parParamValue">Значение.</param>
		public override void pubSetCurrentValue(string parParamValue)
		{
			string lcParamValue=parParamValue.ToLower();
			for(int i=0;  i<prvPossibleValues.Count; i++)
			{
				string lcPossibleValue=((string)prvPossibleValues[i]).ToLower();
				if(lcPossibleValue==lcParamValue) prvCurrentValue=i;
			}
		}

		/// <summary>
		/// Установка значения по-умолчанию.
		/// </summary>
		/// <param name="parParamValue">Значение по-умолчанию.</param>
		public override void pubSetDefault(string parParamValue)
		{
			int lcDefaultValue=prvDefaultValue;
			string lcParamValue=parParamValue.ToLower();
			for(int i=0;  i<prvPossibleValues.Count; i++)
			{
				string lcPossibleValue=((string)prvPossibleValues[i]).ToLower();
				if(lcPossibleValue==lcParamValue) lcDefaultValue=i;
			}
			// An unknown value keeps the old default, and so does an unchanged one. A new default
			// also resets the current value.
			if(lcDefaultValue==prvDefaultValue) return;
			this.prvCurrentValue=lcDefaultValue;
			this.prvDefaultValue=lcDefaultValue;
		}

		/// <summary>
		/// Создание временной динамической сборки.
		/// </summary>
		public static void CreateEnumBuilder()
		{
			AssemblyName asmName = new AssemblyName();
			asmName.Name = "TempAssembly";
			// A run-only dynamic assembly. Calling this again replaces both builders, so later
			// enums go into the new module.
			prvAssemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(asmName, AssemblyBuilderAccess.Run);
			prvModuleBuilder = prvAssemblyBuilder.DefineDynamicModule("TempModule");
		}

		public override Type ComponentType
		{
			get
			{
				return prvEnumType;
			}
		}

		public override object GetValue(object component)
		{
			// Returns the int index, not a value of the emitted enum type.
			return prvCurrentValue;
		}

		public override Type PropertyType
		{
			get
			{
				return prvEnumType;
			}
		}

		public override void SetValue(object component, object value)
		{
			// The new value is unboxed as an int index, and that index selects the raw string in
			// prvPossibleValues that is passed to the callback.
			if(prvCurrentValue!=(int)value)
			{
				prvCurrentValue=(int)value;
				//Вызов обработчика события изменения значения в форме.
				if(pubReal)
				{
					pubOnChangeValue(pubSectnCount, pubParamCount, (string)prvPossibleValues[prvCurrentValue], false);
				}
			}
		}
		#endregion public methods
	}
}
