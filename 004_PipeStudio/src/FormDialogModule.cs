/*
 * Collects every tree from each non-null floor of the global solution into a list and fills two
 * combo boxes in the same order. On OK it appends a new accessory to the selected tree in place.
 * Combo indices double as indices into PipeStatic.AccessoryList and the private trees list, so
 * each combo and its source must be filled in lockstep.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Adds an accessory to a tree: one of PipeStatic.AccessoryList, a quantity and the tree
    /// (listed as on the billing page, "floor label TREE #n"). OK appends a T_Accessory to the
    /// tree's accessoryList and closes with Yes; the billing page then rebuilds its list.
    /// </summary>
    public class FormDialogModule : Form
    {
        private readonly RAM_Globale _RAM_GLOBALE = RAM_Globale.Instance;
        /// <summary>
        /// Parallel to the items of cmbTree: item i of the combo is trees[i].
        /// </summary>
        private readonly List<T_PipeTree> trees = new List<T_PipeTree>();

        private Panel LoginPanel;
        private Label lblTitle;
        private ComboBox cmbAccessory;
        private NumericUpDown nudQuantity;
        private ComboBox cmbTree;
        private Button btnOk;
        private Button btnCancel;

        public FormDialogModule()
        {
            InitializeComponent();

            foreach (PipeEnum.NodeType type in PipeStatic.AccessoryList)
            {
                cmbAccessory.Items.Add(PipeFunction.GET_String(PipeStatic.DicSt_Prodotti[type]));
            }
            cmbAccessory.SelectedIndex = 0;

            for (int i = 0; i < PipeStatic.MAX_NUM_FLOOR; i++)
            {
                R_Floor floor = _RAM_GLOBALE.Solution.Design.r_Floor[i];
                if (floor == null) continue;
                for (int t = 0; t < floor.r_Tree.Count; t++)
                {
                    trees.Add(floor.r_Tree[t]);
                    // t restarts at 0 on each floor, so trees are numbered per floor; a floor with
                    // two trees gives "#0" and "#1".
                    cmbTree.Items.Add(floor.i_label + " TREE #" + t);
                }
            }
            if (trees.Count > 0)
                cmbTree.SelectedIndex = 0;
            // With no trees, OK stays disabled, so btnOk_Click never indexes trees with -1.
            btnOk.Enabled = trees.Count > 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Quantity runs from 1 to 9999 with no decimals, so the int cast loses nothing.
            trees[cmbTree.SelectedIndex].accessoryList.Add(new T_Accessory(PipeStatic.AccessoryList[cmbAccessory.SelectedIndex], (int)nudQuantity.Value));
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.LoginPanel = new Panel();
            this.lblTitle = new Label();
            this.cmbAccessory = new ComboBox();
            this.nudQuantity = new NumericUpDown();
            this.cmbTree = new ComboBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.LoginPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            this.LoginPanel.BackColor = Color.White;
            this.LoginPanel.BorderStyle = BorderStyle.FixedSingle;
            this.LoginPanel.Controls.Add(this.lblTitle);
            this.LoginPanel.Controls.Add(this.cmbAccessory);
            this.LoginPanel.Controls.Add(this.nudQuantity);
            this.LoginPanel.Controls.Add(this.cmbTree);
            this.LoginPanel.Controls.Add(this.btnOk);
            this.LoginPanel.Controls.Add(this.btnCancel);
            this.LoginPanel.Location = new Point(7, 10);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new Size(338, 200);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("Arial", 11F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.DimGray;
            this.lblTitle.Location = new Point(10, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(316, 26);
            this.lblTitle.Text = PipeFunction.GET_String("_Add accessory");
            // 
            // cmbAccessory
            // 
            this.cmbAccessory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAccessory.Font = new Font("Arial", 10F);
            this.cmbAccessory.Location = new Point(20, 42);
            this.cmbAccessory.Name = "cmbAccessory";
            this.cmbAccessory.Size = new Size(210, 24);
            // 
            // nudQuantity
            // 
            this.nudQuantity.Font = new Font("Arial", 10F);
            this.nudQuantity.Location = new Point(240, 42);
            this.nudQuantity.Maximum = 9999;
            this.nudQuantity.Minimum = 1;
            this.nudQuantity.Name = "nudQuantity";
            this.nudQuantity.Size = new Size(76, 23);
            // 
            // cmbTree
            // 
            this.cmbTree.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTree.Font = new Font("Arial", 10F);
            this.cmbTree.Location = new Point(20, 86);
            this.cmbTree.Name = "cmbTree";
            this.cmbTree.Size = new Size(296, 24);
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.Crimson;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(45, 150);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(112, 32);
            this.btnOk.Text = PipeFunction.GET_String("_Ok");
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.DimGray;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(180, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(112, 32);
            this.btnCancel.Text = PipeFunction.GET_String("_Cancel");
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // FormDialogModule
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(353, 220);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormDialogModule";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormDialogModule";
            this.LoginPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
