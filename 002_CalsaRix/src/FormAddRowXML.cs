/*
 * Dialog, built entirely in code, that adds one key with its text to every language file found in
 * the shared language folder. On OK it loads all existing files first. It refuses a key that is
 * empty or already present in any of them, and only then appends an option element to each file,
 * saves it and closes with DialogResult.OK. Cancel or Esc closes without writing.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CalsaRix
{
    using static TraductorUtils;

    /// <summary>
    /// Form for adding a row (key and text) to all the XML files
    /// </summary>
    public class FormAddRowXML : System.Windows.Forms.Form
    {
        private TextBox tb_Key = new TextBox { Left = 80, Top = 12, Width = 300 };
        private TextBox tb_Text = new TextBox { Left = 80, Top = 42, Width = 300 };
        private Label lbl_Error = new Label { Left = 12, Top = 72, Width = 368 };

        /// <summary>
        /// The language argument only sets the title; the OK handler writes to the files of every
        /// language.
        /// </summary>
        public FormAddRowXML(TraductorUtils.SW_LANGUAGE language)
        {
            Text = "Add row (" + language + ")";
            ClientSize = new System.Drawing.Size(392, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // OK has no DialogResult of its own, so a refused key leaves the dialog open with the
            // message shown.
            Button btn_submit = new Button { Text = "OK", Left = 224, Top = 96 };
            Button btn_abort = new Button { Text = "Cancel", Left = 305, Top = 96, DialogResult = DialogResult.Cancel };
            btn_submit.Click += btn_submit_Click;
            Controls.AddRange(new Control[] { new Label { Text = "Key", Left = 12, Top = 15, Width = 60 }, tb_Key,
                new Label { Text = "Text", Left = 12, Top = 45, Width = 60 }, tb_Text, lbl_Error, btn_submit, btn_abort });
            AcceptButton = btn_submit;
            CancelButton = btn_abort;
        }

        /// <summary>
        /// Adds the key with its text to the file of every language; a key that exists is refused.
        /// </summary>
        private void btn_submit_Click(object sender, EventArgs e)
        {
            // Only the key is trimmed; the text is stored as typed.
            string key = tb_Key.Text.Trim();
            var files = Enum.GetValues(typeof(TraductorUtils.SW_LANGUAGE)).Cast<object>()
                .Select(language => FOLDER_LANGUAGE_DIR + language.ToString().ToLower() + ".xml")
                .Where(File.Exists).Select(f => (f, doc: XDocument.Load(f))).ToList();

            // Equality is exact and case-sensitive; elements without a name attribute give null
            // and never match.
            if (key == string.Empty || files.Any(x => x.doc.Root.Elements().Any(el => (string)el.Attribute("name") == key)))
            {
                lbl_Error.Text = "The key is empty or exists already.";
                return;
            }

            foreach (var (f, doc) in files)
            {
                doc.Root.Add(new XElement("option", new XAttribute("name", key), new XAttribute("text", tb_Text.Text)));
                doc.Save(f);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
