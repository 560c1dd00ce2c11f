/*
 * Models the configuration's sections and parameters and recomputes dependent parameter values
 * after a parameter changes. ExtSectionInfo holds one section's physical name, its aliases and its
 * parameters. ExtSectionInfoList finds sections by physical or base name. DependencyInfoList keeps
 * the dependency rules and a reference to that section list. pubCheckDependency picks the rules
 * that use the changed parameter as an operand, has prvDependencyFormula compute a value from the
 * operands' updated values, and returns one Parameter_Value per target instance. Defining TRACE
 * keeps this file's Trace.WriteLine warnings compiled in.
 */
#define TRACE

using ConfigPluginTypes;

using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;



namespace ControlServer
{
    // info for an EXT section

    internal class ExtSectionInfo
    {
        // EXT SECTION aliases
        public List<ConfigPluginTypes.SectionInfo> pubAliases;

        // EXT SECTION physical name
        public string pubPhysicalName;

        // list of config plugin parameter information
        public List<ConfigPluginTypes.Parameter_Info> pubParamList;

        /// <summary>
        /// Appends without a name check; a duplicate name is stored, but pubFindParameterIndex then
        /// only ever returns the earlier entry.
        /// </summary>
        public void addParameter(ConfigPluginTypes.Parameter_Info pi)
        {
            pubParamList.Add(pi);
        }

        /// <summary>
        /// Starts with one default alias so that pubAliases[0], which every lookup in this file
        /// reads without a check, exists from construction on.
        /// </summary>
        public ExtSectionInfo(string physicalName)
        {
            pubAliases = new List<ConfigPluginTypes.SectionInfo>();
            pubAliases.Add(new ConfigPluginTypes.SectionInfo());

            // string.Copy throws ArgumentNullException for a null name, so a constructed section
            // always has a physical name.
            pubPhysicalName = string.Copy(physicalName);

            pubParamList = new List<ConfigPluginTypes.Parameter_Info>();
        }

        // index of the parameter named parName (case-insensitive), -1 when absent
        public int pubFindParameterIndex(string parName)
        {
            for (int i = 0; i < pubParamList.Count; i++)
                if (string.Compare(pubParamList[i].pubParameterName, parName, true) == 0)
                    return i;
            return -1;
        }
    }

    // define list of sections found in the configuration
    [DefaultMember("Item")]
    internal class ExtSectionInfoList : List<ExtSectionInfo>
    {
        public ExtSectionInfoList()
        {
        }

        // first section whose physical name (Line03) or base name (Line) is parName, -1 when absent
        public int pubFindSectionIndex(string parName)
        {
            // For an indexable section several entries share the base name, so this returns the
            // first instance's index; pubCheckDependency counts the other instances from there.
            for (int i = 0; i < this.Count; i++)
                if (string.Compare(this[i].pubPhysicalName, parName, true) == 0
                    || string.Compare(this[i].pubAliases[0].pubSectionName, parName, true) == 0)
                    return i;
            return -1;
        }
    }

    // list of dependency_info
    [DefaultMember("Item")]
    internal class DependencyInfoList : List<Dependency_Info>
    {
        /// <summary>
        /// Held by reference: section indexes in the returned Parameter_Value items are positions
        /// in this list, and changes the owner makes to it are seen here.
        /// </summary>
        private ExtSectionInfoList prvSectionList;

        public DependencyInfoList(ExtSectionInfoList sections)
        {
            this.prvSectionList = sections;
        }

