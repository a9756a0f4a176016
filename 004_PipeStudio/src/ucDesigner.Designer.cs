namespace PipeStudio
{
    partial class ucDesigner
    {
        #region Component Designer generated code

        /// <summary>
        /// The designer page: the plan view (model1) between the floor list on the left and the
        /// command, view and billing panels on the right, the input bar below it and the node menus.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.model1 = new PipeStudio.PipeModel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.billingTree = new System.Windows.Forms.TreeView();
            this.inputDim = new System.Windows.Forms.TextBox();
            this.lblUnit = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.lblHelpTXT = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.flpFloorList = new System.Windows.Forms.FlowLayoutPanel();
            this.btnRoof = new System.Windows.Forms.Button();
            this.pnlTopBar = new System.Windows.Forms.Panel();
            this.btnMenu = new System.Windows.Forms.Button();
            this.btnMenuRight = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.flpWarning = new System.Windows.Forms.FlowLayoutPanel();
            this.btnD_AddDWG = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.btnLayers = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.button12 = new System.Windows.Forms.Button();
            this.button13 = new System.Windows.Forms.Button();
            this.button14 = new System.Windows.Forms.Button();
            this.cbHole = new System.Windows.Forms.CheckBox();
            this.cbDWG = new System.Windows.Forms.CheckBox();
            this.cbGrid = new System.Windows.Forms.CheckBox();
            this.cbZone = new System.Windows.Forms.CheckBox();
            this.cbLabel = new System.Windows.Forms.CheckBox();
            this.cbIndex = new System.Windows.Forms.CheckBox();
            this.cbLen = new System.Windows.Forms.CheckBox();
            this.cbDia = new System.Windows.Forms.CheckBox();
            this.cbLayout = new System.Windows.Forms.CheckBox();
            this.cb3D = new System.Windows.Forms.CheckBox();
            this.cbElbow = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.tbFontSize = new MetroFramework.Controls.MetroTrackBar();
            this.layersListView = new devDept.CustomControls.LayerListView();
            this.imageZone = new System.Windows.Forms.ImageList(this.components);
            this.cbmSensor = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolButtonMenuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.spostaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copiaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exchangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.infoToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mostraSoloToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolButtonMenuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbPipe = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aggiungiTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddHoles = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCoverArea = new System.Windows.Forms.ToolStripMenuItem();
            this.copyBranchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.hideOtherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAllToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbElbow = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbHole = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiHoles = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTest = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMoveHole = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbFit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiMove = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMakeElbow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbFilter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cartridgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCoverAreaHoles = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCoverAreaCapillaries = new System.Windows.Forms.ToolStripMenuItem();
            this.umToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.umToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.umToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mmToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mmToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mmToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.mmToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.mmToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.mmToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.mmToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.cbmSensor.SuspendLayout();
            this.cmbPipe.SuspendLayout();
            this.cmbElbow.SuspendLayout();
            this.cmbHole.SuspendLayout();
            this.cmbFit.SuspendLayout();
            this.cmbFilter.SuspendLayout();
            this.cmbEmpty.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.model1);
            this.pnlMain.Controls.Add(this.pnlTopBar);
            this.pnlMain.Controls.Add(this.pnlBottom);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Name = "pnlMain";
            // 
            // model1
            // 
            this.model1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.model1.Name = "model1";
            this.model1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.model1_KeyDown);
            this.model1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numInput_KeyPress);
            // 
            // pnlTopBar
            // 
            this.pnlTopBar.Controls.Add(this.btnMenu);
            this.pnlTopBar.Controls.Add(this.btnMenuRight);
            this.pnlTopBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopBar.Name = "pnlTopBar";
            this.pnlTopBar.Size = new System.Drawing.Size(600, 32);
            // 
            // btnMenu
            // 
            this.btnMenu.BackgroundImage = Properties.Resources.button_menu_R;
            this.btnMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Size = new System.Drawing.Size(32, 32);
            this.btnMenu.Text = "≡";
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // btnMenuRight
            // 
            this.btnMenuRight.BackgroundImage = Properties.Resources.button_menu_R;
            this.btnMenuRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnMenuRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnMenuRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMenuRight.Name = "btnMenuRight";
            this.btnMenuRight.Size = new System.Drawing.Size(32, 32);
            this.btnMenuRight.Text = "≡";
            this.btnMenuRight.Click += new System.EventHandler(this.btnMenuRight_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.lblHelpTXT);
            this.pnlBottom.Controls.Add(this.inputDim);
            this.pnlBottom.Controls.Add(this.lblUnit);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(600, 30);
            // 
            // lblHelpTXT
            // 
            this.lblHelpTXT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHelpTXT.Name = "lblHelpTXT";
            this.lblHelpTXT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // inputDim
            // 
            this.inputDim.Dock = System.Windows.Forms.DockStyle.Right;
            this.inputDim.Name = "inputDim";
            this.inputDim.ReadOnly = true;
            this.inputDim.Size = new System.Drawing.Size(100, 26);
            this.inputDim.Text = "0";
            this.inputDim.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.inputDim.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numInput_KeyPress);
            this.inputDim.TextChanged += new System.EventHandler(this.inputDim_TextChanged);
            // 
            // lblUnit
            // 
            this.lblUnit.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(40, 30);
            this.lblUnit.Text = "cm";
            this.lblUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pnlLeft.Controls.Add(this.flpFloorList);
            this.pnlLeft.Controls.Add(this.btnRoof);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(310, 600);
            // 
            // flpFloorList
            // 
            this.flpFloorList.AutoScroll = true;
            this.flpFloorList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpFloorList.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpFloorList.Name = "flpFloorList";
            this.flpFloorList.WrapContents = false;
            // 
            // btnRoof
            // 
            this.btnRoof.BackgroundImage = Properties.Resources.designer_roof;
            this.btnRoof.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnRoof.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRoof.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRoof.Name = "btnRoof";
            this.btnRoof.Size = new System.Drawing.Size(310, 40);
            this.btnRoof.Text = "+";
            this.btnRoof.Click += new System.EventHandler(this.btnRoof_Click);
            this.btnRoof.MouseLeave += new System.EventHandler(this.btnRoof_MouseLeave);
            this.btnRoof.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRoof_MouseMove);
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.panel3);
            this.pnlRight.Controls.Add(this.btnD_AddDWG);
            this.pnlRight.Controls.Add(this.button1);
            this.pnlRight.Controls.Add(this.btnLayers);
            this.pnlRight.Controls.Add(this.button2);
            this.pnlRight.Controls.Add(this.btnExport);
            this.pnlRight.Controls.Add(this.panel4);
            this.pnlRight.Controls.Add(this.button3);
            this.pnlRight.Controls.Add(this.button4);
            this.pnlRight.Controls.Add(this.button5);
            this.pnlRight.Controls.Add(this.button6);
            this.pnlRight.Controls.Add(this.button7);
            this.pnlRight.Controls.Add(this.button8);
            this.pnlRight.Controls.Add(this.button9);
            this.pnlRight.Controls.Add(this.button10);
            this.pnlRight.Controls.Add(this.panel1);
            this.pnlRight.Controls.Add(this.button11);
            this.pnlRight.Controls.Add(this.button12);
            this.pnlRight.Controls.Add(this.button13);
            this.pnlRight.Controls.Add(this.button14);
            this.pnlRight.Controls.Add(this.panel5);
            this.pnlRight.Controls.Add(this.panel2);
            this.pnlRight.Controls.Add(this.label3);
            this.pnlRight.Controls.Add(this.tbFontSize);
            this.pnlRight.Controls.Add(this.panel6);
            this.pnlRight.Controls.Add(this.flpWarning);
            this.pnlRight.Controls.Add(this.billingTree);
            this.pnlRight.Controls.Add(this.layersListView);
            this.pnlRight.AutoScroll = true;
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(270, 600);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.DimGray;
            this.panel3.Controls.Add(this.label1);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(248, 24);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Name = "label1";
            this.label1.Text = "_Floor plan";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnD_AddDWG
            // 
            this.btnD_AddDWG.Location = new System.Drawing.Point(8, 28);
            this.btnD_AddDWG.Name = "btnD_AddDWG";
            this.btnD_AddDWG.Size = new System.Drawing.Size(112, 28);
            this.btnD_AddDWG.Tag = "_IMPORT";
            this.btnD_AddDWG.Text = "_Importa";
            this.btnD_AddDWG.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(128, 28);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(112, 28);
            this.button1.Tag = "_RMDWG";
            this.button1.Text = "_Remove plan";
            this.button1.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnLayers
            // 
            this.btnLayers.Location = new System.Drawing.Point(8, 60);
            this.btnLayers.Name = "btnLayers";
            this.btnLayers.Size = new System.Drawing.Size(112, 28);
            this.btnLayers.Tag = "_LAYERS";
            this.btnLayers.Text = "_Layers";
            this.btnLayers.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(128, 60);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(112, 28);
            this.button2.Tag = "_CALIBRATESCALE";
            this.button2.Text = "_Calibrate scale";
            this.button2.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(8, 92);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(112, 28);
            this.btnExport.Text = "_Esporta";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.DimGray;
            this.panel4.Controls.Add(this.label2);
            this.panel4.Location = new System.Drawing.Point(0, 124);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(248, 24);
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Name = "label2";
            this.label2.Text = "_DESIGNER";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(8, 152);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(112, 28);
            this.button3.Tag = "_ADDSENSOR";
            this.button3.Text = "_Sensor";
            this.button3.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(128, 152);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(112, 28);
            this.button4.Tag = "_ADDPIPE";
            this.button4.Text = "_Pipe";
            this.button4.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(8, 184);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(112, 28);
            this.button5.Tag = "_ADDT";
            this.button5.Text = "_T";
            this.button5.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(128, 184);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(112, 28);
            this.button6.Tag = "_ADDHOLE";
            this.button6.Text = "_Hole";
            this.button6.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(8, 216);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(112, 28);
            this.button7.Tag = "_ADDFLEX";
            this.button7.Text = "_Capillari";
            this.button7.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(128, 216);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(112, 28);
            this.button8.Tag = "_ADDCAP";
            this.button8.Text = "_End cap";
            this.button8.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(8, 248);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(112, 28);
            this.button9.Tag = "_ADDFILTER";
            this.button9.Text = "_FILTER";
            this.button9.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(128, 248);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(112, 28);
            this.button10.Tag = "_ADDTRAP";
            this.button10.Text = "_Condensate trap";
            this.button10.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DimGray;
            this.panel1.Controls.Add(this.label4);
            this.panel1.Location = new System.Drawing.Point(0, 280);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(248, 24);
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Name = "label4";
            this.label4.Text = "_Sketch";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(8, 308);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(112, 28);
            this.button11.Tag = "_ADDLINE";
            this.button11.Text = "_Line";
            this.button11.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(128, 308);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(112, 28);
            this.button12.Tag = "_ADDQUAD";
            this.button12.Text = "_Rectangle";
            this.button12.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(8, 340);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(112, 28);
            this.button13.Tag = "_ADDCIRCLE";
            this.button13.Text = "_Circle";
            this.button13.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point(128, 340);
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size(112, 28);
            this.button14.Tag = "_ERASE";
            this.button14.Text = "_Erase";
            this.button14.Click += new System.EventHandler(this.btnComand_Click);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.DimGray;
            this.panel5.Controls.Add(this.label7);
            this.panel5.Location = new System.Drawing.Point(0, 372);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(248, 24);
            // 
            // label7
            // 
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Name = "label7";
            this.label7.Text = "_View";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbHole);
            this.panel2.Controls.Add(this.cbDWG);
            this.panel2.Controls.Add(this.cbGrid);
            this.panel2.Controls.Add(this.cbZone);
            this.panel2.Controls.Add(this.cbLabel);
            this.panel2.Controls.Add(this.cbIndex);
            this.panel2.Controls.Add(this.cbLen);
            this.panel2.Controls.Add(this.cbDia);
            this.panel2.Controls.Add(this.cbLayout);
            this.panel2.Controls.Add(this.cb3D);
            this.panel2.Controls.Add(this.cbElbow);
            this.panel2.Controls.Add(this.checkBox1);
            this.panel2.Location = new System.Drawing.Point(0, 400);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(248, 148);
            // 
            // cbHole
            // 
            this.cbHole.Location = new System.Drawing.Point(8, 2);
            this.cbHole.Name = "cbHole";
            this.cbHole.Size = new System.Drawing.Size(116, 22);
            this.cbHole.Tag = "_HOLE";
            this.cbHole.Text = "_HOLE";
            this.cbHole.CheckedChanged += new System.EventHandler(this.checkHide_CheckedChanged);
            // 
            // cbDWG
            // 
            this.cbDWG.Location = new System.Drawing.Point(128, 2);
            this.cbDWG.Name = "cbDWG";
            this.cbDWG.Size = new System.Drawing.Size(116, 22);
            this.cbDWG.Tag = "_DWG";
            this.cbDWG.Text = "_Plan";
            this.cbDWG.CheckedChanged += new System.EventHandler(this.checkHide_CheckedChanged);
            // 
            // cbGrid
            // 
            this.cbGrid.Location = new System.Drawing.Point(8, 26);
            this.cbGrid.Name = "cbGrid";
            this.cbGrid.Size = new System.Drawing.Size(116, 22);
            this.cbGrid.Tag = "_GRID";
            this.cbGrid.Text = "_Grid";
            this.cbGrid.CheckedChanged += new System.EventHandler(this.checkHide_CheckedChanged);
            // 
            // cbZone
            // 
            this.cbZone.Location = new System.Drawing.Point(128, 26);
            this.cbZone.Name = "cbZone";
            this.cbZone.Size = new System.Drawing.Size(116, 22);
            this.cbZone.Tag = "_ZONE";
            this.cbZone.Text = "_Diametro Zona";
            this.cbZone.CheckedChanged += new System.EventHandler(this.checkHide_CheckedChanged);
            // 
            // cbLabel
            // 
            this.cbLabel.Location = new System.Drawing.Point(8, 50);
            this.cbLabel.Name = "cbLabel";
            this.cbLabel.Size = new System.Drawing.Size(116, 22);
            this.cbLabel.Tag = "_LABEL";
            this.cbLabel.Text = "_LABEL";
            this.cbLabel.CheckedChanged += new System.EventHandler(this.checkHide_CheckedChanged);
            // 
            // cbIndex
            // 
            this.cbIndex.Location = new System.Drawing.Point(128, 50);
            this.cbIndex.Name = "cbIndex";
            this.cbIndex.Size = new System.Drawing.Size(116, 22);
            this.cbIndex.Tag = "_INDEX";
            this.cbIndex.Text = "_Index";
            this.cbIndex.CheckedChanged += new System.EventHandler(this.checkHide_CheckedChanged);
            // 
            // cbLen
            // 
            this.cbLen.Location = new System.Drawing.Point(8, 74);
            this.cbLen.Name = "cbLen";
            this.cbLen.Size = new System.Drawing.Size(116, 22);
            this.cbLen.Tag = "_LEN";
            this.cbLen.Text = "_Lunghezza";
            this.cbLen.CheckedChanged += new System.EventHandler(this.checkHide_CheckedChanged);
            // 
            // cbDia
            // 
            this.cbDia.Location = new System.Drawing.Point(128, 74);
            this.cbDia.Name = "cbDia";
            this.cbDia.Size = new System.Drawing.Size(116, 22);
            this.cbDia.Tag = "_WDIA";
            this.cbDia.Text = "_DiametroTubo";
            this.cbDia.CheckedChanged += new System.EventHandler(this.checkHide_CheckedChanged);
            // 
            // cbLayout
            // 
            this.cbLayout.Location = new System.Drawing.Point(8, 98);
            this.cbLayout.Name = "cbLayout";
            this.cbLayout.Size = new System.Drawing.Size(116, 22);
            this.cbLayout.Tag = "_LAY";
            this.cbLayout.Text = "_Layout";
            this.cbLayout.CheckedChanged += new System.EventHandler(this.checkHide_CheckedChanged);
            // 
            // cb3D
            // 
            this.cb3D.Location = new System.Drawing.Point(128, 98);
            this.cb3D.Name = "cb3D";
            this.cb3D.Size = new System.Drawing.Size(116, 22);
            this.cb3D.Tag = "_3D";
            this.cb3D.Text = "_Orthographic";
            this.cb3D.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // cbElbow
            // 
            this.cbElbow.Location = new System.Drawing.Point(8, 122);
            this.cbElbow.Name = "cbElbow";
            this.cbElbow.Size = new System.Drawing.Size(116, 22);
            this.cbElbow.Tag = "_ELBOW";
            this.cbElbow.Text = "_Elbows";
            this.cbElbow.CheckedChanged += new System.EventHandler(this.cbElbow_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(128, 122);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(116, 22);
            this.checkBox1.Tag = "_FREE";
            this.checkBox1.Text = "_Straight pipes";
            this.checkBox1.Checked = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkHide_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 548);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(232, 18);
            this.label3.Text = "_Font size";
            // 
            // tbFontSize
            // 
            this.tbFontSize.Location = new System.Drawing.Point(8, 568);
            this.tbFontSize.Maximum = 30;
            this.tbFontSize.Minimum = 5;
            this.tbFontSize.Name = "tbFontSize";
            this.tbFontSize.Size = new System.Drawing.Size(232, 30);
            this.tbFontSize.Value = 10;
            this.tbFontSize.Scroll += new System.EventHandler(this.tbFontSize_Scroll);
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.DimGray;
            this.panel6.Controls.Add(this.label5);
            this.panel6.Location = new System.Drawing.Point(0, 602);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(248, 24);
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Name = "label5";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flpWarning
            // 
            this.flpWarning.AutoScroll = true;
            this.flpWarning.Location = new System.Drawing.Point(0, 630);
            this.flpWarning.Name = "flpWarning";
            this.flpWarning.Size = new System.Drawing.Size(248, 96);
            // 
            // billingTree
            // 
            this.billingTree.Location = new System.Drawing.Point(0, 730);
            this.billingTree.Name = "billingTree";
            this.billingTree.Size = new System.Drawing.Size(248, 200);
            // 
            // layersListView
            // 
            this.layersListView.Location = new System.Drawing.Point(0, 930);
            this.layersListView.Name = "layersListView";
            this.layersListView.Size = new System.Drawing.Size(248, 120);
            this.layersListView.Visible = false;
            // 
            // imageZone
            // 
            this.imageZone.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageZone.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // cbmSensor
            // 
            this.cbmSensor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolButtonMenuSettings,
            this.spostaToolStripMenuItem,
            this.copiaToolStripMenuItem,
            this.exchangeToolStripMenuItem,
            this.toolStripMenuItem16,
            this.tsmiOrder,
            this.infoToolStripMenuItem2,
            this.mostraSoloToolStripMenuItem,
            this.viewAllToolStripMenuItem,
            this.toolButtonMenuDelete});
            this.cbmSensor.Name = "cbmSensor";
            this.cbmSensor.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmbNode_ItemClicked);
            // 
            // toolButtonMenuSettings
            // 
            this.toolButtonMenuSettings.Name = "toolButtonMenuSettings";
            this.toolButtonMenuSettings.Text = "_Link sensor";
            // 
            // spostaToolStripMenuItem
            // 
            this.spostaToolStripMenuItem.Name = "spostaToolStripMenuItem";
            this.spostaToolStripMenuItem.Tag = "_MOVE";
            this.spostaToolStripMenuItem.Text = "_Move";
            // 
            // copiaToolStripMenuItem
            // 
            this.copiaToolStripMenuItem.Name = "copiaToolStripMenuItem";
            this.copiaToolStripMenuItem.Tag = "_COPY";
            this.copiaToolStripMenuItem.Text = "_Copy";
            // 
            // exchangeToolStripMenuItem
            // 
            this.exchangeToolStripMenuItem.Name = "exchangeToolStripMenuItem";
            this.exchangeToolStripMenuItem.Tag = "_CHANGE";
            this.exchangeToolStripMenuItem.Text = "_Swap detectors";
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Text = "_Rotate";
            this.toolStripMenuItem16.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem17,
            this.toolStripMenuItem18,
            this.toolStripMenuItem19,
            this.toolStripMenuItem20});
            // 
            // tsmiOrder
            // 
            this.tsmiOrder.Name = "tsmiOrder";
            this.tsmiOrder.Tag = "_ORDER";
            this.tsmiOrder.Text = "_Order";
            // 
            // infoToolStripMenuItem2
            // 
            this.infoToolStripMenuItem2.Name = "infoToolStripMenuItem2";
            this.infoToolStripMenuItem2.Tag = "_INFO";
            this.infoToolStripMenuItem2.Text = "_Info";
            // 
            // mostraSoloToolStripMenuItem
            // 
            this.mostraSoloToolStripMenuItem.Name = "mostraSoloToolStripMenuItem";
            this.mostraSoloToolStripMenuItem.Tag = "_HIDEOTH";
            this.mostraSoloToolStripMenuItem.Text = "_Show only this";
            // 
            // viewAllToolStripMenuItem
            // 
            this.viewAllToolStripMenuItem.Name = "viewAllToolStripMenuItem";
            this.viewAllToolStripMenuItem.Tag = "_VIEW";
            this.viewAllToolStripMenuItem.Text = "_MostraTutti";
            // 
            // toolButtonMenuDelete
            // 
            this.toolButtonMenuDelete.Name = "toolButtonMenuDelete";
            this.toolButtonMenuDelete.Tag = "_DELETE";
            this.toolButtonMenuDelete.Text = "_Delete";
            // 
            // cmbPipe
            // 
            this.cmbPipe.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aggiungiTToolStripMenuItem,
            this.tsmiAddHoles,
            this.tsmiCoverArea,
            this.copyBranchToolStripMenuItem,
            this.toolStripMenuItem2,
            this.hideOtherToolStripMenuItem,
            this.viewAllToolStripMenuItem1,
            this.infoToolStripMenuItem,
            this.toolStripMenuItem1});
            this.cmbPipe.Name = "cmbPipe";
            this.cmbPipe.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmbNode_ItemClicked);
            // 
            // aggiungiTToolStripMenuItem
            // 
            this.aggiungiTToolStripMenuItem.Name = "aggiungiTToolStripMenuItem";
            this.aggiungiTToolStripMenuItem.Tag = "_ADDT";
            this.aggiungiTToolStripMenuItem.Text = "_T";
            // 
            // tsmiAddHoles
            // 
            this.tsmiAddHoles.Name = "tsmiAddHoles";
            this.tsmiAddHoles.Tag = "_ADDH";
            this.tsmiAddHoles.Text = "_Add Auto holes ";
            // 
            // tsmiCoverArea
            // 
            this.tsmiCoverArea.Name = "tsmiCoverArea";
            this.tsmiCoverArea.Tag = "_COVER";
            this.tsmiCoverArea.Text = "_Cover area";
            this.tsmiCoverArea.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCoverAreaHoles,
            this.tsmiCoverAreaCapillaries});
            this.tsmiCoverArea.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmbNode_ItemClicked);
            // 
            // copyBranchToolStripMenuItem
            // 
            this.copyBranchToolStripMenuItem.Name = "copyBranchToolStripMenuItem";
            this.copyBranchToolStripMenuItem.Tag = "_COPY";
            this.copyBranchToolStripMenuItem.Text = "_Copy branch";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Tag = "_STRETCH";
            this.toolStripMenuItem2.Text = "_Stretch";
            // 
            // hideOtherToolStripMenuItem
            // 
            this.hideOtherToolStripMenuItem.Name = "hideOtherToolStripMenuItem";
            this.hideOtherToolStripMenuItem.Tag = "_HIDEP";
            this.hideOtherToolStripMenuItem.Text = "_Hide branch";
            // 
            // viewAllToolStripMenuItem1
            // 
            this.viewAllToolStripMenuItem1.Name = "viewAllToolStripMenuItem1";
            this.viewAllToolStripMenuItem1.Tag = "_HIDEALLP";
            this.viewAllToolStripMenuItem1.Text = "_Show only branch";
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Tag = "_INFO";
            this.infoToolStripMenuItem.Text = "_Info";
            this.infoToolStripMenuItem.Click += new System.EventHandler(this.infoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Tag = "_DELETE";
            this.toolStripMenuItem1.Text = "_Delete";
            // 
            // cmbElbow
            // 
            this.cmbElbow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10});
            this.cmbElbow.Name = "cmbElbow";
            this.cmbElbow.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmbNode_ItemClicked);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Tag = "_MAKET";
            this.toolStripMenuItem8.Text = "_Make T";
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Tag = "_INFO";
            this.toolStripMenuItem9.Text = "_Info";
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Tag = "_DELETE";
            this.toolStripMenuItem10.Text = "_Delete";
            // 
            // cmbHole
            // 
            this.cmbHole.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHoles,
            this.tsmiTest,
            this.tsmMoveHole,
            this.tsmiRename,
            this.toolStripMenuItem14,
            this.toolStripMenuItem7});
            this.cmbHole.Name = "cmbHole";
            this.cmbHole.Opening += new System.ComponentModel.CancelEventHandler(this.cmbHole_Opening);
            this.cmbHole.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmbNode_ItemClicked);
            // 
            // tsmiHoles
            // 
            this.tsmiHoles.Name = "tsmiHoles";
            this.tsmiHoles.Text = "_Drill size";
            this.tsmiHoles.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmToolStripMenuItem,
            this.mmToolStripMenuItem1,
            this.mmToolStripMenuItem2,
            this.mmToolStripMenuItem3,
            this.mmToolStripMenuItem4,
            this.mmToolStripMenuItem5,
            this.mmToolStripMenuItem6,
            this.mmToolStripMenuItem7});
            // 
            // tsmiTest
            // 
            this.tsmiTest.Name = "tsmiTest";
            this.tsmiTest.Tag = "_TEST";
            this.tsmiTest.Text = "_Test cap";
            // 
            // tsmMoveHole
            // 
            this.tsmMoveHole.Name = "tsmMoveHole";
            this.tsmMoveHole.Tag = "_MOVE";
            this.tsmMoveHole.Text = "_Move";
            // 
            // tsmiRename
            // 
            this.tsmiRename.Name = "tsmiRename";
            this.tsmiRename.Text = "_New Name";
            this.tsmiRename.Click += new System.EventHandler(this.tsmiRename_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Tag = "_INFO";
            this.toolStripMenuItem14.Text = "_Info";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Tag = "_DELETE";
            this.toolStripMenuItem7.Text = "_Delete";
            // 
            // cmbFit
            // 
            this.cmbFit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMove,
            this.tsmiMakeElbow,
            this.toolStripMenuItem24,
            this.toolStripMenuItem23});
            this.cmbFit.Name = "cmbFit";
            this.cmbFit.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmbNode_ItemClicked);
            // 
            // tsmiMove
            // 
            this.tsmiMove.Name = "tsmiMove";
            this.tsmiMove.Tag = "_MOVE";
            this.tsmiMove.Text = "_Move";
            // 
            // tsmiMakeElbow
            // 
            this.tsmiMakeElbow.Name = "tsmiMakeElbow";
            this.tsmiMakeElbow.Tag = "_MAKEELBOW";
            this.tsmiMakeElbow.Text = "_Make elbow";
            // 
            // toolStripMenuItem24
            // 
            this.toolStripMenuItem24.Name = "toolStripMenuItem24";
            this.toolStripMenuItem24.Tag = "_INFO";
            this.toolStripMenuItem24.Text = "_Info";
            // 
            // toolStripMenuItem23
            // 
            this.toolStripMenuItem23.Name = "toolStripMenuItem23";
            this.toolStripMenuItem23.Tag = "_DELETE";
            this.toolStripMenuItem23.Text = "_Delete";
            // 
            // cmbFilter
            // 
            this.cmbFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cartridgeToolStripMenuItem,
            this.toolStripMenuItem21,
            this.toolStripMenuItem15});
            this.cmbFilter.Name = "cmbFilter";
            this.cmbFilter.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmbNode_ItemClicked);
            // 
            // cartridgeToolStripMenuItem
            // 
            this.cartridgeToolStripMenuItem.Name = "cartridgeToolStripMenuItem";
            this.cartridgeToolStripMenuItem.Text = "_Cartridge";
            this.cartridgeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.umToolStripMenuItem,
            this.umToolStripMenuItem1,
            this.umToolStripMenuItem2});
            // 
            // toolStripMenuItem21
            // 
            this.toolStripMenuItem21.Name = "toolStripMenuItem21";
            this.toolStripMenuItem21.Tag = "_MOVE";
            this.toolStripMenuItem21.Text = "_Move";
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Tag = "_DELETE";
            this.toolStripMenuItem15.Text = "_Delete";
            // 
            // cmbEmpty
            // 
            this.cmbEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem4});
            this.cmbEmpty.Name = "cmbEmpty";
            this.cmbEmpty.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmbNode_ItemClicked);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Tag = "_VIEW";
            this.toolStripMenuItem5.Text = "_MostraTutti";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Tag = "_HIDE";
            this.toolStripMenuItem4.Text = "_Hide all";
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Tag = "_0";
            this.toolStripMenuItem17.Text = "0°";
            this.toolStripMenuItem17.Click += new System.EventHandler(this.cmbRotate_ItemClicked);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Tag = "_90";
            this.toolStripMenuItem18.Text = "90°";
            this.toolStripMenuItem18.Click += new System.EventHandler(this.cmbRotate_ItemClicked);
            // 
            // toolStripMenuItem19
            // 
            this.toolStripMenuItem19.Name = "toolStripMenuItem19";
            this.toolStripMenuItem19.Tag = "_180";
            this.toolStripMenuItem19.Text = "180°";
            this.toolStripMenuItem19.Click += new System.EventHandler(this.cmbRotate_ItemClicked);
            // 
            // toolStripMenuItem20
            // 
            this.toolStripMenuItem20.Name = "toolStripMenuItem20";
            this.toolStripMenuItem20.Tag = "_270";
            this.toolStripMenuItem20.Text = "270°";
            this.toolStripMenuItem20.Click += new System.EventHandler(this.cmbRotate_ItemClicked);
            // 
            // tsmiCoverAreaHoles
            // 
            this.tsmiCoverAreaHoles.Name = "tsmiCoverAreaHoles";
            this.tsmiCoverAreaHoles.Tag = "_COVER_HOLE";
            this.tsmiCoverAreaHoles.Text = "_Holes";
            // 
            // tsmiCoverAreaCapillaries
            // 
            this.tsmiCoverAreaCapillaries.Name = "tsmiCoverAreaCapillaries";
            this.tsmiCoverAreaCapillaries.Tag = "_COVER_CAPILLARY";
            this.tsmiCoverAreaCapillaries.Text = "_Capillari";
            // 
            // umToolStripMenuItem
            // 
            this.umToolStripMenuItem.Name = "umToolStripMenuItem";
            this.umToolStripMenuItem.Tag = "10";
            this.umToolStripMenuItem.Text = PipeFunction.GET_String("_Filter cartridge 10 um");
            this.umToolStripMenuItem.Click += new System.EventHandler(this.filterDim_Click);
            // 
            // umToolStripMenuItem1
            // 
            this.umToolStripMenuItem1.Name = "umToolStripMenuItem1";
            this.umToolStripMenuItem1.Tag = "25";
            this.umToolStripMenuItem1.Text = PipeFunction.GET_String("_Filter cartridge 25 um");
            this.umToolStripMenuItem1.Click += new System.EventHandler(this.filterDim_Click);
            // 
            // umToolStripMenuItem2
            // 
            this.umToolStripMenuItem2.Name = "umToolStripMenuItem2";
            this.umToolStripMenuItem2.Tag = "50";
            this.umToolStripMenuItem2.Text = PipeFunction.GET_String("_Filter cartridge 50 um");
            this.umToolStripMenuItem2.Click += new System.EventHandler(this.filterDim_Click);
            // 
            // mmToolStripMenuItem
            // 
            this.mmToolStripMenuItem.Name = "mmToolStripMenuItem";
            this.mmToolStripMenuItem.Tag = "2";
            this.mmToolStripMenuItem.Text = "2 mm";
            this.mmToolStripMenuItem.Click += new System.EventHandler(this.holeDim_Click);
            // 
            // mmToolStripMenuItem1
            // 
            this.mmToolStripMenuItem1.Name = "mmToolStripMenuItem1";
            this.mmToolStripMenuItem1.Tag = "3";
            this.mmToolStripMenuItem1.Text = "3 mm";
            this.mmToolStripMenuItem1.Click += new System.EventHandler(this.holeDim_Click);
            // 
            // mmToolStripMenuItem2
            // 
            this.mmToolStripMenuItem2.Name = "mmToolStripMenuItem2";
            this.mmToolStripMenuItem2.Tag = "4";
            this.mmToolStripMenuItem2.Text = "4 mm";
            this.mmToolStripMenuItem2.Click += new System.EventHandler(this.holeDim_Click);
            // 
            // mmToolStripMenuItem3
            // 
            this.mmToolStripMenuItem3.Name = "mmToolStripMenuItem3";
            this.mmToolStripMenuItem3.Tag = "5";
            this.mmToolStripMenuItem3.Text = "5 mm";
            this.mmToolStripMenuItem3.Click += new System.EventHandler(this.holeDim_Click);
            // 
            // mmToolStripMenuItem4
            // 
            this.mmToolStripMenuItem4.Name = "mmToolStripMenuItem4";
            this.mmToolStripMenuItem4.Tag = "6";
            this.mmToolStripMenuItem4.Text = "6 mm";
            this.mmToolStripMenuItem4.Click += new System.EventHandler(this.holeDim_Click);
            // 
            // mmToolStripMenuItem5
            // 
            this.mmToolStripMenuItem5.Name = "mmToolStripMenuItem5";
            this.mmToolStripMenuItem5.Tag = "7";
            this.mmToolStripMenuItem5.Text = "7 mm";
            this.mmToolStripMenuItem5.Click += new System.EventHandler(this.holeDim_Click);
            // 
            // mmToolStripMenuItem6
            // 
            this.mmToolStripMenuItem6.Name = "mmToolStripMenuItem6";
            this.mmToolStripMenuItem6.Tag = "8";
            this.mmToolStripMenuItem6.Text = "8 mm";
            this.mmToolStripMenuItem6.Click += new System.EventHandler(this.holeDim_Click);
            // 
            // mmToolStripMenuItem7
            // 
            this.mmToolStripMenuItem7.Name = "mmToolStripMenuItem7";
            this.mmToolStripMenuItem7.Tag = "9";
            this.mmToolStripMenuItem7.Text = "9 mm";
            this.mmToolStripMenuItem7.Click += new System.EventHandler(this.holeDim_Click);
            // 
            // ucDesigner
            // 
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.pnlRight);
            this.Name = "ucDesigner";
            this.Size = new System.Drawing.Size(1200, 760);
            this.Load += new System.EventHandler(this.ucDesigner_Load);
            this.cbmSensor.ResumeLayout(false);
            this.cmbPipe.ResumeLayout(false);
            this.cmbElbow.ResumeLayout(false);
            this.cmbHole.ResumeLayout(false);
            this.cmbFit.ResumeLayout(false);
            this.cmbFilter.ResumeLayout(false);
            this.cmbEmpty.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
