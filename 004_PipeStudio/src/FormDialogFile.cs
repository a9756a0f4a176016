/*
 * Builds a borderless dialog with one button per action string, sizes the panel to their count,
 * and returns the untranslated key of the chosen action through the public action field.
 * Subclasses use the protected constructor to pass their own title and actions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Picks how the bill of materials is exported: "_PDF", "_XLS" or "_PRINT" (action). The same
    /// dialog, with its own title and actions, picks the solution command (FormDialogSolution).
    /// </summary>
    public class FormDialogFile : Form
    {
        private readonly string title;
        private readonly string[] actions;

        private Panel LoginPanel;
        private Label lblTitle;
        private Button btnClose;

        /// <summary>
        /// Set when the dialog closes with OK; null otherwise.
        /// </summary>
        public string action;

        public FormDialogFile() : this("_Export", "_PDF", "_XLS", "_PRINT")
        {
        }

        protected FormDialogFile(string title, params string[] actions)
        {
            this.title = title;
            // actions must be set before InitializeComponent, which reads its length for the panel
            // height and the button loop; for example, three actions give a 186-pixel panel.
            this.actions = actions;
            InitializeComponent();
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Tag holds the raw key, not the translated text, so callers compare action against
            // keys such as those passed to the constructor.
            action = ((Button)sender).Tag.ToString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.LoginPanel = new Panel();
            this.lblTitle = new Label();
            this.btnClose = new Button();
            this.LoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = Color.White;
            this.LoginPanel.BorderStyle = BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.lblTitle);
            this.LoginPanel.Controls.Add(this.btnClose);
            this.LoginPanel.Location = new Point(7, 10);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new Size(258, 60 + 42 * actions.Length);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("Arial", 11F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.DimGray;
            this.lblTitle.Location = new Point(10, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(200, 30);
            this.lblTitle.Text = PipeFunction.GET_String(title);
            // 
            // btnClose
            // 
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.ForeColor = Color.DimGray;
            this.btnClose.Location = new Point(228, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(26, 24);
            this.btnClose.Text = "X";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // one button per action, its Tag the action and its text the translated action key
            // 
            for (int i = 0; i < actions.Length; i++)
            {
                Button btn = new Button();
                btn.BackColor = Color.Crimson;
                btn.FlatStyle = FlatStyle.Flat;
                btn.ForeColor = Color.White;
                btn.Location = new Point(20, 46 + 42 * i);
                btn.Name = "btn" + actions[i];
                btn.Size = new Size(216, 34);
                btn.Tag = actions[i];
                btn.Text = PipeFunction.GET_String(actions[i]);
                btn.UseVisualStyleBackColor = false;
                btn.Click += new EventHandler(this.btnSelect_Click);
                this.LoginPanel.Controls.Add(btn);
            }
            // 
            // the form
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(272, this.LoginPanel.Height + 20);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = GetType().Name;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = GetType().Name;
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
