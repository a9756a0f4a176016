namespace PipeStudio
{
    partial class FormCalcolo
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Top bar (sensor, mode, commands and status), then in pnlMain the options, the warnings strip,
        /// one result panel per detector and the holes as icons (pnlIcon) or tables (pnlDebug).
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblSensorTitle = new System.Windows.Forms.Label();
            this.cbSensor = new System.Windows.Forms.ComboBox();
            this.lblActionTitle = new System.Windows.Forms.Label();
            this.cbAction = new System.Windows.Forms.ComboBox();
            this.lblMSG = new System.Windows.Forms.Label();
            this.btnCalc = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnOption = new System.Windows.Forms.Button();
            this.btnView = new System.Windows.Forms.Button();
            this.btnTableGrid = new System.Windows.Forms.Button();
            this.lblOptSensor = new System.Windows.Forms.Label();
            this.lblCurrentClass = new System.Windows.Forms.Label();
            this.lblCurrentStatus = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlIcon = new System.Windows.Forms.Panel();
            this.flpHoleList2 = new System.Windows.Forms.FlowLayoutPanel();
            this.flpHoleList1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlDebug = new System.Windows.Forms.Panel();
            this.dgResults2 = new System.Windows.Forms.DataGridView();
            this.dgResults1 = new System.Windows.Forms.DataGridView();
            this.pnlD1Info = new System.Windows.Forms.Panel();
            this.lblD1Title = new System.Windows.Forms.Label();
            this.lbl1Cap0 = new System.Windows.Forms.Label();
            this.lblInfoTFlow1 = new System.Windows.Forms.Label();
            this.lbl1Cap1 = new System.Windows.Forms.Label();
            this.lblIMedia1 = new System.Windows.Forms.Label();
            this.lbl1Cap2 = new System.Windows.Forms.Label();
            this.lblVariazione1 = new System.Windows.Forms.Label();
            this.lbl1Cap3 = new System.Windows.Forms.Label();
            this.lblMaxTime1 = new System.Windows.Forms.Label();
            this.lbl1Cap4 = new System.Windows.Forms.Label();
            this.lblInfoTDistance1 = new System.Windows.Forms.Label();
            this.lbl1Cap5 = new System.Windows.Forms.Label();
            this.lblCalcClass1 = new System.Windows.Forms.Label();
            this.lblHoleCountLabel = new System.Windows.Forms.Label();
            this.lblClassHoleCalc1 = new System.Windows.Forms.Label();
            this.flpWhyList1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlOK1 = new System.Windows.Forms.Panel();
            this.lblOK1 = new System.Windows.Forms.Label();
            this.pnlWhyBalancing1 = new System.Windows.Forms.Panel();
            this.lblWhyBalancing1 = new System.Windows.Forms.Label();
            this.pnlWhyTime1 = new System.Windows.Forms.Panel();
            this.lblWhyTime1 = new System.Windows.Forms.Label();
            this.pnlWhySens1 = new System.Windows.Forms.Panel();
            this.lblWhySens1 = new System.Windows.Forms.Label();
            this.pnlWhyFlow1 = new System.Windows.Forms.Panel();
            this.lblWhyFlow1 = new System.Windows.Forms.Label();
            this.pnlWhyFlowHi1 = new System.Windows.Forms.Panel();
            this.lblWhyFlowHi1 = new System.Windows.Forms.Label();
            this.pnlWhyDist1 = new System.Windows.Forms.Panel();
            this.lblWhyDist1 = new System.Windows.Forms.Label();
            this.pnlWhyTotalLen1 = new System.Windows.Forms.Panel();
            this.lblWhyTotalLen1 = new System.Windows.Forms.Label();
            this.pnlWhyNumber1 = new System.Windows.Forms.Panel();
            this.lblWhyNumber1 = new System.Windows.Forms.Label();
            this.pnlEx1 = new System.Windows.Forms.Panel();
            this.lblEx1 = new System.Windows.Forms.Label();
            this.pnlD2Info = new System.Windows.Forms.Panel();
            this.lblD2Title = new System.Windows.Forms.Label();
            this.lbl2Cap0 = new System.Windows.Forms.Label();
            this.lblInfoTFlow2 = new System.Windows.Forms.Label();
            this.lbl2Cap1 = new System.Windows.Forms.Label();
            this.lblIMedia2 = new System.Windows.Forms.Label();
            this.lbl2Cap2 = new System.Windows.Forms.Label();
            this.lblVariazione2 = new System.Windows.Forms.Label();
            this.lbl2Cap3 = new System.Windows.Forms.Label();
            this.lblMaxTime2 = new System.Windows.Forms.Label();
            this.lbl2Cap4 = new System.Windows.Forms.Label();
            this.lblInfoTDistance2 = new System.Windows.Forms.Label();
            this.lbl2Cap5 = new System.Windows.Forms.Label();
            this.lblCalcClass2 = new System.Windows.Forms.Label();
            this.lbl2Cap6 = new System.Windows.Forms.Label();
            this.lblClassHoleCalc2 = new System.Windows.Forms.Label();
            this.flpWhyList2 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlOK2 = new System.Windows.Forms.Panel();
            this.lblOK2 = new System.Windows.Forms.Label();
            this.pnlWhyBalancing2 = new System.Windows.Forms.Panel();
            this.lblWhyBalancing2 = new System.Windows.Forms.Label();
            this.pnlWhyTime2 = new System.Windows.Forms.Panel();
            this.lblWhyTime2 = new System.Windows.Forms.Label();
            this.pnlWhySens2 = new System.Windows.Forms.Panel();
            this.lblWhySens2 = new System.Windows.Forms.Label();
            this.pnlWhyFlow2 = new System.Windows.Forms.Panel();
            this.lblWhyFlow2 = new System.Windows.Forms.Label();
            this.pnlWhyFlowHi2 = new System.Windows.Forms.Panel();
            this.lblWhyFlowHi2 = new System.Windows.Forms.Label();
            this.pnlWhyDist2 = new System.Windows.Forms.Panel();
            this.lblWhyDist2 = new System.Windows.Forms.Label();
            this.pnlWhyTotalLen2 = new System.Windows.Forms.Panel();
            this.lblWhyTotalLen2 = new System.Windows.Forms.Label();
            this.pnlWhyNumber2 = new System.Windows.Forms.Panel();
            this.lblWhyNumber2 = new System.Windows.Forms.Label();
            this.pnlEx2 = new System.Windows.Forms.Panel();
            this.lblEx2 = new System.Windows.Forms.Label();
            this.pnlGeneralInfo = new System.Windows.Forms.Panel();
            this.pnlAlertOK = new System.Windows.Forms.Panel();
            this.lblAlertOK = new System.Windows.Forms.Label();
            this.pnlAlertTime = new System.Windows.Forms.Panel();
            this.lblAlertTime = new System.Windows.Forms.Label();
            this.pnlAlertSens = new System.Windows.Forms.Panel();
            this.lblAlertSens = new System.Windows.Forms.Label();
            this.pnlAlertFlow = new System.Windows.Forms.Panel();
            this.lblAlertFlow = new System.Windows.Forms.Label();
            this.pnlAlertBalancing = new System.Windows.Forms.Panel();
            this.lblAlertBalancing = new System.Windows.Forms.Label();
            this.pnlOption = new System.Windows.Forms.Panel();
            this.lblRpmTitle = new System.Windows.Forms.Label();
            this.cbCurve = new System.Windows.Forms.ComboBox();
            this.lblDiaTitle = new System.Windows.Forms.Label();
            this.nudDia = new System.Windows.Forms.NumericUpDown();
            this.lblTimeTitle = new System.Windows.Forms.Label();
            this.nudTime = new System.Windows.Forms.NumericUpDown();
            this.btnLockSettings = new System.Windows.Forms.Button();
            this.lblTempTitle = new System.Windows.Forms.Label();
            this.txtTemp = new System.Windows.Forms.TextBox();
            this.lblAltTitle = new System.Windows.Forms.Label();
            this.txtAlt = new System.Windows.Forms.TextBox();
            this.lblHpaTitle = new System.Windows.Forms.Label();
            this.txtHpa = new System.Windows.Forms.TextBox();
            this.cbKappa = new System.Windows.Forms.CheckBox();
            this.lblClasse = new System.Windows.Forms.Label();
            this.lblD1ClassTitle = new System.Windows.Forms.Label();
            this.cbD1class = new System.Windows.Forms.ComboBox();
            this.cbD1sens = new System.Windows.Forms.ComboBox();
            this.lblRealSens1 = new System.Windows.Forms.Label();
            this.lblD2ClassTitle = new System.Windows.Forms.Label();
            this.cbD2class = new System.Windows.Forms.ComboBox();
            this.cbD2sens = new System.Windows.Forms.ComboBox();
            this.lblRealSens2 = new System.Windows.Forms.Label();
            this.pnlTop.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlIcon.SuspendLayout();
            this.flpHoleList2.SuspendLayout();
            this.flpHoleList1.SuspendLayout();
            this.pnlDebug.SuspendLayout();
            this.pnlD1Info.SuspendLayout();
            this.flpWhyList1.SuspendLayout();
            this.pnlOK1.SuspendLayout();
            this.pnlWhyBalancing1.SuspendLayout();
            this.pnlWhyTime1.SuspendLayout();
            this.pnlWhySens1.SuspendLayout();
            this.pnlWhyFlow1.SuspendLayout();
            this.pnlWhyFlowHi1.SuspendLayout();
            this.pnlWhyDist1.SuspendLayout();
            this.pnlWhyTotalLen1.SuspendLayout();
            this.pnlWhyNumber1.SuspendLayout();
            this.pnlEx1.SuspendLayout();
            this.pnlD2Info.SuspendLayout();
            this.flpWhyList2.SuspendLayout();
            this.pnlOK2.SuspendLayout();
            this.pnlWhyBalancing2.SuspendLayout();
            this.pnlWhyTime2.SuspendLayout();
            this.pnlWhySens2.SuspendLayout();
            this.pnlWhyFlow2.SuspendLayout();
            this.pnlWhyFlowHi2.SuspendLayout();
            this.pnlWhyDist2.SuspendLayout();
            this.pnlWhyTotalLen2.SuspendLayout();
            this.pnlWhyNumber2.SuspendLayout();
            this.pnlEx2.SuspendLayout();
            this.pnlGeneralInfo.SuspendLayout();
            this.pnlAlertOK.SuspendLayout();
            this.pnlAlertTime.SuspendLayout();
            this.pnlAlertSens.SuspendLayout();
            this.pnlAlertFlow.SuspendLayout();
            this.pnlAlertBalancing.SuspendLayout();
            this.pnlOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgResults2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgResults1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTime)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.White;
            this.pnlTop.Controls.Add(this.lblSensorTitle);
            this.pnlTop.Controls.Add(this.cbSensor);
            this.pnlTop.Controls.Add(this.lblActionTitle);
            this.pnlTop.Controls.Add(this.cbAction);
            this.pnlTop.Controls.Add(this.lblMSG);
            this.pnlTop.Controls.Add(this.btnCalc);
            this.pnlTop.Controls.Add(this.button1);
            this.pnlTop.Controls.Add(this.btnSave);
            this.pnlTop.Controls.Add(this.btnOption);
            this.pnlTop.Controls.Add(this.btnView);
            this.pnlTop.Controls.Add(this.btnTableGrid);
            this.pnlTop.Controls.Add(this.lblOptSensor);
            this.pnlTop.Controls.Add(this.lblCurrentClass);
            this.pnlTop.Controls.Add(this.lblCurrentStatus);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1280, 84);
            // 
            // lblSensorTitle
            // 
            this.lblSensorTitle.Font = new System.Drawing.Font("Arial", 8F);
            this.lblSensorTitle.ForeColor = System.Drawing.Color.DimGray;
            this.lblSensorTitle.Location = new System.Drawing.Point(10, 8);
            this.lblSensorTitle.Name = "lblSensorTitle";
            this.lblSensorTitle.Size = new System.Drawing.Size(200, 18);
            this.lblSensorTitle.Text = "_Sensore";
            // 
            // cbSensor
            // 
            this.cbSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSensor.Font = new System.Drawing.Font("Arial", 9F);
            this.cbSensor.FormattingEnabled = true;
            this.cbSensor.Location = new System.Drawing.Point(10, 28);
            this.cbSensor.Name = "cbSensor";
            this.cbSensor.Size = new System.Drawing.Size(200, 23);
            this.cbSensor.SelectedIndexChanged += new System.EventHandler(this.cbSensor_SelectedIndexChanged);
            // 
            // lblActionTitle
            // 
            this.lblActionTitle.Font = new System.Drawing.Font("Arial", 8F);
            this.lblActionTitle.ForeColor = System.Drawing.Color.DimGray;
            this.lblActionTitle.Location = new System.Drawing.Point(220, 8);
            this.lblActionTitle.Name = "lblActionTitle";
            this.lblActionTitle.Size = new System.Drawing.Size(200, 18);
            this.lblActionTitle.Text = "_Modalità";
            // 
            // cbAction
            // 
            this.cbAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAction.Font = new System.Drawing.Font("Arial", 9F);
            this.cbAction.FormattingEnabled = true;
            this.cbAction.Location = new System.Drawing.Point(220, 28);
            this.cbAction.Name = "cbAction";
            this.cbAction.Size = new System.Drawing.Size(200, 23);
            // 
            // lblMSG
            // 
            this.lblMSG.Font = new System.Drawing.Font("Arial", 9F);
            this.lblMSG.ForeColor = System.Drawing.Color.Crimson;
            this.lblMSG.Location = new System.Drawing.Point(10, 60);
            this.lblMSG.Name = "lblMSG";
            this.lblMSG.Size = new System.Drawing.Size(410, 18);
            this.lblMSG.Text = "";
            // 
            // btnCalc
            // 
            this.btnCalc.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnCalc.BackgroundImage = global::PipeStudio.Properties.Resources.button_calc_gray;
            this.btnCalc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnCalc.Enabled = false;
            this.btnCalc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCalc.Font = new System.Drawing.Font("Arial", 9F);
            this.btnCalc.Location = new System.Drawing.Point(430, 10);
            this.btnCalc.Name = "btnCalc";
            this.btnCalc.Size = new System.Drawing.Size(90, 64);
            this.btnCalc.Text = "_Calcola";
            this.btnCalc.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCalc.UseVisualStyleBackColor = false;
            this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Arial", 9F);
            this.button1.Location = new System.Drawing.Point(525, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(70, 64);
            this.button1.Text = "_Stop";
            this.button1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnSave.BackgroundImage = global::PipeStudio.Properties.Resources.button_save_doc;
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSave.Enabled = false;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Arial", 9F);
            this.btnSave.Location = new System.Drawing.Point(600, 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 64);
            this.btnSave.Text = "_Salva";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.save_Click);
            // 
            // btnOption
            // 
            this.btnOption.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnOption.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnOption.Enabled = false;
            this.btnOption.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOption.Font = new System.Drawing.Font("Arial", 9F);
            this.btnOption.Location = new System.Drawing.Point(695, 10);
            this.btnOption.Name = "btnOption";
            this.btnOption.Size = new System.Drawing.Size(90, 64);
            this.btnOption.Text = "_Opzioni";
            this.btnOption.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnOption.UseVisualStyleBackColor = false;
            this.btnOption.Click += new System.EventHandler(this.btnOption_Click);
            // 
            // btnView
            // 
            this.btnView.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnView.Font = new System.Drawing.Font("Arial", 9F);
            this.btnView.Location = new System.Drawing.Point(790, 10);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(90, 64);
            this.btnView.Text = "_Vista";
            this.btnView.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnView.UseVisualStyleBackColor = false;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnTableGrid
            // 
            this.btnTableGrid.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnTableGrid.BackgroundImage = global::PipeStudio.Properties.Resources.button_info;
            this.btnTableGrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnTableGrid.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTableGrid.Font = new System.Drawing.Font("Arial", 9F);
            this.btnTableGrid.Location = new System.Drawing.Point(885, 10);
            this.btnTableGrid.Name = "btnTableGrid";
            this.btnTableGrid.Size = new System.Drawing.Size(90, 64);
            this.btnTableGrid.Text = "_Avvisi";
            this.btnTableGrid.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnTableGrid.UseVisualStyleBackColor = false;
            this.btnTableGrid.Click += new System.EventHandler(this.btnStats_Click);
            // 
            // lblOptSensor
            // 
            this.lblOptSensor.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblOptSensor.ForeColor = System.Drawing.Color.Black;
            this.lblOptSensor.Location = new System.Drawing.Point(990, 6);
            this.lblOptSensor.Name = "lblOptSensor";
            this.lblOptSensor.Size = new System.Drawing.Size(280, 20);
            this.lblOptSensor.Text = "";
            // 
            // lblCurrentClass
            // 
            this.lblCurrentClass.Font = new System.Drawing.Font("Arial", 9F);
            this.lblCurrentClass.ForeColor = System.Drawing.Color.Black;
            this.lblCurrentClass.Location = new System.Drawing.Point(990, 30);
            this.lblCurrentClass.Name = "lblCurrentClass";
            this.lblCurrentClass.Size = new System.Drawing.Size(280, 20);
            this.lblCurrentClass.Text = "";
            // 
            // lblCurrentStatus
            // 
            this.lblCurrentStatus.Font = new System.Drawing.Font("Arial", 9F);
            this.lblCurrentStatus.ForeColor = System.Drawing.Color.Black;
            this.lblCurrentStatus.Location = new System.Drawing.Point(990, 54);
            this.lblCurrentStatus.Name = "lblCurrentStatus";
            this.lblCurrentStatus.Size = new System.Drawing.Size(280, 20);
            this.lblCurrentStatus.Text = "";
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlMain.Controls.Add(this.pnlIcon);
            this.pnlMain.Controls.Add(this.pnlDebug);
            this.pnlMain.Controls.Add(this.pnlD1Info);
            this.pnlMain.Controls.Add(this.pnlD2Info);
            this.pnlMain.Controls.Add(this.pnlGeneralInfo);
            this.pnlMain.Controls.Add(this.pnlOption);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 84);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1280, 716);
            // 
            // pnlIcon
            // 
            this.pnlIcon.Controls.Add(this.flpHoleList2);
            this.pnlIcon.Controls.Add(this.flpHoleList1);
            this.pnlIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlIcon.Location = new System.Drawing.Point(300, 150);
            this.pnlIcon.Name = "pnlIcon";
            this.pnlIcon.Size = new System.Drawing.Size(680, 566);
            // 
            // flpHoleList2
            // 
            this.flpHoleList2.AutoScroll = true;
            this.flpHoleList2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpHoleList2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpHoleList2.Location = new System.Drawing.Point(0, 283);
            this.flpHoleList2.Name = "flpHoleList2";
            this.flpHoleList2.Size = new System.Drawing.Size(680, 283);
            // 
            // flpHoleList1
            // 
            this.flpHoleList1.AutoScroll = true;
            this.flpHoleList1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpHoleList1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpHoleList1.Location = new System.Drawing.Point(0, 0);
            this.flpHoleList1.Name = "flpHoleList1";
            this.flpHoleList1.Size = new System.Drawing.Size(680, 283);
            // 
            // pnlDebug
            // 
            this.pnlDebug.Controls.Add(this.dgResults2);
            this.pnlDebug.Controls.Add(this.dgResults1);
            this.pnlDebug.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDebug.Location = new System.Drawing.Point(300, 150);
            this.pnlDebug.Name = "pnlDebug";
            this.pnlDebug.Size = new System.Drawing.Size(680, 566);
            this.pnlDebug.Visible = false;
            // 
            // dgResults2
            // 
            this.dgResults2.AllowUserToAddRows = false;
            this.dgResults2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgResults2.BackgroundColor = System.Drawing.Color.White;
            this.dgResults2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgResults2.Location = new System.Drawing.Point(0, 283);
            this.dgResults2.Name = "dgResults2";
            this.dgResults2.RowHeadersVisible = false;
            this.dgResults2.Size = new System.Drawing.Size(680, 283);
            this.dgResults2.Tag = "1";
            this.dgResults2.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgResults_CellEndEdit);
            this.dgResults2.SelectionChanged += new System.EventHandler(this.dgResults_SelectionChanged);
            // 
            // dgResults1
            // 
            this.dgResults1.AllowUserToAddRows = false;
            this.dgResults1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgResults1.BackgroundColor = System.Drawing.Color.White;
            this.dgResults1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dgResults1.Location = new System.Drawing.Point(0, 0);
            this.dgResults1.Name = "dgResults1";
            this.dgResults1.RowHeadersVisible = false;
            this.dgResults1.Size = new System.Drawing.Size(680, 283);
            this.dgResults1.Tag = "0";
            this.dgResults1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgResults_CellEndEdit);
            this.dgResults1.SelectionChanged += new System.EventHandler(this.dgResults_SelectionChanged);
            // 
            // pnlD1Info
            // 
            this.pnlD1Info.BackColor = System.Drawing.Color.White;
            this.pnlD1Info.Controls.Add(this.lblD1Title);
            this.pnlD1Info.Controls.Add(this.lbl1Cap0);
            this.pnlD1Info.Controls.Add(this.lblInfoTFlow1);
            this.pnlD1Info.Controls.Add(this.lbl1Cap1);
            this.pnlD1Info.Controls.Add(this.lblIMedia1);
            this.pnlD1Info.Controls.Add(this.lbl1Cap2);
            this.pnlD1Info.Controls.Add(this.lblVariazione1);
            this.pnlD1Info.Controls.Add(this.lbl1Cap3);
            this.pnlD1Info.Controls.Add(this.lblMaxTime1);
            this.pnlD1Info.Controls.Add(this.lbl1Cap4);
            this.pnlD1Info.Controls.Add(this.lblInfoTDistance1);
            this.pnlD1Info.Controls.Add(this.lbl1Cap5);
            this.pnlD1Info.Controls.Add(this.lblCalcClass1);
            this.pnlD1Info.Controls.Add(this.lblHoleCountLabel);
            this.pnlD1Info.Controls.Add(this.lblClassHoleCalc1);
            this.pnlD1Info.Controls.Add(this.flpWhyList1);
            this.pnlD1Info.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlD1Info.Location = new System.Drawing.Point(0, 150);
            this.pnlD1Info.Name = "pnlD1Info";
            this.pnlD1Info.Size = new System.Drawing.Size(300, 566);
            // 
            // lblD1Title
            // 
            this.lblD1Title.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblD1Title.ForeColor = System.Drawing.Color.Black;
            this.lblD1Title.Location = new System.Drawing.Point(10, 8);
            this.lblD1Title.Name = "lblD1Title";
            this.lblD1Title.Size = new System.Drawing.Size(280, 20);
            this.lblD1Title.Text = "_detector1";
            // 
            // lbl1Cap0
            // 
            this.lbl1Cap0.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl1Cap0.ForeColor = System.Drawing.Color.DimGray;
            this.lbl1Cap0.Location = new System.Drawing.Point(10, 34);
            this.lbl1Cap0.Name = "lbl1Cap0";
            this.lbl1Cap0.Size = new System.Drawing.Size(130, 18);
            this.lbl1Cap0.Text = "_Portata totale:";
            // 
            // lblInfoTFlow1
            // 
            this.lblInfoTFlow1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblInfoTFlow1.ForeColor = System.Drawing.Color.Black;
            this.lblInfoTFlow1.Location = new System.Drawing.Point(140, 34);
            this.lblInfoTFlow1.Name = "lblInfoTFlow1";
            this.lblInfoTFlow1.Size = new System.Drawing.Size(155, 18);
            this.lblInfoTFlow1.Text = "";
            // 
            // lbl1Cap1
            // 
            this.lbl1Cap1.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl1Cap1.ForeColor = System.Drawing.Color.DimGray;
            this.lbl1Cap1.Location = new System.Drawing.Point(10, 56);
            this.lbl1Cap1.Name = "lbl1Cap1";
            this.lbl1Cap1.Size = new System.Drawing.Size(130, 18);
            this.lbl1Cap1.Text = "_Media:";
            // 
            // lblIMedia1
            // 
            this.lblIMedia1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblIMedia1.ForeColor = System.Drawing.Color.Black;
            this.lblIMedia1.Location = new System.Drawing.Point(140, 56);
            this.lblIMedia1.Name = "lblIMedia1";
            this.lblIMedia1.Size = new System.Drawing.Size(155, 18);
            this.lblIMedia1.Text = "";
            // 
            // lbl1Cap2
            // 
            this.lbl1Cap2.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl1Cap2.ForeColor = System.Drawing.Color.DimGray;
            this.lbl1Cap2.Location = new System.Drawing.Point(10, 78);
            this.lbl1Cap2.Name = "lbl1Cap2";
            this.lbl1Cap2.Size = new System.Drawing.Size(130, 18);
            this.lbl1Cap2.Text = "_Bilanciamento:";
            // 
            // lblVariazione1
            // 
            this.lblVariazione1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblVariazione1.ForeColor = System.Drawing.Color.Black;
            this.lblVariazione1.Location = new System.Drawing.Point(140, 78);
            this.lblVariazione1.Name = "lblVariazione1";
            this.lblVariazione1.Size = new System.Drawing.Size(155, 18);
            this.lblVariazione1.Text = "";
            // 
            // lbl1Cap3
            // 
            this.lbl1Cap3.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl1Cap3.ForeColor = System.Drawing.Color.DimGray;
            this.lbl1Cap3.Location = new System.Drawing.Point(10, 100);
            this.lbl1Cap3.Name = "lbl1Cap3";
            this.lbl1Cap3.Size = new System.Drawing.Size(130, 18);
            this.lbl1Cap3.Text = "_Tempo Massimo:";
            // 
            // lblMaxTime1
            // 
            this.lblMaxTime1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblMaxTime1.ForeColor = System.Drawing.Color.Black;
            this.lblMaxTime1.Location = new System.Drawing.Point(140, 100);
            this.lblMaxTime1.Name = "lblMaxTime1";
            this.lblMaxTime1.Size = new System.Drawing.Size(155, 18);
            this.lblMaxTime1.Text = "";
            // 
            // lbl1Cap4
            // 
            this.lbl1Cap4.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl1Cap4.ForeColor = System.Drawing.Color.DimGray;
            this.lbl1Cap4.Location = new System.Drawing.Point(10, 122);
            this.lbl1Cap4.Name = "lbl1Cap4";
            this.lbl1Cap4.Size = new System.Drawing.Size(130, 18);
            this.lbl1Cap4.Text = "_Lunghezza Totale:";
            // 
            // lblInfoTDistance1
            // 
            this.lblInfoTDistance1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblInfoTDistance1.ForeColor = System.Drawing.Color.Black;
            this.lblInfoTDistance1.Location = new System.Drawing.Point(140, 122);
            this.lblInfoTDistance1.Name = "lblInfoTDistance1";
            this.lblInfoTDistance1.Size = new System.Drawing.Size(155, 18);
            this.lblInfoTDistance1.Text = "";
            // 
            // lbl1Cap5
            // 
            this.lbl1Cap5.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl1Cap5.ForeColor = System.Drawing.Color.DimGray;
            this.lbl1Cap5.Location = new System.Drawing.Point(10, 144);
            this.lbl1Cap5.Name = "lbl1Cap5";
            this.lbl1Cap5.Size = new System.Drawing.Size(130, 18);
            this.lbl1Cap5.Text = "_Classe";
            // 
            // lblCalcClass1
            // 
            this.lblCalcClass1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblCalcClass1.ForeColor = System.Drawing.Color.Black;
            this.lblCalcClass1.Location = new System.Drawing.Point(140, 144);
            this.lblCalcClass1.Name = "lblCalcClass1";
            this.lblCalcClass1.Size = new System.Drawing.Size(155, 18);
            this.lblCalcClass1.Text = "";
            // 
            // lblHoleCountLabel
            // 
            this.lblHoleCountLabel.Font = new System.Drawing.Font("Arial", 8F);
            this.lblHoleCountLabel.ForeColor = System.Drawing.Color.DimGray;
            this.lblHoleCountLabel.Location = new System.Drawing.Point(10, 166);
            this.lblHoleCountLabel.Name = "lblHoleCountLabel";
            this.lblHoleCountLabel.Size = new System.Drawing.Size(130, 18);
            this.lblHoleCountLabel.Text = "_Numero Fori in Classe:";
            // 
            // lblClassHoleCalc1
            // 
            this.lblClassHoleCalc1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblClassHoleCalc1.ForeColor = System.Drawing.Color.Black;
            this.lblClassHoleCalc1.Location = new System.Drawing.Point(140, 166);
            this.lblClassHoleCalc1.Name = "lblClassHoleCalc1";
            this.lblClassHoleCalc1.Size = new System.Drawing.Size(155, 18);
            this.lblClassHoleCalc1.Text = "";
            // 
            // flpWhyList1
            // 
            this.flpWhyList1.Controls.Add(this.pnlOK1);
            this.flpWhyList1.Controls.Add(this.pnlWhyBalancing1);
            this.flpWhyList1.Controls.Add(this.pnlWhyTime1);
            this.flpWhyList1.Controls.Add(this.pnlWhySens1);
            this.flpWhyList1.Controls.Add(this.pnlWhyFlow1);
            this.flpWhyList1.Controls.Add(this.pnlWhyFlowHi1);
            this.flpWhyList1.Controls.Add(this.pnlWhyDist1);
            this.flpWhyList1.Controls.Add(this.pnlWhyTotalLen1);
            this.flpWhyList1.Controls.Add(this.pnlWhyNumber1);
            this.flpWhyList1.Controls.Add(this.pnlEx1);
            this.flpWhyList1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpWhyList1.Location = new System.Drawing.Point(10, 194);
            this.flpWhyList1.Name = "flpWhyList1";
            this.flpWhyList1.Size = new System.Drawing.Size(285, 367);
            this.flpWhyList1.WrapContents = false;
            // 
            // pnlOK1
            // 
            this.pnlOK1.BackColor = System.Drawing.Color.SeaGreen;
            this.pnlOK1.Controls.Add(this.lblOK1);
            this.pnlOK1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlOK1.Name = "pnlOK1";
            this.pnlOK1.Size = new System.Drawing.Size(280, 24);
            this.pnlOK1.Visible = false;
            // 
            // lblOK1
            // 
            this.lblOK1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOK1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblOK1.ForeColor = System.Drawing.Color.White;
            this.lblOK1.Location = new System.Drawing.Point(0, 0);
            this.lblOK1.Name = "lblOK1";
            this.lblOK1.Size = new System.Drawing.Size(280, 24);
            this.lblOK1.Text = "_Sensore in Classe";
            this.lblOK1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyBalancing1
            // 
            this.pnlWhyBalancing1.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyBalancing1.Controls.Add(this.lblWhyBalancing1);
            this.pnlWhyBalancing1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyBalancing1.Name = "pnlWhyBalancing1";
            this.pnlWhyBalancing1.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyBalancing1.Visible = false;
            // 
            // lblWhyBalancing1
            // 
            this.lblWhyBalancing1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyBalancing1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyBalancing1.ForeColor = System.Drawing.Color.White;
            this.lblWhyBalancing1.Location = new System.Drawing.Point(0, 0);
            this.lblWhyBalancing1.Name = "lblWhyBalancing1";
            this.lblWhyBalancing1.Size = new System.Drawing.Size(280, 24);
            this.lblWhyBalancing1.Text = "_Bilanciamento troppo basso";
            this.lblWhyBalancing1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyTime1
            // 
            this.pnlWhyTime1.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyTime1.Controls.Add(this.lblWhyTime1);
            this.pnlWhyTime1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyTime1.Name = "pnlWhyTime1";
            this.pnlWhyTime1.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyTime1.Visible = false;
            // 
            // lblWhyTime1
            // 
            this.lblWhyTime1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyTime1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyTime1.ForeColor = System.Drawing.Color.White;
            this.lblWhyTime1.Location = new System.Drawing.Point(0, 0);
            this.lblWhyTime1.Name = "lblWhyTime1";
            this.lblWhyTime1.Size = new System.Drawing.Size(280, 24);
            this.lblWhyTime1.Text = "_Tempo di transito troppo alto";
            this.lblWhyTime1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhySens1
            // 
            this.pnlWhySens1.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhySens1.Controls.Add(this.lblWhySens1);
            this.pnlWhySens1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhySens1.Name = "pnlWhySens1";
            this.pnlWhySens1.Size = new System.Drawing.Size(280, 24);
            this.pnlWhySens1.Visible = false;
            // 
            // lblWhySens1
            // 
            this.lblWhySens1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhySens1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhySens1.ForeColor = System.Drawing.Color.White;
            this.lblWhySens1.Location = new System.Drawing.Point(0, 0);
            this.lblWhySens1.Name = "lblWhySens1";
            this.lblWhySens1.Size = new System.Drawing.Size(280, 24);
            this.lblWhySens1.Text = "_Sensibilità troppo alta";
            this.lblWhySens1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyFlow1
            // 
            this.pnlWhyFlow1.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyFlow1.Controls.Add(this.lblWhyFlow1);
            this.pnlWhyFlow1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyFlow1.Name = "pnlWhyFlow1";
            this.pnlWhyFlow1.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyFlow1.Visible = false;
            // 
            // lblWhyFlow1
            // 
            this.lblWhyFlow1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyFlow1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyFlow1.ForeColor = System.Drawing.Color.White;
            this.lblWhyFlow1.Location = new System.Drawing.Point(0, 0);
            this.lblWhyFlow1.Name = "lblWhyFlow1";
            this.lblWhyFlow1.Size = new System.Drawing.Size(280, 24);
            this.lblWhyFlow1.Text = "_Portata totale troppo bassa";
            this.lblWhyFlow1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyFlowHi1
            // 
            this.pnlWhyFlowHi1.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyFlowHi1.Controls.Add(this.lblWhyFlowHi1);
            this.pnlWhyFlowHi1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyFlowHi1.Name = "pnlWhyFlowHi1";
            this.pnlWhyFlowHi1.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyFlowHi1.Visible = false;
            // 
            // lblWhyFlowHi1
            // 
            this.lblWhyFlowHi1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyFlowHi1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyFlowHi1.ForeColor = System.Drawing.Color.White;
            this.lblWhyFlowHi1.Location = new System.Drawing.Point(0, 0);
            this.lblWhyFlowHi1.Name = "lblWhyFlowHi1";
            this.lblWhyFlowHi1.Size = new System.Drawing.Size(280, 24);
            this.lblWhyFlowHi1.Text = "_Flusso troppo alto";
            this.lblWhyFlowHi1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyDist1
            // 
            this.pnlWhyDist1.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyDist1.Controls.Add(this.lblWhyDist1);
            this.pnlWhyDist1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyDist1.Name = "pnlWhyDist1";
            this.pnlWhyDist1.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyDist1.Visible = false;
            // 
            // lblWhyDist1
            // 
            this.lblWhyDist1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyDist1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyDist1.ForeColor = System.Drawing.Color.White;
            this.lblWhyDist1.Location = new System.Drawing.Point(0, 0);
            this.lblWhyDist1.Name = "lblWhyDist1";
            this.lblWhyDist1.Size = new System.Drawing.Size(280, 24);
            this.lblWhyDist1.Text = "_Distanza troppo alta";
            this.lblWhyDist1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyTotalLen1
            // 
            this.pnlWhyTotalLen1.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyTotalLen1.Controls.Add(this.lblWhyTotalLen1);
            this.pnlWhyTotalLen1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyTotalLen1.Name = "pnlWhyTotalLen1";
            this.pnlWhyTotalLen1.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyTotalLen1.Visible = false;
            // 
            // lblWhyTotalLen1
            // 
            this.lblWhyTotalLen1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyTotalLen1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyTotalLen1.ForeColor = System.Drawing.Color.White;
            this.lblWhyTotalLen1.Location = new System.Drawing.Point(0, 0);
            this.lblWhyTotalLen1.Name = "lblWhyTotalLen1";
            this.lblWhyTotalLen1.Size = new System.Drawing.Size(280, 24);
            this.lblWhyTotalLen1.Text = "_Lunghezza totale troppo alta";
            this.lblWhyTotalLen1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyNumber1
            // 
            this.pnlWhyNumber1.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyNumber1.Controls.Add(this.lblWhyNumber1);
            this.pnlWhyNumber1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyNumber1.Name = "pnlWhyNumber1";
            this.pnlWhyNumber1.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyNumber1.Visible = false;
            // 
            // lblWhyNumber1
            // 
            this.lblWhyNumber1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyNumber1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyNumber1.ForeColor = System.Drawing.Color.White;
            this.lblWhyNumber1.Location = new System.Drawing.Point(0, 0);
            this.lblWhyNumber1.Name = "lblWhyNumber1";
            this.lblWhyNumber1.Size = new System.Drawing.Size(280, 24);
            this.lblWhyNumber1.Text = "_Numero fori troppo alto";
            this.lblWhyNumber1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlEx1
            // 
            this.pnlEx1.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlEx1.Controls.Add(this.lblEx1);
            this.pnlEx1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlEx1.Name = "pnlEx1";
            this.pnlEx1.Size = new System.Drawing.Size(280, 24);
            this.pnlEx1.Visible = false;
            // 
            // lblEx1
            // 
            this.lblEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEx1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblEx1.ForeColor = System.Drawing.Color.White;
            this.lblEx1.Location = new System.Drawing.Point(0, 0);
            this.lblEx1.Name = "lblEx1";
            this.lblEx1.Size = new System.Drawing.Size(280, 24);
            this.lblEx1.Text = "_Scarico troppo lungo";
            this.lblEx1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlD2Info
            // 
            this.pnlD2Info.BackColor = System.Drawing.Color.White;
            this.pnlD2Info.Controls.Add(this.lblD2Title);
            this.pnlD2Info.Controls.Add(this.lbl2Cap0);
            this.pnlD2Info.Controls.Add(this.lblInfoTFlow2);
            this.pnlD2Info.Controls.Add(this.lbl2Cap1);
            this.pnlD2Info.Controls.Add(this.lblIMedia2);
            this.pnlD2Info.Controls.Add(this.lbl2Cap2);
            this.pnlD2Info.Controls.Add(this.lblVariazione2);
            this.pnlD2Info.Controls.Add(this.lbl2Cap3);
            this.pnlD2Info.Controls.Add(this.lblMaxTime2);
            this.pnlD2Info.Controls.Add(this.lbl2Cap4);
            this.pnlD2Info.Controls.Add(this.lblInfoTDistance2);
            this.pnlD2Info.Controls.Add(this.lbl2Cap5);
            this.pnlD2Info.Controls.Add(this.lblCalcClass2);
            this.pnlD2Info.Controls.Add(this.lbl2Cap6);
            this.pnlD2Info.Controls.Add(this.lblClassHoleCalc2);
            this.pnlD2Info.Controls.Add(this.flpWhyList2);
            this.pnlD2Info.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlD2Info.Location = new System.Drawing.Point(980, 150);
            this.pnlD2Info.Name = "pnlD2Info";
            this.pnlD2Info.Size = new System.Drawing.Size(300, 566);
            // 
            // lblD2Title
            // 
            this.lblD2Title.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblD2Title.ForeColor = System.Drawing.Color.Black;
            this.lblD2Title.Location = new System.Drawing.Point(10, 8);
            this.lblD2Title.Name = "lblD2Title";
            this.lblD2Title.Size = new System.Drawing.Size(280, 20);
            this.lblD2Title.Text = "_detector2";
            // 
            // lbl2Cap0
            // 
            this.lbl2Cap0.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl2Cap0.ForeColor = System.Drawing.Color.DimGray;
            this.lbl2Cap0.Location = new System.Drawing.Point(10, 34);
            this.lbl2Cap0.Name = "lbl2Cap0";
            this.lbl2Cap0.Size = new System.Drawing.Size(130, 18);
            this.lbl2Cap0.Text = "_Portata totale:";
            // 
            // lblInfoTFlow2
            // 
            this.lblInfoTFlow2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblInfoTFlow2.ForeColor = System.Drawing.Color.Black;
            this.lblInfoTFlow2.Location = new System.Drawing.Point(140, 34);
            this.lblInfoTFlow2.Name = "lblInfoTFlow2";
            this.lblInfoTFlow2.Size = new System.Drawing.Size(155, 18);
            this.lblInfoTFlow2.Text = "";
            // 
            // lbl2Cap1
            // 
            this.lbl2Cap1.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl2Cap1.ForeColor = System.Drawing.Color.DimGray;
            this.lbl2Cap1.Location = new System.Drawing.Point(10, 56);
            this.lbl2Cap1.Name = "lbl2Cap1";
            this.lbl2Cap1.Size = new System.Drawing.Size(130, 18);
            this.lbl2Cap1.Text = "_Media:";
            // 
            // lblIMedia2
            // 
            this.lblIMedia2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblIMedia2.ForeColor = System.Drawing.Color.Black;
            this.lblIMedia2.Location = new System.Drawing.Point(140, 56);
            this.lblIMedia2.Name = "lblIMedia2";
            this.lblIMedia2.Size = new System.Drawing.Size(155, 18);
            this.lblIMedia2.Text = "";
            // 
            // lbl2Cap2
            // 
            this.lbl2Cap2.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl2Cap2.ForeColor = System.Drawing.Color.DimGray;
            this.lbl2Cap2.Location = new System.Drawing.Point(10, 78);
            this.lbl2Cap2.Name = "lbl2Cap2";
            this.lbl2Cap2.Size = new System.Drawing.Size(130, 18);
            this.lbl2Cap2.Text = "_Bilanciamento:";
            // 
            // lblVariazione2
            // 
            this.lblVariazione2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblVariazione2.ForeColor = System.Drawing.Color.Black;
            this.lblVariazione2.Location = new System.Drawing.Point(140, 78);
            this.lblVariazione2.Name = "lblVariazione2";
            this.lblVariazione2.Size = new System.Drawing.Size(155, 18);
            this.lblVariazione2.Text = "";
            // 
            // lbl2Cap3
            // 
            this.lbl2Cap3.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl2Cap3.ForeColor = System.Drawing.Color.DimGray;
            this.lbl2Cap3.Location = new System.Drawing.Point(10, 100);
            this.lbl2Cap3.Name = "lbl2Cap3";
            this.lbl2Cap3.Size = new System.Drawing.Size(130, 18);
            this.lbl2Cap3.Text = "_Tempo Massimo:";
            // 
            // lblMaxTime2
            // 
            this.lblMaxTime2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblMaxTime2.ForeColor = System.Drawing.Color.Black;
            this.lblMaxTime2.Location = new System.Drawing.Point(140, 100);
            this.lblMaxTime2.Name = "lblMaxTime2";
            this.lblMaxTime2.Size = new System.Drawing.Size(155, 18);
            this.lblMaxTime2.Text = "";
            // 
            // lbl2Cap4
            // 
            this.lbl2Cap4.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl2Cap4.ForeColor = System.Drawing.Color.DimGray;
            this.lbl2Cap4.Location = new System.Drawing.Point(10, 122);
            this.lbl2Cap4.Name = "lbl2Cap4";
            this.lbl2Cap4.Size = new System.Drawing.Size(130, 18);
            this.lbl2Cap4.Text = "_Lunghezza Totale:";
            // 
            // lblInfoTDistance2
            // 
            this.lblInfoTDistance2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblInfoTDistance2.ForeColor = System.Drawing.Color.Black;
            this.lblInfoTDistance2.Location = new System.Drawing.Point(140, 122);
            this.lblInfoTDistance2.Name = "lblInfoTDistance2";
            this.lblInfoTDistance2.Size = new System.Drawing.Size(155, 18);
            this.lblInfoTDistance2.Text = "";
            // 
            // lbl2Cap5
            // 
            this.lbl2Cap5.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl2Cap5.ForeColor = System.Drawing.Color.DimGray;
            this.lbl2Cap5.Location = new System.Drawing.Point(10, 144);
            this.lbl2Cap5.Name = "lbl2Cap5";
            this.lbl2Cap5.Size = new System.Drawing.Size(130, 18);
            this.lbl2Cap5.Text = "_Classe";
            // 
            // lblCalcClass2
            // 
            this.lblCalcClass2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblCalcClass2.ForeColor = System.Drawing.Color.Black;
            this.lblCalcClass2.Location = new System.Drawing.Point(140, 144);
            this.lblCalcClass2.Name = "lblCalcClass2";
            this.lblCalcClass2.Size = new System.Drawing.Size(155, 18);
            this.lblCalcClass2.Text = "";
            // 
            // lbl2Cap6
            // 
            this.lbl2Cap6.Font = new System.Drawing.Font("Arial", 8F);
            this.lbl2Cap6.ForeColor = System.Drawing.Color.DimGray;
            this.lbl2Cap6.Location = new System.Drawing.Point(10, 166);
            this.lbl2Cap6.Name = "lbl2Cap6";
            this.lbl2Cap6.Size = new System.Drawing.Size(130, 18);
            this.lbl2Cap6.Text = "_Numero Fori in Classe:";
            // 
            // lblClassHoleCalc2
            // 
            this.lblClassHoleCalc2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblClassHoleCalc2.ForeColor = System.Drawing.Color.Black;
            this.lblClassHoleCalc2.Location = new System.Drawing.Point(140, 166);
            this.lblClassHoleCalc2.Name = "lblClassHoleCalc2";
            this.lblClassHoleCalc2.Size = new System.Drawing.Size(155, 18);
            this.lblClassHoleCalc2.Text = "";
            // 
            // flpWhyList2
            // 
            this.flpWhyList2.Controls.Add(this.pnlOK2);
            this.flpWhyList2.Controls.Add(this.pnlWhyBalancing2);
            this.flpWhyList2.Controls.Add(this.pnlWhyTime2);
            this.flpWhyList2.Controls.Add(this.pnlWhySens2);
            this.flpWhyList2.Controls.Add(this.pnlWhyFlow2);
            this.flpWhyList2.Controls.Add(this.pnlWhyFlowHi2);
            this.flpWhyList2.Controls.Add(this.pnlWhyDist2);
            this.flpWhyList2.Controls.Add(this.pnlWhyTotalLen2);
            this.flpWhyList2.Controls.Add(this.pnlWhyNumber2);
            this.flpWhyList2.Controls.Add(this.pnlEx2);
            this.flpWhyList2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpWhyList2.Location = new System.Drawing.Point(10, 194);
            this.flpWhyList2.Name = "flpWhyList2";
            this.flpWhyList2.Size = new System.Drawing.Size(285, 367);
            this.flpWhyList2.WrapContents = false;
            // 
            // pnlOK2
            // 
            this.pnlOK2.BackColor = System.Drawing.Color.SeaGreen;
            this.pnlOK2.Controls.Add(this.lblOK2);
            this.pnlOK2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlOK2.Name = "pnlOK2";
            this.pnlOK2.Size = new System.Drawing.Size(280, 24);
            this.pnlOK2.Visible = false;
            // 
            // lblOK2
            // 
            this.lblOK2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOK2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblOK2.ForeColor = System.Drawing.Color.White;
            this.lblOK2.Location = new System.Drawing.Point(0, 0);
            this.lblOK2.Name = "lblOK2";
            this.lblOK2.Size = new System.Drawing.Size(280, 24);
            this.lblOK2.Text = "_Sensore in Classe";
            this.lblOK2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyBalancing2
            // 
            this.pnlWhyBalancing2.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyBalancing2.Controls.Add(this.lblWhyBalancing2);
            this.pnlWhyBalancing2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyBalancing2.Name = "pnlWhyBalancing2";
            this.pnlWhyBalancing2.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyBalancing2.Visible = false;
            // 
            // lblWhyBalancing2
            // 
            this.lblWhyBalancing2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyBalancing2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyBalancing2.ForeColor = System.Drawing.Color.White;
            this.lblWhyBalancing2.Location = new System.Drawing.Point(0, 0);
            this.lblWhyBalancing2.Name = "lblWhyBalancing2";
            this.lblWhyBalancing2.Size = new System.Drawing.Size(280, 24);
            this.lblWhyBalancing2.Text = "_Bilanciamento troppo basso";
            this.lblWhyBalancing2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyTime2
            // 
            this.pnlWhyTime2.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyTime2.Controls.Add(this.lblWhyTime2);
            this.pnlWhyTime2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyTime2.Name = "pnlWhyTime2";
            this.pnlWhyTime2.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyTime2.Visible = false;
            // 
            // lblWhyTime2
            // 
            this.lblWhyTime2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyTime2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyTime2.ForeColor = System.Drawing.Color.White;
            this.lblWhyTime2.Location = new System.Drawing.Point(0, 0);
            this.lblWhyTime2.Name = "lblWhyTime2";
            this.lblWhyTime2.Size = new System.Drawing.Size(280, 24);
            this.lblWhyTime2.Text = "_Tempo di transito troppo alto";
            this.lblWhyTime2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhySens2
            // 
            this.pnlWhySens2.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhySens2.Controls.Add(this.lblWhySens2);
            this.pnlWhySens2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhySens2.Name = "pnlWhySens2";
            this.pnlWhySens2.Size = new System.Drawing.Size(280, 24);
            this.pnlWhySens2.Visible = false;
            // 
            // lblWhySens2
            // 
            this.lblWhySens2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhySens2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhySens2.ForeColor = System.Drawing.Color.White;
            this.lblWhySens2.Location = new System.Drawing.Point(0, 0);
            this.lblWhySens2.Name = "lblWhySens2";
            this.lblWhySens2.Size = new System.Drawing.Size(280, 24);
            this.lblWhySens2.Text = "_Sensibilità troppo alta";
            this.lblWhySens2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyFlow2
            // 
            this.pnlWhyFlow2.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyFlow2.Controls.Add(this.lblWhyFlow2);
            this.pnlWhyFlow2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyFlow2.Name = "pnlWhyFlow2";
            this.pnlWhyFlow2.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyFlow2.Visible = false;
            // 
            // lblWhyFlow2
            // 
            this.lblWhyFlow2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyFlow2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyFlow2.ForeColor = System.Drawing.Color.White;
            this.lblWhyFlow2.Location = new System.Drawing.Point(0, 0);
            this.lblWhyFlow2.Name = "lblWhyFlow2";
            this.lblWhyFlow2.Size = new System.Drawing.Size(280, 24);
            this.lblWhyFlow2.Text = "_Portata totale troppo bassa";
            this.lblWhyFlow2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyFlowHi2
            // 
            this.pnlWhyFlowHi2.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyFlowHi2.Controls.Add(this.lblWhyFlowHi2);
            this.pnlWhyFlowHi2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyFlowHi2.Name = "pnlWhyFlowHi2";
            this.pnlWhyFlowHi2.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyFlowHi2.Visible = false;
            // 
            // lblWhyFlowHi2
            // 
            this.lblWhyFlowHi2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyFlowHi2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyFlowHi2.ForeColor = System.Drawing.Color.White;
            this.lblWhyFlowHi2.Location = new System.Drawing.Point(0, 0);
            this.lblWhyFlowHi2.Name = "lblWhyFlowHi2";
            this.lblWhyFlowHi2.Size = new System.Drawing.Size(280, 24);
            this.lblWhyFlowHi2.Text = "_Flusso troppo alto";
            this.lblWhyFlowHi2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyDist2
            // 
            this.pnlWhyDist2.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyDist2.Controls.Add(this.lblWhyDist2);
            this.pnlWhyDist2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyDist2.Name = "pnlWhyDist2";
            this.pnlWhyDist2.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyDist2.Visible = false;
            // 
            // lblWhyDist2
            // 
            this.lblWhyDist2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyDist2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyDist2.ForeColor = System.Drawing.Color.White;
            this.lblWhyDist2.Location = new System.Drawing.Point(0, 0);
            this.lblWhyDist2.Name = "lblWhyDist2";
            this.lblWhyDist2.Size = new System.Drawing.Size(280, 24);
            this.lblWhyDist2.Text = "_Distanza troppo alta";
            this.lblWhyDist2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyTotalLen2
            // 
            this.pnlWhyTotalLen2.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyTotalLen2.Controls.Add(this.lblWhyTotalLen2);
            this.pnlWhyTotalLen2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyTotalLen2.Name = "pnlWhyTotalLen2";
            this.pnlWhyTotalLen2.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyTotalLen2.Visible = false;
            // 
            // lblWhyTotalLen2
            // 
            this.lblWhyTotalLen2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyTotalLen2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyTotalLen2.ForeColor = System.Drawing.Color.White;
            this.lblWhyTotalLen2.Location = new System.Drawing.Point(0, 0);
            this.lblWhyTotalLen2.Name = "lblWhyTotalLen2";
            this.lblWhyTotalLen2.Size = new System.Drawing.Size(280, 24);
            this.lblWhyTotalLen2.Text = "_Lunghezza totale troppo alta";
            this.lblWhyTotalLen2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWhyNumber2
            // 
            this.pnlWhyNumber2.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlWhyNumber2.Controls.Add(this.lblWhyNumber2);
            this.pnlWhyNumber2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlWhyNumber2.Name = "pnlWhyNumber2";
            this.pnlWhyNumber2.Size = new System.Drawing.Size(280, 24);
            this.pnlWhyNumber2.Visible = false;
            // 
            // lblWhyNumber2
            // 
            this.lblWhyNumber2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWhyNumber2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblWhyNumber2.ForeColor = System.Drawing.Color.White;
            this.lblWhyNumber2.Location = new System.Drawing.Point(0, 0);
            this.lblWhyNumber2.Name = "lblWhyNumber2";
            this.lblWhyNumber2.Size = new System.Drawing.Size(280, 24);
            this.lblWhyNumber2.Text = "_Numero fori troppo alto";
            this.lblWhyNumber2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlEx2
            // 
            this.pnlEx2.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlEx2.Controls.Add(this.lblEx2);
            this.pnlEx2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.pnlEx2.Name = "pnlEx2";
            this.pnlEx2.Size = new System.Drawing.Size(280, 24);
            this.pnlEx2.Visible = false;
            // 
            // lblEx2
            // 
            this.lblEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEx2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblEx2.ForeColor = System.Drawing.Color.White;
            this.lblEx2.Location = new System.Drawing.Point(0, 0);
            this.lblEx2.Name = "lblEx2";
            this.lblEx2.Size = new System.Drawing.Size(280, 24);
            this.lblEx2.Text = "_Scarico troppo lungo";
            this.lblEx2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlGeneralInfo
            // 
            this.pnlGeneralInfo.BackColor = System.Drawing.Color.White;
            this.pnlGeneralInfo.Controls.Add(this.pnlAlertOK);
            this.pnlGeneralInfo.Controls.Add(this.pnlAlertTime);
            this.pnlGeneralInfo.Controls.Add(this.pnlAlertSens);
            this.pnlGeneralInfo.Controls.Add(this.pnlAlertFlow);
            this.pnlGeneralInfo.Controls.Add(this.pnlAlertBalancing);
            this.pnlGeneralInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGeneralInfo.Location = new System.Drawing.Point(0, 116);
            this.pnlGeneralInfo.Name = "pnlGeneralInfo";
            this.pnlGeneralInfo.Size = new System.Drawing.Size(1280, 34);
            // 
            // pnlAlertOK
            // 
            this.pnlAlertOK.BackColor = System.Drawing.Color.SeaGreen;
            this.pnlAlertOK.Controls.Add(this.lblAlertOK);
            this.pnlAlertOK.Location = new System.Drawing.Point(5, 4);
            this.pnlAlertOK.Name = "pnlAlertOK";
            this.pnlAlertOK.Size = new System.Drawing.Size(245, 26);
            this.pnlAlertOK.Visible = false;
            // 
            // lblAlertOK
            // 
            this.lblAlertOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlertOK.Font = new System.Drawing.Font("Arial", 9F);
            this.lblAlertOK.ForeColor = System.Drawing.Color.White;
            this.lblAlertOK.Location = new System.Drawing.Point(0, 0);
            this.lblAlertOK.Name = "lblAlertOK";
            this.lblAlertOK.Size = new System.Drawing.Size(245, 26);
            this.lblAlertOK.Text = "_Sensore in Classe";
            this.lblAlertOK.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlAlertTime
            // 
            this.pnlAlertTime.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlAlertTime.Controls.Add(this.lblAlertTime);
            this.pnlAlertTime.Location = new System.Drawing.Point(255, 4);
            this.pnlAlertTime.Name = "pnlAlertTime";
            this.pnlAlertTime.Size = new System.Drawing.Size(245, 26);
            this.pnlAlertTime.Visible = false;
            // 
            // lblAlertTime
            // 
            this.lblAlertTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlertTime.Font = new System.Drawing.Font("Arial", 9F);
            this.lblAlertTime.ForeColor = System.Drawing.Color.White;
            this.lblAlertTime.Location = new System.Drawing.Point(0, 0);
            this.lblAlertTime.Name = "lblAlertTime";
            this.lblAlertTime.Size = new System.Drawing.Size(245, 26);
            this.lblAlertTime.Text = "_Tempo di transito troppo alto";
            this.lblAlertTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlAlertSens
            // 
            this.pnlAlertSens.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlAlertSens.Controls.Add(this.lblAlertSens);
            this.pnlAlertSens.Location = new System.Drawing.Point(505, 4);
            this.pnlAlertSens.Name = "pnlAlertSens";
            this.pnlAlertSens.Size = new System.Drawing.Size(245, 26);
            this.pnlAlertSens.Visible = false;
            // 
            // lblAlertSens
            // 
            this.lblAlertSens.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlertSens.Font = new System.Drawing.Font("Arial", 9F);
            this.lblAlertSens.ForeColor = System.Drawing.Color.White;
            this.lblAlertSens.Location = new System.Drawing.Point(0, 0);
            this.lblAlertSens.Name = "lblAlertSens";
            this.lblAlertSens.Size = new System.Drawing.Size(245, 26);
            this.lblAlertSens.Text = "_Sensibilità troppo alta";
            this.lblAlertSens.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlAlertFlow
            // 
            this.pnlAlertFlow.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlAlertFlow.Controls.Add(this.lblAlertFlow);
            this.pnlAlertFlow.Location = new System.Drawing.Point(755, 4);
            this.pnlAlertFlow.Name = "pnlAlertFlow";
            this.pnlAlertFlow.Size = new System.Drawing.Size(245, 26);
            this.pnlAlertFlow.Visible = false;
            // 
            // lblAlertFlow
            // 
            this.lblAlertFlow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlertFlow.Font = new System.Drawing.Font("Arial", 9F);
            this.lblAlertFlow.ForeColor = System.Drawing.Color.White;
            this.lblAlertFlow.Location = new System.Drawing.Point(0, 0);
            this.lblAlertFlow.Name = "lblAlertFlow";
            this.lblAlertFlow.Size = new System.Drawing.Size(245, 26);
            this.lblAlertFlow.Text = "_Flow";
            this.lblAlertFlow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlAlertBalancing
            // 
            this.pnlAlertBalancing.BackColor = System.Drawing.Color.DarkOrange;
            this.pnlAlertBalancing.Controls.Add(this.lblAlertBalancing);
            this.pnlAlertBalancing.Location = new System.Drawing.Point(1005, 4);
            this.pnlAlertBalancing.Name = "pnlAlertBalancing";
            this.pnlAlertBalancing.Size = new System.Drawing.Size(245, 26);
            this.pnlAlertBalancing.Visible = false;
            // 
            // lblAlertBalancing
            // 
            this.lblAlertBalancing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlertBalancing.Font = new System.Drawing.Font("Arial", 9F);
            this.lblAlertBalancing.ForeColor = System.Drawing.Color.White;
            this.lblAlertBalancing.Location = new System.Drawing.Point(0, 0);
            this.lblAlertBalancing.Name = "lblAlertBalancing";
            this.lblAlertBalancing.Size = new System.Drawing.Size(245, 26);
            this.lblAlertBalancing.Text = "_Bilanciamento troppo basso";
            this.lblAlertBalancing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlOption
            // 
            this.pnlOption.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlOption.Controls.Add(this.lblRpmTitle);
            this.pnlOption.Controls.Add(this.cbCurve);
            this.pnlOption.Controls.Add(this.lblDiaTitle);
            this.pnlOption.Controls.Add(this.nudDia);
            this.pnlOption.Controls.Add(this.lblTimeTitle);
            this.pnlOption.Controls.Add(this.nudTime);
            this.pnlOption.Controls.Add(this.btnLockSettings);
            this.pnlOption.Controls.Add(this.lblTempTitle);
            this.pnlOption.Controls.Add(this.txtTemp);
            this.pnlOption.Controls.Add(this.lblAltTitle);
            this.pnlOption.Controls.Add(this.txtAlt);
            this.pnlOption.Controls.Add(this.lblHpaTitle);
            this.pnlOption.Controls.Add(this.txtHpa);
            this.pnlOption.Controls.Add(this.cbKappa);
            this.pnlOption.Controls.Add(this.lblClasse);
            this.pnlOption.Controls.Add(this.lblD1ClassTitle);
            this.pnlOption.Controls.Add(this.cbD1class);
            this.pnlOption.Controls.Add(this.cbD1sens);
            this.pnlOption.Controls.Add(this.lblRealSens1);
            this.pnlOption.Controls.Add(this.lblD2ClassTitle);
            this.pnlOption.Controls.Add(this.cbD2class);
            this.pnlOption.Controls.Add(this.cbD2sens);
            this.pnlOption.Controls.Add(this.lblRealSens2);
            this.pnlOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlOption.Location = new System.Drawing.Point(0, 0);
            this.pnlOption.Name = "pnlOption";
            this.pnlOption.Size = new System.Drawing.Size(1280, 116);
            this.pnlOption.Visible = false;
            // 
            // lblRpmTitle
            // 
            this.lblRpmTitle.Font = new System.Drawing.Font("Arial", 8F);
            this.lblRpmTitle.ForeColor = System.Drawing.Color.DimGray;
            this.lblRpmTitle.Location = new System.Drawing.Point(10, 8);
            this.lblRpmTitle.Name = "lblRpmTitle";
            this.lblRpmTitle.Size = new System.Drawing.Size(100, 18);
            this.lblRpmTitle.Text = "_RPM";
            // 
            // cbCurve
            // 
            this.cbCurve.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCurve.Font = new System.Drawing.Font("Arial", 9F);
            this.cbCurve.FormattingEnabled = true;
            this.cbCurve.Location = new System.Drawing.Point(10, 28);
            this.cbCurve.Name = "cbCurve";
            this.cbCurve.Size = new System.Drawing.Size(100, 23);
            this.cbCurve.SelectedIndexChanged += new System.EventHandler(this.cbOption_SelectedIndexChanged);
            // 
            // lblDiaTitle
            // 
            this.lblDiaTitle.Font = new System.Drawing.Font("Arial", 8F);
            this.lblDiaTitle.ForeColor = System.Drawing.Color.DimGray;
            this.lblDiaTitle.Location = new System.Drawing.Point(120, 8);
            this.lblDiaTitle.Name = "lblDiaTitle";
            this.lblDiaTitle.Size = new System.Drawing.Size(90, 18);
            this.lblDiaTitle.Text = "_DiametroTubo";
            // 
            // nudDia
            // 
            this.nudDia.Font = new System.Drawing.Font("Arial", 9F);
            this.nudDia.Location = new System.Drawing.Point(120, 28);
            this.nudDia.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudDia.Name = "nudDia";
            this.nudDia.Size = new System.Drawing.Size(70, 22);
            this.nudDia.Tag = "L-DIA";
            this.nudDia.Value = new decimal(new int[] { 21, 0, 0, 0 });
            this.nudDia.ValueChanged += new System.EventHandler(this.nudDia_ValueChanged);
            // 
            // lblTimeTitle
            // 
            this.lblTimeTitle.Font = new System.Drawing.Font("Arial", 8F);
            this.lblTimeTitle.ForeColor = System.Drawing.Color.DimGray;
            this.lblTimeTitle.Location = new System.Drawing.Point(220, 8);
            this.lblTimeTitle.Name = "lblTimeTitle";
            this.lblTimeTitle.Size = new System.Drawing.Size(110, 18);
            this.lblTimeTitle.Text = "_Tempo Massimo:";
            // 
            // nudTime
            // 
            this.nudTime.Enabled = false;
            this.nudTime.Font = new System.Drawing.Font("Arial", 9F);
            this.nudTime.Location = new System.Drawing.Point(220, 28);
            this.nudTime.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.nudTime.Name = "nudTime";
            this.nudTime.Size = new System.Drawing.Size(70, 22);
            this.nudTime.Tag = "L-TIME";
            this.nudTime.Value = new decimal(new int[] { 85, 0, 0, 0 });
            this.nudTime.ValueChanged += new System.EventHandler(this.nudDia_ValueChanged);
            // 
            // btnLockSettings
            // 
            this.btnLockSettings.BackgroundImage = global::PipeStudio.Properties.Resources.button_LOCK;
            this.btnLockSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnLockSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLockSettings.Location = new System.Drawing.Point(295, 26);
            this.btnLockSettings.Name = "btnLockSettings";
            this.btnLockSettings.Size = new System.Drawing.Size(26, 26);
            this.btnLockSettings.UseVisualStyleBackColor = true;
            this.btnLockSettings.Click += new System.EventHandler(this.btnLockSettings_Click);
            // 
            // lblTempTitle
            // 
            this.lblTempTitle.Font = new System.Drawing.Font("Arial", 8F);
            this.lblTempTitle.ForeColor = System.Drawing.Color.DimGray;
            this.lblTempTitle.Location = new System.Drawing.Point(340, 8);
            this.lblTempTitle.Name = "lblTempTitle";
            this.lblTempTitle.Size = new System.Drawing.Size(120, 18);
            this.lblTempTitle.Text = "_Temperature (°C)";
            // 
            // txtTemp
            // 
            this.txtTemp.Font = new System.Drawing.Font("Arial", 9F);
            this.txtTemp.Location = new System.Drawing.Point(340, 28);
            this.txtTemp.Name = "txtTemp";
            this.txtTemp.Size = new System.Drawing.Size(80, 22);
            this.txtTemp.Tag = "L-TEMP";
            this.txtTemp.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lblAltTitle
            // 
            this.lblAltTitle.Font = new System.Drawing.Font("Arial", 8F);
            this.lblAltTitle.ForeColor = System.Drawing.Color.DimGray;
            this.lblAltTitle.Location = new System.Drawing.Point(470, 8);
            this.lblAltTitle.Name = "lblAltTitle";
            this.lblAltTitle.Size = new System.Drawing.Size(120, 18);
            this.lblAltTitle.Text = "_Altitudine (m)";
            // 
            // txtAlt
            // 
            this.txtAlt.Font = new System.Drawing.Font("Arial", 9F);
            this.txtAlt.Location = new System.Drawing.Point(470, 28);
            this.txtAlt.Name = "txtAlt";
            this.txtAlt.Size = new System.Drawing.Size(80, 22);
            this.txtAlt.Tag = "L-ALT";
            this.txtAlt.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lblHpaTitle
            // 
            this.lblHpaTitle.Font = new System.Drawing.Font("Arial", 8F);
            this.lblHpaTitle.ForeColor = System.Drawing.Color.DimGray;
            this.lblHpaTitle.Location = new System.Drawing.Point(600, 8);
            this.lblHpaTitle.Name = "lblHpaTitle";
            this.lblHpaTitle.Size = new System.Drawing.Size(120, 18);
            this.lblHpaTitle.Text = "_Pressione (hPa)";
            // 
            // txtHpa
            // 
            this.txtHpa.Font = new System.Drawing.Font("Arial", 9F);
            this.txtHpa.Location = new System.Drawing.Point(600, 28);
            this.txtHpa.Name = "txtHpa";
            this.txtHpa.Size = new System.Drawing.Size(80, 22);
            this.txtHpa.Tag = "L-HPA";
            this.txtHpa.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // cbKappa
            // 
            this.cbKappa.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKappa.Checked = true;
            this.cbKappa.Font = new System.Drawing.Font("Arial", 9F);
            this.cbKappa.Location = new System.Drawing.Point(730, 28);
            this.cbKappa.Name = "cbKappa";
            this.cbKappa.Size = new System.Drawing.Size(60, 22);
            this.cbKappa.Text = "K";
            this.cbKappa.CheckedChanged += new System.EventHandler(this.cbKappa_CheckedChanged);
            // 
            // lblClasse
            // 
            this.lblClasse.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblClasse.ForeColor = System.Drawing.Color.DimGray;
            this.lblClasse.Location = new System.Drawing.Point(10, 62);
            this.lblClasse.Name = "lblClasse";
            this.lblClasse.Size = new System.Drawing.Size(340, 18);
            this.lblClasse.Text = "_Classe Sensore:";
            // 
            // lblD1ClassTitle
            // 
            this.lblD1ClassTitle.Font = new System.Drawing.Font("Arial", 9F);
            this.lblD1ClassTitle.ForeColor = System.Drawing.Color.Black;
            this.lblD1ClassTitle.Location = new System.Drawing.Point(10, 86);
            this.lblD1ClassTitle.Name = "lblD1ClassTitle";
            this.lblD1ClassTitle.Size = new System.Drawing.Size(90, 20);
            this.lblD1ClassTitle.Text = "_detector1";
            // 
            // cbD1class
            // 
            this.cbD1class.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbD1class.Font = new System.Drawing.Font("Arial", 9F);
            this.cbD1class.FormattingEnabled = true;
            this.cbD1class.Location = new System.Drawing.Point(105, 84);
            this.cbD1class.Name = "cbD1class";
            this.cbD1class.Size = new System.Drawing.Size(80, 23);
            this.cbD1class.SelectedIndexChanged += new System.EventHandler(this.cbOption_SelectedIndexChanged);
            // 
            // cbD1sens
            // 
            this.cbD1sens.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbD1sens.Enabled = false;
            this.cbD1sens.Font = new System.Drawing.Font("Arial", 9F);
            this.cbD1sens.FormattingEnabled = true;
            this.cbD1sens.Location = new System.Drawing.Point(190, 84);
            this.cbD1sens.Name = "cbD1sens";
            this.cbD1sens.Size = new System.Drawing.Size(70, 23);
            // 
            // lblRealSens1
            // 
            this.lblRealSens1.Font = new System.Drawing.Font("Arial", 9F);
            this.lblRealSens1.ForeColor = System.Drawing.Color.Black;
            this.lblRealSens1.Location = new System.Drawing.Point(265, 86);
            this.lblRealSens1.Name = "lblRealSens1";
            this.lblRealSens1.Size = new System.Drawing.Size(150, 20);
            this.lblRealSens1.Text = "";
            // 
            // lblD2ClassTitle
            // 
            this.lblD2ClassTitle.Font = new System.Drawing.Font("Arial", 9F);
            this.lblD2ClassTitle.ForeColor = System.Drawing.Color.Black;
            this.lblD2ClassTitle.Location = new System.Drawing.Point(470, 86);
            this.lblD2ClassTitle.Name = "lblD2ClassTitle";
            this.lblD2ClassTitle.Size = new System.Drawing.Size(90, 20);
            this.lblD2ClassTitle.Text = "_detector2";
            // 
            // cbD2class
            // 
            this.cbD2class.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbD2class.Font = new System.Drawing.Font("Arial", 9F);
            this.cbD2class.FormattingEnabled = true;
            this.cbD2class.Location = new System.Drawing.Point(565, 84);
            this.cbD2class.Name = "cbD2class";
            this.cbD2class.Size = new System.Drawing.Size(80, 23);
            this.cbD2class.SelectedIndexChanged += new System.EventHandler(this.cbOption_SelectedIndexChanged);
            // 
            // cbD2sens
            // 
            this.cbD2sens.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbD2sens.Enabled = false;
            this.cbD2sens.Font = new System.Drawing.Font("Arial", 9F);
            this.cbD2sens.FormattingEnabled = true;
            this.cbD2sens.Location = new System.Drawing.Point(650, 84);
            this.cbD2sens.Name = "cbD2sens";
            this.cbD2sens.Size = new System.Drawing.Size(70, 23);
            // 
            // lblRealSens2
            // 
            this.lblRealSens2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblRealSens2.ForeColor = System.Drawing.Color.Black;
            this.lblRealSens2.Location = new System.Drawing.Point(725, 86);
            this.lblRealSens2.Name = "lblRealSens2";
            this.lblRealSens2.Size = new System.Drawing.Size(150, 20);
            this.lblRealSens2.Text = "";
            // 
            // FormCalcolo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlTop);
            this.Name = "FormCalcolo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = PipeFunction.GET_String("_Flow calculator");
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCalcolo_FormClosed);
            this.Load += new System.EventHandler(this.FormCalcolo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgResults2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgResults1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTime)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlIcon.ResumeLayout(false);
            this.flpHoleList2.ResumeLayout(false);
            this.flpHoleList1.ResumeLayout(false);
            this.pnlDebug.ResumeLayout(false);
            this.pnlD1Info.ResumeLayout(false);
            this.flpWhyList1.ResumeLayout(false);
            this.pnlOK1.ResumeLayout(false);
            this.pnlWhyBalancing1.ResumeLayout(false);
            this.pnlWhyTime1.ResumeLayout(false);
            this.pnlWhySens1.ResumeLayout(false);
            this.pnlWhyFlow1.ResumeLayout(false);
            this.pnlWhyFlowHi1.ResumeLayout(false);
            this.pnlWhyDist1.ResumeLayout(false);
            this.pnlWhyTotalLen1.ResumeLayout(false);
            this.pnlWhyNumber1.ResumeLayout(false);
            this.pnlEx1.ResumeLayout(false);
            this.pnlD2Info.ResumeLayout(false);
            this.flpWhyList2.ResumeLayout(false);
            this.pnlOK2.ResumeLayout(false);
            this.pnlWhyBalancing2.ResumeLayout(false);
            this.pnlWhyTime2.ResumeLayout(false);
            this.pnlWhySens2.ResumeLayout(false);
            this.pnlWhyFlow2.ResumeLayout(false);
            this.pnlWhyFlowHi2.ResumeLayout(false);
            this.pnlWhyDist2.ResumeLayout(false);
            this.pnlWhyTotalLen2.ResumeLayout(false);
            this.pnlWhyNumber2.ResumeLayout(false);
            this.pnlEx2.ResumeLayout(false);
            this.pnlGeneralInfo.ResumeLayout(false);
            this.pnlAlertOK.ResumeLayout(false);
            this.pnlAlertTime.ResumeLayout(false);
            this.pnlAlertSens.ResumeLayout(false);
            this.pnlAlertFlow.ResumeLayout(false);
            this.pnlAlertBalancing.ResumeLayout(false);
            this.pnlOption.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnCalc;
        private System.Windows.Forms.Button btnLockSettings;
        private System.Windows.Forms.Button btnOption;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnTableGrid;
        private System.Windows.Forms.Button btnView;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox cbKappa;
        private System.Windows.Forms.ComboBox cbAction;
        private System.Windows.Forms.ComboBox cbCurve;
        private System.Windows.Forms.ComboBox cbD1class;
        private System.Windows.Forms.ComboBox cbD1sens;
        private System.Windows.Forms.ComboBox cbD2class;
        private System.Windows.Forms.ComboBox cbD2sens;
        private System.Windows.Forms.ComboBox cbSensor;
        private System.Windows.Forms.DataGridView dgResults1;
        private System.Windows.Forms.DataGridView dgResults2;
        private System.Windows.Forms.FlowLayoutPanel flpHoleList1;
        private System.Windows.Forms.FlowLayoutPanel flpHoleList2;
        private System.Windows.Forms.FlowLayoutPanel flpWhyList1;
        private System.Windows.Forms.FlowLayoutPanel flpWhyList2;
        private System.Windows.Forms.Label lbl1Cap0;
        private System.Windows.Forms.Label lbl1Cap1;
        private System.Windows.Forms.Label lbl1Cap2;
        private System.Windows.Forms.Label lbl1Cap3;
        private System.Windows.Forms.Label lbl1Cap4;
        private System.Windows.Forms.Label lbl1Cap5;
        private System.Windows.Forms.Label lbl2Cap0;
        private System.Windows.Forms.Label lbl2Cap1;
        private System.Windows.Forms.Label lbl2Cap2;
        private System.Windows.Forms.Label lbl2Cap3;
        private System.Windows.Forms.Label lbl2Cap4;
        private System.Windows.Forms.Label lbl2Cap5;
        private System.Windows.Forms.Label lbl2Cap6;
        private System.Windows.Forms.Label lblActionTitle;
        private System.Windows.Forms.Label lblAlertBalancing;
        private System.Windows.Forms.Label lblAlertFlow;
        private System.Windows.Forms.Label lblAlertOK;
        private System.Windows.Forms.Label lblAlertSens;
        private System.Windows.Forms.Label lblAlertTime;
        private System.Windows.Forms.Label lblAltTitle;
        private System.Windows.Forms.Label lblCalcClass1;
        private System.Windows.Forms.Label lblCalcClass2;
        private System.Windows.Forms.Label lblClassHoleCalc1;
        private System.Windows.Forms.Label lblClassHoleCalc2;
        private System.Windows.Forms.Label lblClasse;
        private System.Windows.Forms.Label lblCurrentClass;
        private System.Windows.Forms.Label lblCurrentStatus;
        private System.Windows.Forms.Label lblD1ClassTitle;
        private System.Windows.Forms.Label lblD1Title;
        private System.Windows.Forms.Label lblD2ClassTitle;
        private System.Windows.Forms.Label lblD2Title;
        private System.Windows.Forms.Label lblDiaTitle;
        private System.Windows.Forms.Label lblEx1;
        private System.Windows.Forms.Label lblEx2;
        private System.Windows.Forms.Label lblHoleCountLabel;
        private System.Windows.Forms.Label lblHpaTitle;
        private System.Windows.Forms.Label lblIMedia1;
        private System.Windows.Forms.Label lblIMedia2;
        private System.Windows.Forms.Label lblInfoTDistance1;
        private System.Windows.Forms.Label lblInfoTDistance2;
        private System.Windows.Forms.Label lblInfoTFlow1;
        private System.Windows.Forms.Label lblInfoTFlow2;
        private System.Windows.Forms.Label lblMSG;
        private System.Windows.Forms.Label lblMaxTime1;
        private System.Windows.Forms.Label lblMaxTime2;
        private System.Windows.Forms.Label lblOK1;
        private System.Windows.Forms.Label lblOK2;
        private System.Windows.Forms.Label lblOptSensor;
        private System.Windows.Forms.Label lblRealSens1;
        private System.Windows.Forms.Label lblRealSens2;
        private System.Windows.Forms.Label lblRpmTitle;
        private System.Windows.Forms.Label lblSensorTitle;
        private System.Windows.Forms.Label lblTempTitle;
        private System.Windows.Forms.Label lblTimeTitle;
        private System.Windows.Forms.Label lblVariazione1;
        private System.Windows.Forms.Label lblVariazione2;
        private System.Windows.Forms.Label lblWhyBalancing1;
        private System.Windows.Forms.Label lblWhyBalancing2;
        private System.Windows.Forms.Label lblWhyDist1;
        private System.Windows.Forms.Label lblWhyDist2;
        private System.Windows.Forms.Label lblWhyFlow1;
        private System.Windows.Forms.Label lblWhyFlow2;
        private System.Windows.Forms.Label lblWhyFlowHi1;
        private System.Windows.Forms.Label lblWhyFlowHi2;
        private System.Windows.Forms.Label lblWhyNumber1;
        private System.Windows.Forms.Label lblWhyNumber2;
        private System.Windows.Forms.Label lblWhySens1;
        private System.Windows.Forms.Label lblWhySens2;
        private System.Windows.Forms.Label lblWhyTime1;
        private System.Windows.Forms.Label lblWhyTime2;
        private System.Windows.Forms.Label lblWhyTotalLen1;
        private System.Windows.Forms.Label lblWhyTotalLen2;
        private System.Windows.Forms.NumericUpDown nudDia;
        private System.Windows.Forms.NumericUpDown nudTime;
        private System.Windows.Forms.Panel pnlAlertBalancing;
        private System.Windows.Forms.Panel pnlAlertFlow;
        private System.Windows.Forms.Panel pnlAlertOK;
        private System.Windows.Forms.Panel pnlAlertSens;
        private System.Windows.Forms.Panel pnlAlertTime;
        private System.Windows.Forms.Panel pnlD1Info;
        private System.Windows.Forms.Panel pnlD2Info;
        private System.Windows.Forms.Panel pnlDebug;
        private System.Windows.Forms.Panel pnlEx1;
        private System.Windows.Forms.Panel pnlEx2;
        private System.Windows.Forms.Panel pnlGeneralInfo;
        private System.Windows.Forms.Panel pnlIcon;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlOK1;
        private System.Windows.Forms.Panel pnlOK2;
        private System.Windows.Forms.Panel pnlOption;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlWhyBalancing1;
        private System.Windows.Forms.Panel pnlWhyBalancing2;
        private System.Windows.Forms.Panel pnlWhyDist1;
        private System.Windows.Forms.Panel pnlWhyDist2;
        private System.Windows.Forms.Panel pnlWhyFlow1;
        private System.Windows.Forms.Panel pnlWhyFlow2;
        private System.Windows.Forms.Panel pnlWhyFlowHi1;
        private System.Windows.Forms.Panel pnlWhyFlowHi2;
        private System.Windows.Forms.Panel pnlWhyNumber1;
        private System.Windows.Forms.Panel pnlWhyNumber2;
        private System.Windows.Forms.Panel pnlWhySens1;
        private System.Windows.Forms.Panel pnlWhySens2;
        private System.Windows.Forms.Panel pnlWhyTime1;
        private System.Windows.Forms.Panel pnlWhyTime2;
        private System.Windows.Forms.Panel pnlWhyTotalLen1;
        private System.Windows.Forms.Panel pnlWhyTotalLen2;
        private System.Windows.Forms.TextBox txtAlt;
        private System.Windows.Forms.TextBox txtHpa;
        private System.Windows.Forms.TextBox txtTemp;
    }
}
