/*
 * Serializable record of one dependency: name, value, section, parameter and formula, plus two
 * lists the constructor creates empty so callers can append at once.
 */
using System;
using System.Collections;
namespace ConfigPluginTypes
{
 [Serializable]
 public class Dependency_Info
 {
  public String pubDependencyName;
  public String pubDependencyValue;
  public String pubSectionName;
  public String pubParameterName;
  public String pubDependencyFormula;
  public ArrayList pubParameterList;
  public ArrayList pubConstantStringList;
  
  public Dependency_Info()
  {
   pubParameterList = new ArrayList();
   pubConstantStringList = new ArrayList();
  } 
 }
}
