/*
 * Rewrites each language file that exists in the shared language folder with its top-level
 * elements sorted by the name attribute. A file that fails to load or save is reported on the
 * console, and the other files are still processed.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PipeStudio;

namespace CalsaRix
{
    using static TraductorUtils;

    public class TraductorFunctions : PipeFunction
    {
        /// <summary>
        /// Rewrites every existing language file with its entries sorted by key.
        /// </summary>
        public static void OverwriteXMLwithOrdered()
        {
            foreach (PipeEnum.SW_LANGUAGE language in Enum.GetValues(typeof(PipeEnum.SW_LANGUAGE)))
            {
                string link_file_xml = FOLDER_LANGUAGE_DIR + language.ToString().ToLower() + ".xml";
                if (!File.Exists(link_file_xml))
                    continue;
                try
                {
                    XDocument doc = XDocument.Load(link_file_xml);
                    // Ordinal order compares character codes, so uppercase letters precede
                    // lowercase; elements without a name sort first and equal names keep their
                    // order.
                    var ordered = doc.Root.Elements().OrderBy(el => (string)el.Attribute("name"), StringComparer.Ordinal).ToList();
                    doc.Root.ReplaceNodes(ordered);
                    doc.Save(link_file_xml);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }
    }
}
