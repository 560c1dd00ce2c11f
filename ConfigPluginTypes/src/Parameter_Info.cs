/*
 * Holds one configuration parameter's metadata together with its current and pending values, and
 * normalises candidate values. pubValidate reads pubParameterType, the bound strings and
 * pubParameterValue to turn raw input into the value to keep. pubGetUpdatedParameterValue prefers
 * a pending update over the current value.
 */
using System;
using System.Collections;
namespace ConfigPluginTypes
{
 [Serializable]
 public class Parameter_Info
 {
  public bool      pubFirstRead;
  public String    pubParameterName;
  public String    pubParameterComment;
  public String    pubParameterType;
  public String    pubParameterVisualType;
  public String    pubParameterDefaultValue;
  /// <summary>
  /// Null means no pending change; both building constructors set it to null, and
  /// pubGetUpdatedParameterValue then falls back to pubParameterValue.
  /// </summary>
  public String    pubUpdatedParameterValue;
  public String    pubParameterValue;
  public String    pubParameterMaximum;
  public String    pubParameterMinimum;
  public String    pubParameterAlias;
  public String    pubParameterAccessibility;
  public String    pubParameterPrecision;
  public String    pubParameterCategory;
  public String    pubParameterCategoryDesc;
  public String    pubDisabledChars; 
  public int       pubMaxLength;
  public int       pubParameterRange; 
  public bool      pubParameterEnable;
  public bool      pubPresentInIniFile;
  public ArrayList pubParameterPossibleValue;
  public ArrayList pubParameterPossibleValueAlias;
  /// <summary>
  /// Both building constructors start this at 1, while pubParameterRange starts at 0.
  /// </summary>
  public int       pubVectorParameterRange;

  /// <summary>
  /// The two ArrayList fields are copied as references, so the copy and the source share the same
  /// possible-value lists and a change made through one shows in the other.
  /// </summary>
  public Parameter_Info(Parameter_Info parParameter_Info)
  {
   pubFirstRead                    = parParameter_Info.pubFirstRead;
   pubParameterName                = parParameter_Info.pubParameterName;
   pubParameterComment             = parParameter_Info.pubParameterComment;
   pubParameterType                = parParameter_Info.pubParameterType;
   pubParameterVisualType          = parParameter_Info.pubParameterVisualType;
   pubParameterDefaultValue        = parParameter_Info.pubParameterDefaultValue;
   pubUpdatedParameterValue        = parParameter_Info.pubUpdatedParameterValue;
   pubParameterValue               = parParameter_Info.pubParameterValue;
   pubParameterMaximum             = parParameter_Info.pubParameterMaximum;
   pubParameterMinimum             = parParameter_Info.pubParameterMinimum;
   pubParameterAlias               = parParameter_Info.pubParameterAlias;
   pubParameterAccessibility       = parParameter_Info.pubParameterAccessibility;
   pubParameterPrecision           = parParameter_Info.pubParameterPrecision;
   pubParameterCategory            = parParameter_Info.pubParameterCategory;
   pubParameterCategoryDesc        = parParameter_Info.pubParameterCategoryDesc;
   pubDisabledChars                = parParameter_Info.pubDisabledChars;
   pubMaxLength                    = parParameter_Info.pubMaxLength;
   pubParameterRange               = parParameter_Info.pubParameterRange;
   pubParameterEnable              = parParameter_Info.pubParameterEnable;
   pubPresentInIniFile             = parParameter_Info.pubPresentInIniFile;
   pubParameterPossibleValue       = parParameter_Info.pubParameterPossibleValue;
   pubParameterPossibleValueAlias  = parParameter_Info.pubParameterPossibleValueAlias;
   pubVectorParameterRange         = parParameter_Info.pubVectorParameterRange;
  }

