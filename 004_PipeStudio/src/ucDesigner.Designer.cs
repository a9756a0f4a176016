namespace PipeStudio
{
    partial class ucDesigner
    {
        /// <summary>
        /// The designer page's layout (model1, the side panels, the context menus and their
        /// events, all declared in ucDesigner.cs) is written by the designer issue; until then the
        /// controls are not created.
        /// </summary>
        private void InitializeComponent()
        {
        }
    }
}
