namespace PipeStudio
{
    /// <summary>
    /// Picks the solution command: "_new", "_savenew", "_save" or "_open" (action).
    /// </summary>
    public class FormDialogSolution : FormDialogFile
    {
        public FormDialogSolution() : base("_Solution", "_new", "_savenew", "_save", "_open")
        {
        }
    }
}
