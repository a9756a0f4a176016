using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Solution list: new, save, save as new and open (the action given by FormDialogSolution).
    /// The list and its commands are still to be written by the solutions issue; until then the
    /// dialog opens empty and changes nothing.
    /// </summary>
    public class FormSolution : Form
    {
        private readonly string action;

        public FormSolution(string action)
        {
            this.action = action;
            this.Text = "FormSolution";
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
