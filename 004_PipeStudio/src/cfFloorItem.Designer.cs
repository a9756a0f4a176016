using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio {
    partial class cfFloorItem {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
    private System.Windows.Forms.Panel pnlMain;
    private System.Windows.Forms.TextBox txtLabel;
    private System.Windows.Forms.Button btnRemoveFloor;
    private System.Windows.Forms.Button btnMoveDown;
    private System.Windows.Forms.Button btnMoveUp;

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
            pnlMain = new Panel();
            btnMoveDown = new Button();
            btnMoveUp = new Button();
            btnRemoveFloor = new Button();
            txtLabel = new TextBox();
            pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            pnlMain.BackColor = Color.WhiteSmoke;
            pnlMain.BackgroundImage = Properties.Resources.gnd;
            pnlMain.BackgroundImageLayout = ImageLayout.Zoom;
            pnlMain.Controls.Add(btnMoveDown);
            pnlMain.Controls.Add(btnMoveUp);
            pnlMain.Controls.Add(btnRemoveFloor);
            pnlMain.Controls.Add(txtLabel);
            pnlMain.Cursor = Cursors.Hand;
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.ForeColor = Color.Black;
            pnlMain.Location = new System.Drawing.Point(0, 0);
            pnlMain.Margin = new Padding(0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new System.Drawing.Size(255, 75);
            pnlMain.TabIndex = 4;
            pnlMain.Click += switchToFloor_Click;
            // 
            // btnMoveDown
            // 
            btnMoveDown.BackColor = Color.Transparent;
            btnMoveDown.BackgroundImage = Properties.Resources.button_move_down;
            btnMoveDown.BackgroundImageLayout = ImageLayout.Stretch;
            btnMoveDown.FlatAppearance.BorderSize = 0;
            btnMoveDown.FlatStyle = FlatStyle.Flat;
            btnMoveDown.ForeColor = Color.DimGray;
            btnMoveDown.Location = new System.Drawing.Point(-2, 42);
            btnMoveDown.Name = "btnMoveDown";
            btnMoveDown.Size = new System.Drawing.Size(25, 25);
            btnMoveDown.TabIndex = 181;
            btnMoveDown.Tag = "DOWN";
            btnMoveDown.UseVisualStyleBackColor = false;
            btnMoveDown.Click += btnMove_Click;
            // 
            // btnMoveUp
            // 
            btnMoveUp.BackColor = Color.Transparent;
            btnMoveUp.BackgroundImage = Properties.Resources.button_move_up;
            btnMoveUp.BackgroundImageLayout = ImageLayout.Stretch;
            btnMoveUp.FlatAppearance.BorderSize = 0;
            btnMoveUp.FlatStyle = FlatStyle.Flat;
            btnMoveUp.ForeColor = Color.DimGray;
            btnMoveUp.Location = new System.Drawing.Point(-2, 8);
            btnMoveUp.Name = "btnMoveUp";
            btnMoveUp.Size = new System.Drawing.Size(25, 25);
            btnMoveUp.TabIndex = 180;
            btnMoveUp.Tag = "UP";
            btnMoveUp.UseVisualStyleBackColor = false;
            btnMoveUp.Click += btnMove_Click;
            // 
            // btnRemoveFloor
            // 
            btnRemoveFloor.BackColor = Color.Crimson;
            btnRemoveFloor.BackgroundImage = Properties.Resources.button_clear;
            btnRemoveFloor.BackgroundImageLayout = ImageLayout.Stretch;
            btnRemoveFloor.FlatAppearance.BorderSize = 0;
            btnRemoveFloor.FlatStyle = FlatStyle.Flat;
            btnRemoveFloor.ForeColor = Color.DimGray;
            btnRemoveFloor.Location = new System.Drawing.Point(221, 25);
            btnRemoveFloor.Name = "btnRemoveFloor";
            btnRemoveFloor.Size = new System.Drawing.Size(25, 25);
            btnRemoveFloor.TabIndex = 179;
            btnRemoveFloor.Tag = "0";
            btnRemoveFloor.UseVisualStyleBackColor = false;
            btnRemoveFloor.Click += btnRemoveFloorClick;
            // 
            // txtLabel
            // 
            txtLabel.BackColor = Color.White;
            txtLabel.BorderStyle = BorderStyle.FixedSingle;
            txtLabel.Font = new System.Drawing.Font("Arial", 14F);
            txtLabel.ForeColor = Color.DimGray;
            txtLabel.Location = new System.Drawing.Point(39, 23);
            txtLabel.MaxLength = 19;
            txtLabel.Name = "txtLabel";
            txtLabel.Size = new System.Drawing.Size(209, 29);
            txtLabel.TabIndex = 9;
            txtLabel.Text = "_PrimoPiano";
            txtLabel.TextAlign = HorizontalAlignment.Center;
            txtLabel.TextChanged += txtLabel_TextChanged;
            // 
            // cfFloorItem
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlMain);
            Name = "cfFloorItem";
            Size = new System.Drawing.Size(255, 75);
            pnlMain.ResumeLayout(false);
            pnlMain.PerformLayout();
            ResumeLayout(false);

        }

        #endregion
    }
}
