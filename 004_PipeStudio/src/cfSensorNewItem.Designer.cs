using System.ComponentModel;
using System.Windows.Forms;

namespace PipeStudio {
    partial class cfSensorNewItem{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Panel pnlMain;
        private Button btnAddNew;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.btnAddNew = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnAddNew);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(476, 98);
            this.pnlMain.TabIndex = 0;
            // 
            // btnAddNew
            // 
            this.btnAddNew.BackgroundImage = global::PipeStudio.Properties.Resources.sensor_add_new;
            this.btnAddNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddNew.FlatAppearance.BorderSize = 0;
            this.btnAddNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddNew.Location = new System.Drawing.Point(0, 0);
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.Size = new System.Drawing.Size(476, 98);
            this.btnAddNew.TabIndex = 0;
            this.btnAddNew.UseVisualStyleBackColor = true;
            this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
            this.btnAddNew.MouseLeave += new System.EventHandler(this.new_MouseLeave);
            this.btnAddNew.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnAddNew_MouseMove);
            // 
            // cfSensorNewItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Name = "ucSensorItemListNew";
            this.Size = new System.Drawing.Size(476, 98);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
