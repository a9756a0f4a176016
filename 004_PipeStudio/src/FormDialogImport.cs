/*
 * Shows four choices (import, export, import DB, export DB) and reports which one was picked. Each
 * choice button's Tag ("1" to "4") selects an entry of returns_value, which is stored in action
 * before the form closes with OK. The close button closes with Cancel and leaves action unchanged.
 * Callers should read action only after the dialog returns OK.
 */
using PipeStudio.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PipeStudio
{
    public partial class FormDialogImport : Form
    {
        public string action;
        public string[] returns_value = new string[4];

        public FormDialogImport()
        {
            InitializeComponent();
            impostaRitorno();
        }

        /// <summary>
        /// Order matters: index n-1 answers the button tagged "n".
        /// </summary>
        private void impostaRitorno()
        {
            returns_value[0] = "_import";
            returns_value[1] = "_export";
            returns_value[2] = "_importDB";
            returns_value[3] = "_exportDB";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Example: btnExportDB has Tag "4", so action becomes "_exportDB". Any unlisted tag
            // cancels instead.
            switch (((Button)sender).Tag.ToString())
            {
                case "1":
                    action = returns_value[0];
                    break;
                case "2":
                    action = returns_value[1];
                    break;
                case "3":
                    action = returns_value[2];
                    break;
                case "4":
                    action = returns_value[3];
                    break;
                default:
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnClose_Click_1(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FormDialogImport_Load(object sender, EventArgs e)
        {
            // Every label and the title sit inside LoginPanel, so all of them receive translated
            // text.
            PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(this.LoginPanel), RAM_Globale.Instance.Dictionary);
        }
    }
}
