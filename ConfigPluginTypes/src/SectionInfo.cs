/*
 * Serializable description of one configuration section: name, type and description strings, three
 * ints and an indexable-parameter string. The default constructor gives empty strings and zero
 * ints; the copy constructor duplicates every field.
 */
using System;
namespace ConfigPluginTypes
{
 [Serializable]
 public class SectionInfo
 {
  public String pubSectionName;
  public String pubSectionType;
  public String pubSectionDescription;
  public int    pubIndexableSectionNumber;
  public int    pubIndexableSectionCount;
  public int    pubParameterNumber;
  public String pubIndexableParameter;

  /// <summary>
  /// Every field is a string or an int, so the copy shares nothing mutable with the source.
  /// </summary>
  public SectionInfo(SectionInfo parSectionInfo)
  {
   pubSectionName               = parSectionInfo.pubSectionName;
   pubSectionType               = parSectionInfo.pubSectionType;
   pubSectionDescription        = parSectionInfo.pubSectionDescription;  
   pubIndexableSectionNumber    = parSectionInfo.pubIndexableSectionNumber;
   pubIndexableSectionCount     = parSectionInfo.pubIndexableSectionCount;
   pubParameterNumber           = parSectionInfo.pubParameterNumber;
   pubIndexableParameter        = parSectionInfo.pubIndexableParameter;
  }

  public SectionInfo()
  {
   pubSectionName               = "";
   pubSectionType               = "";
   pubSectionDescription        = "";  
   pubIndexableSectionNumber    = 0;
   pubIndexableSectionCount     = 0;
   pubParameterNumber           = 0;
   pubIndexableParameter        = "";
  }
 }
}
