using System.Xml.Serialization;
using ConfigPluginTypes;

namespace ControlServer
{
    /// <summary>
    /// LoggerCatalog.xml: the description of every section with its parameters, and the
    /// dependencies between parameters.
    /// </summary>
    [XmlInclude(typeof(Parameter_FullName))]
    public class LoggerCatalog : CSharpUtils.ObjectToFromFileSerializer
    {
        public CatalogSection[] pubSections;
        public Dependency_Info[] pubDependencies;

        // null when the file can't be read
        public static LoggerCatalog pubRead(string parFileName)
        {
            return (LoggerCatalog)prtReadSettings(parFileName, typeof(LoggerCatalog));
        }
    }

    public class CatalogSection
    {
        public SectionInfo pubSectionInfo;
        public Parameter_Info[] pubParameters;
    }
}
