using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Picks solutions to import ("ImportOne", "ImportDB": one folder per solution) or to export
    /// ("ExportDB"). The selection and its import/export are still to be written by the solutions
    /// issue; until then the dialog opens empty and changes nothing.
    /// </summary>
    public class FormSelectSolutions : Form
    {
        private readonly string mode;
        private readonly string[] folders;

        public FormSelectSolutions(string mode, string[] folders)
        {
            this.mode = mode;
            this.folders = folders;
            this.Text = "FormSelectSolutions";
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
