using System;
using System.Drawing;
using System.Windows.Forms;


namespace Common
{
	#region Интерфейс IPlugin
	/// <summary>
	/// Интерфейс IPlugin
	/// необходимо наследовать для создания плагина
	/// </summary>
	public interface IPlugin
	{
		/// <summary>
		/// Получить экземпляр контрола плагина
		/// </summary>
		/// <returns>Control - контрол</returns>
		Control					GetControl(); //Получить окно плагина

		/// <summary>
		/// Получить заголовок плагина
		/// </summary>
		/// <returns>Заголовок плагина</returns>
		String					GetCaption();

		/// <summary>
		/// Получить иконку плагина
		/// </summary>
		/// <returns>Иконка плагина</returns>
		Icon					GetIcon();

		/// <summary>
		/// Получить массив пунктов меню плагина
		/// </summary>
		MenuItem[]				GetMenu();

		/// <summary>
		/// Получить версию плагина
		/// </summary>
		String					GetVersion();

		/// <summary>
		/// Given a connection name, returns true if this plugin wants that connection.
		/// </summary>
		bool					NeedThisConnection(string parConnectionName);
		/// <summary>
		/// Notified with the name of a connection that has connected.
		/// </summary>
		void					Connected(string parConnectionName);
		void					CheckControl();

		void					ReleasePlugin();
	}
	#endregion
}
