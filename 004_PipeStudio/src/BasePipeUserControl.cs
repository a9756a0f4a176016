/*
 * Abstract WinForms user control base for pipe editor panels: it carries a TYPE tag and makes
 * every subclass implement FormToStruct and StructToForm.
 */
using System;
using System.Windows.Forms;

namespace PipeStudio
{
    public abstract class BasePipeUserControl : System.Windows.Forms.UserControl
    {
        public PipeEnum.UserControl TYPE;

        protected BasePipeUserControl()
        {
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // BasePipeUserControl
            //
            this.Name = "BasePipeUserControl";
            this.Size = new System.Drawing.Size(189, 183);
            this.Load += new System.EventHandler(this.BasePipeUserControl_Load);
            this.ResumeLayout(false);

        }

        private void BasePipeUserControl_Load(object sender, EventArgs e)
        {

        }

        public abstract void FormToStruct();
        public abstract void StructToForm();
    }
}
