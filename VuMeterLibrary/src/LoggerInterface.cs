using System;

namespace VuMeterLibrary
{
    /// <summary>
    /// Public delegate handler
    /// </summary>
    /// <param name="parLineNumber">
    /// The associated line number <see cref="System.Int32"/>
    /// </param>
    /// <param name="parLineMode">
    /// The line mode <see cref="System.String"/>
    /// </param>
    public delegate void LineModeHandlerI(int parLineNumber, string parLineMode);
    /// <summary>
    /// Public delegate handler
    /// </summary>
    /// <param name="parLineNumber">
    /// The associated line number <see cref="System.Int32"/>
    /// </param>
    /// <param name="parLineName">
    /// The line name <see cref="System.String"/>
    /// </param>
    public delegate void LineNameHandlerI(int parLineNumber, string parLineName);
    /// <summary>
    /// Public delegate handler
    /// </summary>
    /// <param name="parTriggerLevel">
    /// Trigger level <see cref="System.Single"/>
    /// </param>
    public delegate void TriggerLevelHandler(float parTriggerLevel);
    /// <summary>
    /// Public delegate handler
    /// </summary>
    /// <param name="parLineNumber">
    /// The associated line number <see cref="System.Int32"/>
    /// </param>
    /// <param name="parTriggerLevel">
    /// Trigger level <see cref="System.Single"/>
    /// </param>
    public delegate void TriggerLevelHandlerI(int parLineNumber, float parTriggerLevel);
}