  /// <summary>
  /// Int input is clamped into the bounds. List_string input containing anything but digits and
  /// commas yields the current pubParameterValue. Every other case returns parValue unchanged.
  /// </summary>
  public String pubValidate(String parValue)
  {
   int locPossibleIntegerNumberValue;
   int locIntegerMaximum;
   int locIntegerMinimum;
   int locStringIndex;

   if (pubParameterType == "int")
    {
     // Starting from the full Int32 range means a missing or unparsable bound leaves that side
     // open; the default constructor's empty bounds fail to parse and keep these values.
     locIntegerMaximum = Int32.MaxValue;
     locIntegerMinimum = Int32.MinValue;
     try
      {
       locIntegerMaximum = Int32.Parse(pubParameterMaximum, System.Globalization.NumberStyles.Integer);
      }
     catch (Exception){}
     try
      {
       locIntegerMinimum = Int32.Parse(pubParameterMinimum, System.Globalization.NumberStyles.Integer);
      }
     catch (Exception){}
     // NumberStyles.Integer allows surrounding white space and a leading sign. Input that fails to
     // parse or overflows Int32 is returned as given, not clamped.
     try
      {
       locPossibleIntegerNumberValue = Int32.Parse(parValue, System.Globalization.NumberStyles.Integer);
      }
     catch (Exception)
      { 
       return parValue;
      }
     // Example: minimum "0", maximum "100", input "250" gives "100" and "-3" gives "0"; the result
     // is re-formatted, so "007" becomes "7".
     if (locPossibleIntegerNumberValue > locIntegerMaximum)  locPossibleIntegerNumberValue = locIntegerMaximum;
     if (locPossibleIntegerNumberValue < locIntegerMinimum)  locPossibleIntegerNumberValue = locIntegerMinimum;

     return locPossibleIntegerNumberValue.ToString();
    }
   else if (pubParameterType == "list_string")
    {
     // Empty input skips this loop and is returned as is; "1,2,3" is accepted, while "1;2" or "1,
     // 2" returns the existing pubParameterValue.
     for(locStringIndex=0; locStringIndex<parValue.Length; locStringIndex++) 
      {
       if (!Char.IsDigit(parValue[locStringIndex]) && parValue[locStringIndex] != ',') return pubParameterValue;
      }
    }
   else if (pubParameterType == "string")
    {
     return parValue;
    } 
   // Reached by accepted list_string input and by any type other than int, list_string or string.
   return parValue;
  }

  public Parameter_Info()
  {
   pubFirstRead                  = true;
   pubParameterName              = "";
   pubParameterComment           = "";
   pubParameterType              = "";
   pubParameterVisualType        = "";
   pubParameterDefaultValue      = "";
   pubUpdatedParameterValue      = null;
   pubParameterValue             = "";
   pubParameterMinimum           = "";
   pubParameterMaximum           = "";
   pubParameterAlias             = "";
   pubParameterAccessibility     = "";
   pubParameterPrecision         = "";
   pubParameterCategory          = "";
   pubParameterCategoryDesc      = "";
   pubDisabledChars              = "";
   pubMaxLength                  = 0;  
   pubParameterRange             = 0;  
   pubParameterEnable            = true;
   pubPresentInIniFile           = true;
   pubParameterPossibleValue     = new ArrayList();
   pubParameterPossibleValueAlias = new ArrayList();
   pubVectorParameterRange       = 1;
  }

  public Parameter_Info(String parName, String parValue)
  {
   pubFirstRead                  = true;
   pubParameterName              = parName;
   pubParameterComment           = "";
   pubParameterType              = "string";
   pubParameterVisualType        = "";
   pubParameterDefaultValue      = parValue;
   pubUpdatedParameterValue      = null;
   pubParameterValue             = parValue;
   pubParameterMinimum           = "";
   pubParameterMaximum           = "";
   pubParameterAlias             = parName;
   pubParameterAccessibility     = "public";
   pubParameterPrecision         = "";
   pubParameterCategory          = "";
   pubParameterCategoryDesc      = "";
   pubDisabledChars              = "";
   pubMaxLength                  = 0;  
   pubParameterRange             = 0;  
   pubParameterEnable            = true;
   pubPresentInIniFile           = true;  
   pubParameterPossibleValue     = new ArrayList();
   pubParameterPossibleValueAlias = new ArrayList();
   pubVectorParameterRange       = 1;
  }

  /// <summary>
  /// Only null falls back, so an empty string counts as a set update.
  /// </summary>
  public String pubGetUpdatedParameterValue()
  {
   if (pubUpdatedParameterValue == null) return pubParameterValue;
   return pubUpdatedParameterValue;
  }    
 }
}