        /// <summary>
        /// Runs every "value" dependency that has the parameter just changed in section
        /// parSectionCount among its operands, and gives the new values of its targets: every
        /// instance of an indexable target, or only the changed instance when the target is in it.
        /// </summary>
        public List<Parameter_Value> pubCheckDependency(int parSectionCount, string parParameterName)
        {
            List<Parameter_Value> result = new List<Parameter_Value>();
            // Operands name their section by base name, so they are matched against the changed
            // section's first alias rather than its physical name.
            string sectionName = this.prvSectionList[parSectionCount].pubAliases[0].pubSectionName;
            foreach (Dependency_Info dependency in this)
            {
                bool isOperand = false;
                // Checks every operand without stopping early; any one match makes the rule apply.
                foreach (Parameter_FullName operand in dependency.pubParameterList)
                    isOperand |= string.Compare(operand.pubSectionName, sectionName, true) == 0
                        && string.Compare(operand.pubParameterName, parParameterName, true) == 0;
                // Only rules whose pubDependencyValue is exactly "value" are evaluated; a null
                // from the formula skips the rule, so its targets get no entry.
                string value = isOperand && dependency.pubDependencyValue == "value" ? this.prvDependencyFormula(parSectionCount, dependency) : null;
                if (value == null)
                    continue;
                // A target section missing from the list gives -1 here, and the next line then
                // throws ArgumentOutOfRangeException.
                int first = this.prvSectionList.pubFindSectionIndex(dependency.pubSectionName);
                SectionInfo target = this.prvSectionList[first].pubAliases[0];
                int last = first + 1;
                // Chooses which instances get the value. Example: an indexable target found at
                // index 5 with pubIndexableSectionNumber 3 gives indexes 5, 6 and 7; if the change
                // came from that same section at index 6, only 6; a non-indexable target gives
                // only 5. The range assumes the instances sit next to each other from the first
                // one.
                if (target.pubSectionType == "indexable" && string.Compare(target.pubSectionName, sectionName, true) == 0)
                {
                    first = parSectionCount;
                    last = first + 1;
                }
                else if (target.pubSectionType == "indexable")
                    last = first + target.pubIndexableSectionNumber;
                for (int i = first; i < last; i++)
                {
                    // A target parameter missing from the section gives -1, and the list access
                    // below then throws.
                    int parameter = this.prvSectionList[i].pubFindParameterIndex(dependency.pubParameterName);
                    // Each entry pairs the section index and parameter index with the formula
                    // result after the target parameter's pubValidate.
                    result.Add(new Parameter_Value(i, parameter, this.prvSectionList[i].pubParamList[parameter].pubValidate(value)));
                }
            }
            return result;
        }

        /// <summary>
        /// Maps the formula name to its method with a case-sensitive match. A missing operand or an
        /// unknown name yields null (the latter is logged), and null from any formula means no
        /// value was derived.
        /// </summary>
        private string prvDependencyFormula(int parSectionCount, Dependency_Info parDependency_Info)
        {
            string formula = parDependency_Info.pubDependencyFormula;
            string result;
            // An operand that the configuration lacks gives no value.
            foreach (Parameter_FullName operand in parDependency_Info.pubParameterList)
                if (this.prvGetParameter_Info(parSectionCount, operand) == null)
                    return null;
            if (string.Compare(formula, "multiply_p1_by_p2", false) == 0)
            {
                result = this.prvMultiplyP1ByP2(parSectionCount, parDependency_Info.pubParameterList);
            }
            else if (string.Compare(formula, "divide_p1_by_p2", false) == 0)
            {
                result = this.prvDivideP1ByP2(parSectionCount, parDependency_Info.pubParameterList);
            }
            else if (string.Compare(formula, "p1_and_p2_to_string", false) == 0)
            {
                result = this.prvP1AndP2ToString(parSectionCount, parDependency_Info.pubParameterList, parDependency_Info.pubConstantStringList);
            }
            else if (string.Compare(formula, "get_value_by_default", false) == 0)
            {
                result = this.prvGetValueByDefault(parSectionCount, parDependency_Info.pubParameterList);
            }
            else if (string.Compare(formula, "if_str1_equal_than_changeto_str2", false) == 0)
            {
                result = this.prvIfStr1EqualParameterValueThanChangeToStr2(parSectionCount, parDependency_Info.pubParameterList, parDependency_Info.pubConstantStringList);
            }
            else
            {
                result = this.prvUnknownFormula(parSectionCount, parDependency_Info.pubSectionName, parDependency_Info.pubParameterName);
            }
            return result;
        }

        // given a full name, return a parameter object
        private Parameter_Info prvGetParameter_Info(int parSectionCount, Parameter_FullName parParameter_FullName)
        {
            // Null when the section or parameter is not found; prvDependencyFormula checks this
            // for every operand before any formula runs, so the formula methods use the results
            // without null checks.
            Parameter_Info result = null;
            // For an indexable section the found index is replaced by parSectionCount, so the
            // operand is read from the instance that changed.
            int sectionIndex = this.prvSectionList.pubFindSectionIndex(parParameter_FullName.pubSectionName);
            if (sectionIndex != -1)
            {
                string sectionType = this.prvSectionList[sectionIndex].pubAliases[0].pubSectionType;
                if (string.Compare(sectionType, "indexable", false) == 0)
                {
                    sectionIndex = parSectionCount;
                }
                ExtSectionInfo section = this.prvSectionList[sectionIndex];
                int parameterIndex = section.pubFindParameterIndex(parParameter_FullName.pubParameterName);
                if (parameterIndex != -1)
                {
                    result = section.pubParamList[parameterIndex];
                }
            }
            return result;
        }

