/*
 * Plain record of public fields, with no behavior or validation.
 */
using System.Runtime.CompilerServices;

internal class DeviceEntry
{
    public int number;

    public string type;

    public string sectionName;

    public int lineCount;

    public int firstLine;
}
