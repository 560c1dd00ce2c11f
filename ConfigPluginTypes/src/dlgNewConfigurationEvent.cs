/*
 * Event payload with new and previous configuration IDs and an ArrayList of changed parameters,
 * plus a delegate matching IConfigNotificator.pubNewConfigurationEvent.
 */
using System;
using System.Collections;
namespace ConfigPluginTypes
{
 [Serializable]
 public class ConfigurationEventArgs
 {
  public String            pubNewConfigurationID;
  public String            pubPreviousConfigurationID;
  public ArrayList         parChangedParameters; 
 }
 public delegate void dlgNewConfigurationEvent(ConfigurationEventArgs locEvent);
}
