/*
 * Serializable pair naming a parameter and its section; it has no behaviour.
 */
using System;
namespace ConfigPluginTypes
{
 [Serializable]
 public class Parameter_FullName
 {
  public String    pubParameterName;
  public String    pubSectionName;
 }
}
