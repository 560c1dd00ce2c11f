using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace VuMeterLibrary
{
	/// <summary>
	///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
	/// </summary>
	// Этот класс был автоматически создан при помощи класса StronglyTypedResourceBuilder
	// с помощью такого средства, как ResGen или Visual Studio.
	// Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
	// с параметром /str или перестройте свой проект VS.
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
	internal class Resource1
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resource1()
		{
		}

		/// <summary>
		///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("VuMeterLibrary.Resource1", typeof(Resource1).Assembly);
					resourceMan = resourceManager;
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   Перезаписывает свойство CurrentUICulture текущего потока для всех
		///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap free_
		{
			get
			{
				object obj = ResourceManager.GetObject("free_", resourceCulture);
				return (Bitmap)obj;
			}
		}

		/// <summary>
		///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap free_allocated
		{
			get
			{
				object obj = ResourceManager.GetObject("free_allocated", resourceCulture);
				return (Bitmap)obj;
			}
		}

		/// <summary>
		///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap other_
		{
			get
			{
				object obj = ResourceManager.GetObject("other_", resourceCulture);
				return (Bitmap)obj;
			}
		}

		/// <summary>
		///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap other_allocated1
		{
			get
			{
				object obj = ResourceManager.GetObject("other_allocated1", resourceCulture);
				return (Bitmap)obj;
			}
		}

		/// <summary>
		///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap records_
		{
			get
			{
				object obj = ResourceManager.GetObject("records_", resourceCulture);
				return (Bitmap)obj;
			}
		}

		/// <summary>
		///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap records_allocated
		{
			get
			{
				object obj = ResourceManager.GetObject("records_allocated", resourceCulture);
				return (Bitmap)obj;
			}
		}
	}
}
