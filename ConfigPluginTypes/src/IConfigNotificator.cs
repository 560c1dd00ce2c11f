/*
 * Declares the contracts between a configuration store and its plugins. ILoggerConfig reads
 * sections, parameters and dependencies by index or by name, and writes values singly or in
 * batches. It also takes an IConfigNotificator through SetConfigNotificator and
 * ResetConfigNotificator, and that notificator receives configuration and settings events.
 * IConfigPluginControl is handed an ILoggerConfig and asked to check the configuration.
 */
using System;
using System.Collections;

namespace ConfigPluginTypes
{
 public interface IConfigNotificator
 { 
  void pubNewConfigurationEvent(ConfigurationEventArgs locEvent);
  void pubNewSettingsEvent();
 }
 public interface IConfigPluginControl
 {
  void pubSetLoggerConfigInterface(ILoggerConfig parILoggerConfig);
  void pubCheckConfiguration();
 }
 public interface ILoggerConfig
 {
  void SetConfigNotificator(IConfigNotificator parIConfigNotificator);
  void ResetConfigNotificator(IConfigNotificator parIConfigNotificator);
  String GetConfigurationID();
  String GetSettingsID();
  int GetSectionNumber();
  SectionInfo GetSectionInfo(int parSectionNumber);
  Parameter_Info GetParameter_Info(int parSectionNumber, int parParameterNumber);
  SectionInfo GetSectionInfoByName(String parSectionName);
  Parameter_Info GetParameter_InfoByName(String parSectionName, String parParameterName);
  bool SetParameterValue(int parSectionNumber, int parParameterNumber, String parValue);
  /// <summary>
  /// Takes Parameter_Value items (section and parameter counts); SetParameterValues1 takes
  /// Parameter_Value1 items (section and parameter names).
  /// </summary>
  bool SetParameterValues(ArrayList parChangedParameters);
  bool SetParameterValues1(ArrayList parChangedParameters);
  String GetParameterValue(String parSectionName, String parParameterName);
  bool SetParameterValue(String parSectionName, String parParameterName, String parParameterValue);
  int GetDependencyNumber();
  Dependency_Info GetDependency_Info(int parDependencyNumber);
  bool WasStarted();
 }
 /// <summary>
 /// Has the same parameterless void signature as IConfigNotificator.pubNewSettingsEvent, so that
 /// method can be bound to it directly.
 /// </summary>
 public delegate void dlgNewSettingsEvent();
}
