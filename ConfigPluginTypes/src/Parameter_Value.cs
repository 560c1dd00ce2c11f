/*
 * Serializable request to set one parameter, located by section and parameter counts, together
 * with the new value; the empty constructor leaves counts zero and value null.
 */
using System;
namespace ConfigPluginTypes
{
 [Serializable]
 public class Parameter_Value
 {
  public int    pubSectionCount;
  public int    pubParameterCount;
  public String pubParameterValue;

  public Parameter_Value()
  {}

  public Parameter_Value(int parSectionCount, int parParameterCount, String parParameterValue)
  {
   pubSectionCount   = parSectionCount;
   pubParameterCount = parParameterCount;
   pubParameterValue = parParameterValue;
  }
 }
}
