using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CalsaRix
{
    using static TraductorUtils;

    /// <summary>
    /// Form for deleting a row from all the XML files
    /// </summary>
    public partial class FormDeleteRowXML : System.Windows.Forms.Form
    {
        string key = "";

        /// <summary>
        /// Init of component to delete a row from the XML files
        /// </summary>
        /// <param name="key">
        /// Selected key to erase
        /// </param>
        public FormDeleteRowXML(string key)
        {
            this.key = key;

            InitializeComponent();
        }


        /// <summary>
        /// Action for cancel deleting row
        /// </summary>
        private void btn_abort_Click(object sender, EventArgs e)
        {
            // Anything other than OK makes FormMain skip its reload.
            this.DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }

        /// <summary>
        /// Action for confirm delete row
        /// </summary>
        private void btn_submit_Click(object sender, EventArgs e)
        {
            // Removes the key from the file of every SW_LANGUAGE value, using the same path rule
            // as FormMain. Values without a file are skipped.
            foreach (var language in Enum.GetValues(typeof(TraductorUtils.SW_LANGUAGE)))
            {

                string link_file_xml = FOLDER_LANGUAGE_DIR + language.ToString().ToLower() + ".xml";
                if (File.Exists(link_file_xml))
                {
                    XDocument doc = XDocument.Load(link_file_xml);
                    // Delete the XML element based on the key

                    foreach (var el in doc.Root.Elements().ToList())
                    {
                        foreach (var attr in el.Attributes())
                        {

                            // Matches the name attribute by exact, case-sensitive comparison.
                            if (attr.Name == "name" && attr.Value.ToString() == this.key)
                            {
                                el.Remove();
                                doc.Save(link_file_xml);
                            }

                        }
                    }
                }
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }
    }
}
