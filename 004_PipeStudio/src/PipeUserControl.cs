/*
 * Concrete BasePipeUserControl whose FormToStruct and StructToForm both throw
 * InvalidOperationException, so a subclass must override them before either is called; Dispose
 * releases the components container when one was created.
 */
using System;
using System.Windows.Forms;

namespace PipeStudio
{
    public class PipeUserControl : BasePipeUserControl
    {
        public override void FormToStruct()
        {
            throw new InvalidOperationException("This method must be overriden.");
        }

        public override void StructToForm()
        {
            throw new InvalidOperationException("This method must be overriden.");
        }

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
