/*
 * Shows a grid that compares each key's text in a reference language with its text in a language
 * chosen from the combo box, and writes edits back to that language's XML file. Both dictionaries
 * are loaded from FOLDER_LANGUAGE_DIR plus the lowercased enum name plus ".xml", and every grid
 * view is rebuilt from them into the single table held in dt. The general, check, missing and
 * search views each clear and refill that table and set the row count label, and RefreshGraph then
 * binds the table to the grid. Any action that writes a file reloads both dictionaries before the
 * grid is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CalsaRix
{
    using static TraductorUtils;
    using SW_LANGUAGE = PipeStudio.PipeEnum.SW_LANGUAGE;

    public partial class FormMain : System.Windows.Forms.Form
    {

        /// <summary>
        /// Key to text for the reference language; its keys decide which rows each view can show.
        /// </summary>
        public Dictionary<string, string> reference_dictionary = new Dictionary<string, string>();
        /// <summary>
        /// Key to text for the language picked in the combo box; refilled on every selection
        /// change.
        /// </summary>
        public Dictionary<string, string> selected_dictionary = new Dictionary<string, string>();

        public SW_LANGUAGE reference_language;
        public SW_LANGUAGE selected_language;

        /// <summary>
        /// False while the form loads, so that the combo box's selection events are ignored until
        /// the table exists.
        /// </summary>
        public bool canUpdate = true;

        /// <summary>
        /// Holds one table, created by InitTable, with KEY, REFERENCE and SELECTED columns; every
        /// Populate method writes to table 0.
        /// </summary>
        private DataSet dt = new DataSet();

        public FormMain()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Filling the combo box raises SelectedIndexChanged; this flag makes that handler
            // return before dt has its table.
            canUpdate = false;


            TraductorFunctions.RiempiComboSWLanguages(cbLanguage);
            TraductorFunctions.OverwriteXMLwithOrdered();


            // Must run before any Populate method or RefreshGraph, because they index
            // dt.Tables[0].
            InitTable();
            RiempiTraduction(this.reference_dictionary, this.reference_language);
            canUpdate = true;
        }



        /// <summary>
        /// To start populating the tables with data
        /// </summary>
        private void InitTable()
        {
            DataColumn dc_KEY = new DataColumn("KEY", System.Type.GetType("System.String"));
            DataColumn dc_EN = new DataColumn("REFERENCE", System.Type.GetType("System.String"));
            DataColumn dc_ER = new DataColumn("SELECTED", System.Type.GetType("System.String"));

            // Adds an unnamed table, reached later only as index 0.
            dt.Tables.Add();
            dt.Tables[0].Columns.Add(dc_KEY);
            dt.Tables[0].Columns.Add(dc_EN);
            dt.Tables[0].Columns.Add(dc_ER);
        }



        /// <summary>
        /// Fills the table with every reference key that also exists in the selected dictionary.
        /// For a key missing there, the selDictionary lookup throws, the catch logs it and no row
        /// is added, so the count label counts only keys found in both.
        /// </summary>
        private void PopulateTableGeneral(Dictionary<string, string> refDictionary, Dictionary<string, string> selDictionary)
        {

            dt.Tables[0].Clear();
            int rows = 0;
            foreach (var i in refDictionary.Keys)
            {
                object[] ob = new object[3];
                try
                {
                    ob[0] = i;
                    ob[1] = refDictionary[i];
                    ob[2] = selDictionary[i]; 

                    try
                    {

                        dt.Tables[0].Rows.Add(ob);
                        rows++;
                    }
                    catch (Exception exC)
                    {
                        Console.WriteLine(exC.Message);

                    }


                }
                catch (Exception exB)
                {

                    Console.WriteLine(exB.Message);
                }

            }

            lblCount.Text = rows.ToString();

        }


        /// <summary>
        /// Clears dic and refills it from the language's XML file, mapping each root child's name
        /// attribute to its text attribute. If the file fails to load, the outer catch leaves dic
        /// empty; an element lacking either attribute is logged and skipped; for a repeated name
        /// the first element wins.
        /// </summary>
        public void RiempiTraduction(Dictionary<string, string> dic, SW_LANGUAGE language)
        {
            string link_file_xml = FOLDER_LANGUAGE_DIR + language.ToString().ToLower() + ".xml";

            try
            {
                dic.Clear();

                foreach (var i in XDocument.Load(link_file_xml).Root.Elements())
                {
                    try
                    {
                        if (!dic.ContainsKey(i.Attribute("name").Value))
                        {
                            dic.Add(i.Attribute("name").Value, i.Attribute("text").Value);
                        }
                    }
                    catch (Exception exA)
                    {
                        Console.WriteLine(exA.Message);
                    }


                }

            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }
        }



        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {

            this.btn_SaveRows.Visible = false;
            this.btn_AddRow.Visible = false;
            this.btn_DelRow.Visible = false;
            
            this.btn_CheckRows.Visible = false;
            this.btn_MissingRows.Visible = false;
            this.btn_RefreshTable.Visible = false;
            this.tb_Search.Visible = false;
            


            try
            {
                // Returning here also leaves the buttons and search box hidden, since they are
                // only shown again further down.
                if (!canUpdate)
                {
                    return;
                }

                // SelectedValue is cast directly to the enum, so the combo box is expected to be
                // bound to enum values.
                selected_language = (SW_LANGUAGE)this.cbLanguage.SelectedValue;

                RiempiTraduction(this.selected_dictionary, this.selected_language);

            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }



            this.btn_SaveRows.Visible = true;
            this.btn_AddRow.Visible = true;
            this.btn_DelRow.Visible = true;
            
            this.btn_CheckRows.Visible = true;
            this.btn_MissingRows.Visible = true;
            this.btn_RefreshTable.Visible = true;
            this.tb_Search.Visible = true;

            // The table is rebuilt with the general view, so any earlier filter is dropped on a
            // language change.
            PopulateTableGeneral(reference_dictionary, selected_dictionary);
            RefreshGraph();
        }


        /// <summary>
        /// Binds table 0 to the grid and then sets column options; these settings come after
        /// DataSource because the columns exist only once the table is bound.
        /// </summary>
        private void RefreshGraph()
        {
            this.dgEvents.Refresh();
            this.dgEvents.DataSource = dt.Tables[0];

            this.dgEvents.Columns["KEY"].ReadOnly = true;
            // The key stays in the grid's first cell even though it is hidden, which is where
            // SaveRows and the delete handler read it.
            this.dgEvents.Columns["KEY"].Visible = false;
            
            this.dgEvents.Columns["REFERENCE"].ReadOnly = true;
            this.dgEvents.Columns["SELECTED"].ReadOnly = false;

            this.dgEvents.AllowUserToDeleteRows = false;
            this.dgEvents.AllowUserToResizeRows = false;
        }


        private void btnSaveRows_Click(object sender, EventArgs e)
        {

            SaveRows(this.selected_language);
        }

        /// <summary>
        /// Writes the grid's SELECTED cells into the language file: an element whose name matches
        /// has its text replaced, and a key with no element gets a new option element appended.
        /// Only rows now shown in the grid are written, so after a filter only the filtered rows
        /// are saved.
        /// </summary>
        public void SaveRows(TraductorUtils.SW_LANGUAGE language)
        {
            string link_file_xml = FOLDER_LANGUAGE_DIR + language.ToString().ToLower() + ".xml";

            Dictionary<string, string> rows_updated = new Dictionary<string, string>();

            try
            {
                foreach (DataGridViewRow row in this.dgEvents.Rows)
                {

                    // Cell 0 is the hidden KEY column and cell 2 is SELECTED; the same key twice
                    // would make Add throw, which ends in the outer catch and a message box.
                    rows_updated.Add(row.Cells[0].Value.ToString(), row.Cells[2].Value.ToString());
                }


                XDocument doc = XDocument.Load(link_file_xml);

                foreach (KeyValuePair<string, string> row in rows_updated)
                {
                    bool isNew = true;

                    foreach (var el in doc.Root.Elements())
                    {
                        try
                        {
                            if (el.Attribute("name").Value == row.Key)
                            {
                                el.SetAttributeValue("text", rows_updated[el.Attribute("name").Value]);
                                isNew = false;
                                break;
                            }

                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);

                        }
                    }

                    if (isNew)
                    {
                        XElement xe = new XElement("option");
                        xe.SetAttributeValue("name", row.Key);
                        xe.SetAttributeValue("text", row.Value);
                        doc.Root.Add(xe);
                    }

                }

                // Saved once after all rows are merged, then both dictionaries are reloaded so the
                // grid reflects the file.
                doc.Save(link_file_xml);

                this.RiempiTraduction(this.reference_dictionary, this.reference_language);
                this.RiempiTraduction(this.selected_dictionary, this.selected_language);


                PopulateTableGeneral(this.reference_dictionary, this.selected_dictionary);
                RefreshGraph();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                MessageBox.Show(ex.Message);

            }
        }

        private void btn_CheckRows_Click(object sender, EventArgs e)
        {


            // Copies the reference text for each key absent from the selected language, loading
            // and saving the file once per missing key. A missing file is started with an empty root.
            foreach (var row in this.reference_dictionary.Keys)
            {

                // Keys already present in the selected dictionary are left untouched, even if
                // their text is empty.
                if (!this.selected_dictionary.Keys.Contains(row))
                {
                    string link_file_xml = FOLDER_LANGUAGE_DIR + selected_language.ToString().ToLower() + ".xml";
                    XDocument doc = System.IO.File.Exists(link_file_xml) ? XDocument.Load(link_file_xml) : new XDocument(new XElement("options"));
                    XElement xe = new XElement("option");
                    xe.SetAttributeValue("name", row);
                    xe.SetAttributeValue("text", this.reference_dictionary[row]);
                    doc.Root.Add(xe);

                    doc.Save(link_file_xml);

                }

            }




            this.RiempiTraduction(this.reference_dictionary, this.reference_language);
            this.RiempiTraduction(this.selected_dictionary, this.selected_language);

            // Shows the check view instead of the general one, so the rows just copied from the
            // reference appear for editing.
            PopulateTableAfterCheck(this.reference_dictionary, this.selected_dictionary);
            RefreshGraph();

        }


        /// <summary>
        /// Shows only keys whose selected text equals the reference text or is empty. For example,
        /// reference "Save" with selected "Save" is listed, while selected "Salva" is not. The
        /// selDictionary lookups here are outside any try block.
        /// </summary>
        private void PopulateTableAfterCheck(Dictionary<string, string> refDictionary, Dictionary<string, string> selDictionary)
        {

            dt.Tables[0].Clear();
            int rows = 0;
            foreach (var i in refDictionary.Keys)
            {
                object[] ob = new object[3];
                if (selDictionary[i] == refDictionary[i] || string.IsNullOrEmpty(selDictionary[i]))
                {
                    ob[0] = i;
                    ob[1] = refDictionary[i];
                    ob[2] = selDictionary[i];
                    dt.Tables[0].Rows.Add(ob);
                    rows++;

                }
            }

            lblCount.Text = rows.ToString();

        }

        private void btn_MissingRows_Click(object sender, EventArgs e)
        {

            PopulateTableAfterMissing(this.reference_dictionary, this.selected_dictionary);
            RefreshGraph();
        }


        /// <summary>
        /// Lists reference keys absent from the selected dictionary, putting a placeholder message
        /// in the SELECTED cell because there is no text to show.
        /// </summary>
        private void PopulateTableAfterMissing(Dictionary<string, string> refDictionary, Dictionary<string, string> selDictionary)
        {

            dt.Tables[0].Clear();
            int rows = 0;
            foreach (var i in refDictionary.Keys)
            {
                if (!selDictionary.Keys.Contains(i))
                {
                    object[] ob = new object[3];
                    ob[0] = i;
                    ob[1] = refDictionary[i];
                    ob[2] = "Missing row with key:" + i; ;
                    dt.Tables[0].Rows.Add(ob);
                    rows++;

                }
            }

            lblCount.Text = rows.ToString();

        }


        private void tb_Search_TextChanged(object sender, EventArgs e)
        {
            PopulateTableAfterSearch(this.reference_dictionary, this.selected_dictionary);
            RefreshGraph();
        }


        /// <summary>
        /// Case-insensitive search: a key is listed if the search text appears in the key, in its
        /// reference text or in its selected text, and only if the key exists in the selected
        /// dictionary. Searching "open" lists key "file_open" through the first branch. An empty
        /// search box matches every such key, since every string contains "".
        /// </summary>
        private void PopulateTableAfterSearch(Dictionary<string, string> refDictionary, Dictionary<string, string> selDictionary)
        {

            dt.Tables[0].Clear();
            int rows = 0;
            foreach (var i in refDictionary.Keys)
            {
                object[] ob = new object[3];
                // The else-if chain adds each key at most once, even when several fields match.
                if (i.ToLower().Contains(this.tb_Search.Text.ToLower()) && selDictionary.Keys.Contains(i)) //Se la key ci dec ome cercare
                {
                    ob[0] = i;
                    ob[1] = refDictionary[i];
                    ob[2] = selDictionary[i];
                    dt.Tables[0].Rows.Add(ob);
                    rows++;

                }
                else if (refDictionary[i].ToLower().Contains(this.tb_Search.Text.ToLower()) && selDictionary.Keys.Contains(i))  // Se il valore di riferimento mi dice cosa trovare
                {
                    ob[0] = i;
                    ob[1] = refDictionary[i];
                    ob[2] = selDictionary[i];
                    dt.Tables[0].Rows.Add(ob);
                    rows++;

                }
                else if (selDictionary.Keys.Contains(i) && selDictionary[i].ToLower().Contains(this.tb_Search.Text.ToLower())) //Se il valore in lingua contiene la stringa cercata
                {
                    ob[0] = i;
                    ob[1] = refDictionary[i];
                    ob[2] = selDictionary[i];
                    dt.Tables[0].Rows.Add(ob);
                    rows++;

                }



            }

            lblCount.Text = rows.ToString();

        }

        private void btn_AddRow_Click(object sender, EventArgs e)
        {
            // The add form gets the selected language; the dictionaries are reloaded only if it
            // closes with OK.
            Form r = new FormAddRowXML(selected_language);
            r.ShowDialog();

            if (DialogResult.OK == r.DialogResult)
            {
                this.RiempiTraduction(this.reference_dictionary, this.reference_language);
                this.RiempiTraduction(this.selected_dictionary, this.selected_language);

                PopulateTableGeneral(this.reference_dictionary, this.selected_dictionary);
                RefreshGraph();
            }

        }

        private void btn_DelRow_Click(object sender, EventArgs e)
        {
            // Nothing to delete when no cell is selected.
            if (this.dgEvents.SelectedCells.Count == 0)
                return;
            // Reads the hidden KEY cell of the row holding the first selected cell; with full-row
            // selection this is the selected row.
            string key = this.dgEvents.SelectedCells[0].OwningRow.Cells[0].Value.ToString();

            // The dialog removes the key from the files itself; this form only reloads when it
            // returns OK.
            FormDeleteRowXML r = new FormDeleteRowXML(key);
            r.ShowDialog();



            if (r.DialogResult == DialogResult.OK)
            {
                this.RiempiTraduction(this.reference_dictionary, this.reference_language);
                this.RiempiTraduction(this.selected_dictionary, this.selected_language);

                PopulateTableGeneral(this.reference_dictionary, this.selected_dictionary);
                RefreshGraph();
            }


        }

        /// <summary>
        /// Rereads both files, so changes made to them outside the grid show up, and returns to the
        /// general view.
        /// </summary>
        private void btn_RefreshTable_Click(object sender, EventArgs e)
        {
            this.RiempiTraduction(this.reference_dictionary, this.reference_language);
            this.RiempiTraduction(this.selected_dictionary, this.selected_language);

            PopulateTableGeneral(this.reference_dictionary, this.selected_dictionary);
            RefreshGraph();

        }
    }
}
