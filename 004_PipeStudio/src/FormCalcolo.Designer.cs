namespace PipeStudio
{
    partial class FormCalcolo
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The calculator's layout (its panels, grids, combos and their events) is written by the
        /// flow-calculation issue; until then the form opens empty.
        /// </summary>
        private void InitializeComponent()
        {
        }

        private System.Windows.Forms.Button btnCalc;
        private System.Windows.Forms.Button btnLockSettings;
        private System.Windows.Forms.Button btnOption;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnTableGrid;
        private System.Windows.Forms.Button btnView;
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
        private System.Windows.Forms.Label lblCalcClass1;
        private System.Windows.Forms.Label lblCalcClass2;
        private System.Windows.Forms.Label lblClassHoleCalc1;
        private System.Windows.Forms.Label lblClassHoleCalc2;
        private System.Windows.Forms.Label lblClasse;
        private System.Windows.Forms.Label lblCurrentClass;
        private System.Windows.Forms.Label lblCurrentStatus;
        private System.Windows.Forms.Label lblHoleCountLabel;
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
        private System.Windows.Forms.Label lblVariazione1;
        private System.Windows.Forms.Label lblVariazione2;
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
