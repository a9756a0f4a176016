using System.ComponentModel;
using System.Windows.Forms;

namespace PipeStudio {
    partial class cfSensorItem{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Panel pnlMain;
        private Button btnEditSensor;
        private Button btnRemoveSensor;
        private TextBox txtLabel;
        public Button btnOpenDesigner;
        private Panel panel2;
        private Panel panel1;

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
            this.btnOpenDesigner = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnEditSensor = new System.Windows.Forms.Button();
            this.btnRemoveSensor = new System.Windows.Forms.Button();
            this.txtLabel = new System.Windows.Forms.TextBox();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.Controls.Add(this.btnOpenDesigner);
            this.pnlMain.Controls.Add(this.panel2);
            this.pnlMain.Controls.Add(this.panel1);
            this.pnlMain.Controls.Add(this.btnEditSensor);
            this.pnlMain.Controls.Add(this.btnRemoveSensor);
            this.pnlMain.Controls.Add(this.txtLabel);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.ForeColor = System.Drawing.Color.Black;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(476, 98);
            this.pnlMain.TabIndex = 3;
            // 
            // btnOpenDesigner
            // 
            this.btnOpenDesigner.BackColor = System.Drawing.Color.Crimson;
            this.btnOpenDesigner.BackgroundImage = global::PipeStudio.Properties.Resources.button_designer;
            this.btnOpenDesigner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOpenDesigner.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpenDesigner.FlatAppearance.BorderSize = 0;
            this.btnOpenDesigner.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenDesigner.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenDesigner.ForeColor = System.Drawing.Color.White;
            this.btnOpenDesigner.ImageIndex = 4;
            this.btnOpenDesigner.Location = new System.Drawing.Point(383, 64);
            this.btnOpenDesigner.Name = "btnOpenDesigner";
            this.btnOpenDesigner.Size = new System.Drawing.Size(25, 25);
            this.btnOpenDesigner.TabIndex = 184;
            this.btnOpenDesigner.Tag = "0";
            this.btnOpenDesigner.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnOpenDesigner.UseVisualStyleBackColor = false;
            this.btnOpenDesigner.Click += new System.EventHandler(this.btnOpenDesigner_Click);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::PipeStudio.Properties.Resources.LogoFA100;
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel2.Location = new System.Drawing.Point(132, 7);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(330, 49);
            this.panel2.TabIndex = 183;
            this.panel2.Tag = "0";
            this.panel2.Click += new System.EventHandler(this.btnEditSensor_Click);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::PipeStudio.Properties.Resources.sensor_FA100;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel1.Location = new System.Drawing.Point(3, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(126, 84);
            this.panel1.TabIndex = 182;
            this.panel1.Tag = "0";
            this.panel1.Click += new System.EventHandler(this.btnEditSensor_Click);
            // 
            // btnEditSensor
            // 
            this.btnEditSensor.BackColor = System.Drawing.Color.Crimson;
            this.btnEditSensor.BackgroundImage = global::PipeStudio.Properties.Resources.button_set;
            this.btnEditSensor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEditSensor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnEditSensor.FlatAppearance.BorderSize = 0;
            this.btnEditSensor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEditSensor.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditSensor.ForeColor = System.Drawing.Color.White;
            this.btnEditSensor.ImageIndex = 4;
            this.btnEditSensor.Location = new System.Drawing.Point(409, 64);
            this.btnEditSensor.Name = "btnEditSensor";
            this.btnEditSensor.Size = new System.Drawing.Size(25, 25);
            this.btnEditSensor.TabIndex = 181;
            this.btnEditSensor.Tag = "0";
            this.btnEditSensor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnEditSensor.UseVisualStyleBackColor = false;
            this.btnEditSensor.Click += new System.EventHandler(this.btnEditSensor_Click);
            // 
            // btnRemoveSensor
            // 
            this.btnRemoveSensor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnRemoveSensor.BackColor = System.Drawing.Color.Crimson;
            this.btnRemoveSensor.BackgroundImage = global::PipeStudio.Properties.Resources.button_clear;
            this.btnRemoveSensor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRemoveSensor.FlatAppearance.BorderSize = 0;
            this.btnRemoveSensor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveSensor.ForeColor = System.Drawing.Color.DimGray;
            this.btnRemoveSensor.Location = new System.Drawing.Point(435, 64);
            this.btnRemoveSensor.Name = "btnRemoveSensor";
            this.btnRemoveSensor.Size = new System.Drawing.Size(25, 25);
            this.btnRemoveSensor.TabIndex = 179;
            this.btnRemoveSensor.Tag = "0";
            this.btnRemoveSensor.UseVisualStyleBackColor = false;
            this.btnRemoveSensor.Click += new System.EventHandler(this.btnRemoveSensor_Click);
            // 
            // txtLabel
            // 
            this.txtLabel.BackColor = System.Drawing.Color.White;
            this.txtLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLabel.Font = new System.Drawing.Font("Arial", 14F);
            this.txtLabel.ForeColor = System.Drawing.Color.DimGray;
            this.txtLabel.Location = new System.Drawing.Point(132, 62);
            this.txtLabel.MaxLength = 19;
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new System.Drawing.Size(330, 29);
            this.txtLabel.TabIndex = 9;
            this.txtLabel.Text = "_Sensore 1";
            this.txtLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtLabel.TextChanged += new System.EventHandler(this.txtLabel_TextChanged);
            // 
            // cfSensorItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Name = "cfSensorItem";
            this.Size = new System.Drawing.Size(476, 98);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