        /// <summary>
        /// Both operands must have type "int", else a warning is logged and null returned.
        /// int.Parse throws FormatException on non-numeric text. Example: "6" and "7" give "42".
        /// </summary>
        private string prvMultiplyP1ByP2(int parSectionCount, ArrayList parParameterList)
        {
            Parameter_Info first = this.prvGetParameter_Info(parSectionCount, (Parameter_FullName)parParameterList[0]);
            Parameter_Info second = this.prvGetParameter_Info(parSectionCount, (Parameter_FullName)parParameterList[1]);
            if (string.Compare(first.pubParameterType, "int", false) == 0
                && string.Compare(second.pubParameterType, "int", false) == 0)
            {
                int product = int.Parse(first.pubGetUpdatedParameterValue()) * int.Parse(second.pubGetUpdatedParameterValue());
                return product.ToString();
            }
            Trace.WriteLine("Warning: wrong parameter types in the prvMultiplyP1ByP2");
            return null;
        }

        /// <summary>
        /// Copies the first operand's updated value unchanged to the targets; any further operands
        /// are ignored.
        /// </summary>
        private string prvGetValueByDefault(int parSectionCount, ArrayList parParameterList)
        {
            Parameter_Info parameter_Info = this.prvGetParameter_Info(parSectionCount, (Parameter_FullName)parParameterList[0]);
            return parameter_Info.pubGetUpdatedParameterValue();
        }

        private string prvDivideP1ByP2(int parSectionCount, ArrayList parParameterList)
        {
            Parameter_Info first = this.prvGetParameter_Info(parSectionCount, (Parameter_FullName)parParameterList[0]);
            Parameter_Info second = this.prvGetParameter_Info(parSectionCount, (Parameter_FullName)parParameterList[1]);
            if (string.Compare(first.pubParameterType, "int", false) == 0
                && string.Compare(second.pubParameterType, "int", false) == 0)
            {
                int dividend = int.Parse(first.pubGetUpdatedParameterValue());
                int divisor = int.Parse(second.pubGetUpdatedParameterValue());
                // A zero divisor returns null without a warning, so the rule gives no value.
                if (divisor != 0)
                {
                    // Integer division truncates toward zero: 7 and 2 give "3", -7 and 2 give
                    // "-3".
                    int quotient = dividend / divisor;
                    return quotient.ToString();
                }
                return null;
            }
            Trace.WriteLine("Warning: wrong parameter types in the prvDivideP1ByP2");
            return null;
        }

        /// <summary>
        /// Needs at least two operands and three constant strings (prefix, separator, suffix), else
        /// the ArrayList indexer throws. A non-string constant becomes null through as and adds
        /// nothing. Example: "(", ",", ")" with values 3 and 4 give "(3,4)".
        /// </summary>
        private string prvP1AndP2ToString(int parSectionCount, ArrayList parParameterList, ArrayList parConstantStringList)
        {
            Parameter_Info first = this.prvGetParameter_Info(parSectionCount, (Parameter_FullName)parParameterList[0]);
            Parameter_Info second = this.prvGetParameter_Info(parSectionCount, (Parameter_FullName)parParameterList[1]);
            string prefix = parConstantStringList[0] as string;
            string separator = parConstantStringList[1] as string;
            string suffix = parConstantStringList[2] as string;
            return prefix + first.pubGetUpdatedParameterValue() + separator + second.pubGetUpdatedParameterValue() + suffix;
        }

        private string prvIfStr1EqualParameterValueThanChangeToStr2(int parSectionCount, ArrayList parParameterList, ArrayList parConstantStringList)
        {
            Parameter_Info parameter_Info = this.prvGetParameter_Info(parSectionCount, (Parameter_FullName)parParameterList[0]);
            string str1 = parConstantStringList[0] as string;
            string str2 = parConstantStringList[1] as string;
            string value = parameter_Info.pubGetUpdatedParameterValue();
            // Case-insensitive: value "ON" with str1 "on" and str2 "1" yields "1"; no match yields
            // null, which leaves the targets unchanged.
            if (string.Compare(value, str1, true) == 0)
            {
                return str2;
            }
            return null;
        }

        private string prvUnknownFormula(int parSectionCount, string parSectionName, string parParameterName)
        {
            string text = "Warning: prvUnknownFormula: " + parSectionName + parParameterName + "section count: " + parSectionCount.ToString();
            Trace.WriteLine(text);
            return null;
        }
    }
}
