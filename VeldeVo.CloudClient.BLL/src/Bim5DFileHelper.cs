/*
 * Inspects project files: one method reads a version flag from an XML project file to pick an
 * edition, and the other tests a path's extension.
 */
using System.IO;
using System.Xml;

namespace VeldeVo.CloudClient.BLL
{
    public static class Bim5DFileHelper
    {
        public static e5DFileType GetFileVersion(string  fileName)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, external DTDs or entities named in the file are not fetched while
            // loading.
            xmldoc.XmlResolver = null;
            // Load throws on a missing file or malformed XML, and nothing here catches it.
            xmldoc.Load(fileName);
            var root = xmldoc.SelectSingleNode("Project");
            if (root!=null)
            {
                var verNode = root.SelectSingleNode("ProVer");
                // A ProVer text of exactly "0" selects CorcetTestEdition. A missing ProVer or any
                // other text gives ConstructionEdition, as does a root element not named Project.
                return verNode?.InnerText == "0" ? e5DFileType.CorcetTestEdition : e5DFileType.ConstructionEdition;
            }//验证新的文件格式;

            return e5DFileType.ConstructionEdition;
        }

        /// <summary>
        /// Matches the .tormezo extension only, ignoring case; a path with no extension returns false.
        /// </summary>
        public static bool IsBim5DSubProjectFile( string  fileName)
        {
            var extendFileName = Path.GetExtension(fileName);
            if (extendFileName != null && extendFileName.Equals(".tormezo", System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }
    }
}
