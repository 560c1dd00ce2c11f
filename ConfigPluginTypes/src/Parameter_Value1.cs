/*
 * Serializable request to set one parameter located by section and parameter names rather than
 * counts; the empty constructor leaves all three strings null.
 */
using System;
namespace ConfigPluginTypes
{
 [Serializable]
 public class Parameter_Value1
 {
  public String pubSectionName;
  public String pubParameterName;
  public String pubParameterValue;

  public Parameter_Value1()
  {}

  public Parameter_Value1(String parSectionName, String parParameterName, String parParameterValue)
  {
   pubSectionName      = parSectionName;
   pubParameterName    = parParameterName;
   pubParameterValue   = parParameterValue;
  }
 }
}
