using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ConfigPlugin
{
	/// <summary>
	/// Defining method to change value in config file
	/// </summary>
	public delegate bool OnChangeValue(int parSectionCount,
		int parParameterCount, string parValue, bool parEraseOldValue);
}
