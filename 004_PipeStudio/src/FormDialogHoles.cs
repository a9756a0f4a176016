/*
 * Shows a modal dialog that asks how to place holes or capillaries along a pipe, either as a hole
 * count or as a spacing distance, and exposes the choice through the Result properties. The
 * constructor converts the pipe length and coverage radius to metres and derives a suggested
 * spacing. UpdateUI then rebuilds the visible controls, the nudValue range and a suggested value
 * for the current mode, and refreshes the preview image and text. Option changes call UpdateUI,
 * while value edits only refresh the preview text. btnOk_Click copies control state into the
 * Result properties and closes with OK, unless the pipe is shorter than 0.2 m.
 */
using PipeStudio.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    public class FormDialogHoles : Form
    {
        /// <summary>
        /// Pipe length in metres; used for spacing previews and for the 0.2 m minimum checked in
        /// GetMaxHoleCount and btnOk_Click.
        /// </summary>
        private readonly double _pipeLengthM;
        /// <summary>
        /// Pipe length less a 0.1 m margin, never negative; caps the distance input and the maximum
        /// hole count.
        /// </summary>
        private readonly double _pipeLengthUsefulM;
        private readonly double _coverageRadiusM;
        /// <summary>
        /// Spacing derived from the coverage radius; drives the default hole count and the default
        /// distance.
        /// </summary>
        private readonly double _suggestedDistanceM;

        private IContainer components;
        private Panel LoginPanel;
        private Button btnOk;
        private Label lblMsg;
        private PictureBox imgDialogLogo;
        private Button btnClose;
        private Panel pnlMain;
        private Button button1;
        private Button button2;
        private Button btnCancel;
        private Label lblLabel1;
        private Panel panel2;
        private NumericUpDown nudValue;
        private RadioButton rbNumber;
        private RadioButton rbLen;
        private Panel panelInsertType;
        private RadioButton rbCapillary;
        private RadioButton rbHole;
        private RadioButton radioButtonAlignCenter;
        private RadioButton radioButtonAlignEnd;
        private RadioButton radioButtonAlignStart;
        private CheckBox cbEquidistanti;
        private Label lblPreview;
        private Panel panel1;
        private Panel pnlPreview;
        private Label lblInsertion;
        private Label lblCapillaryLength;
        private NumericUpDown nudCapillaryLength;
        private Label lblPreviewValue;
        private Label label3;
        private Label label2;
        private Label lblType;
        private Label label4;
        private Label lblUM;

        /// <summary>
        /// btnOk_Click fills all of these; ResultCapillaryLengthM is also refreshed by UpdateUI.
        /// </summary>
        public HoleDialogMode ResultMode { get; private set; }
        public HoleNumberLayout ResultNumberLayout { get; private set; }
        public HoleDistanceAlign ResultDistanceAlign { get; private set; }
        public HoleInsertType ResultInsertType { get; private set; }
        /// <summary>
        /// Zero in distance mode, just as ResultDistanceM is zero in number mode.
        /// </summary>
        public int ResultHoleCount { get; private set; }
        public double ResultDistanceM { get; private set; }
        public double ResultCapillaryLengthM { get; private set; }
        public FormDialogHoles(string text, int current, int len, int radius)
        {
            InitializeComponent();


            // Parametri pipe e fori
            _pipeLengthM = len / 100.0; // lunghezza pipe in metri
            // Math.Max keeps pipes shorter than 0.1 m from producing a negative range.
            _pipeLengthUsefulM = Math.Max(0, _pipeLengthM - 0.1); // lunghezza utile
            _coverageRadiusM = radius / 100.0; // raggio copertura foro
            // Example: radius 50 gives 0.5 m, and 0.5 × √2 × 1.95 ≈ 1.379, rounded to 1.38 m.
            _suggestedDistanceM = Math.Round(_coverageRadiusM * Math.Sqrt(2) * 1.95, 2); // distanza suggerita

            // The fields must already be set here, because checking these controls fires their
            // CheckedChanged handlers, which run UpdateUI and read them.
            rbNumber.Checked = true;
            rbHole.Checked = true;
            cbEquidistanti.Checked = true;
            radioButtonAlignCenter.Checked = true;

            // Translates the texts of the controls inside LoginPanel; lblLabel1 is assigned
            // afterwards, so the caller's title replaces any translated text.
            PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(LoginPanel), RAM_Globale.Instance.Dictionary);


            lblLabel1.Text = text;

            nudValue.Minimum = 1;
            nudValue.DecimalPlaces = 0;
            nudValue.Increment = 1;

            // Runs UpdateUI once more with every option set, so the final state doesn't depend on
            // which handlers fired above.
            UpdateUI();


        }
        /// <summary>
        /// In number mode the checkbox picks between two images; in distance mode the alignment
        /// buttons decide, with the centered image as fallback.
        /// </summary>
        private void UpdatePreviewImage()
        {
            try
            {
                if (rbNumber.Checked)
                {
                    if (cbEquidistanti.Checked)
                        pnlPreview.BackgroundImage = Resources.add_hole_equi;
                    else
                        pnlPreview.BackgroundImage = Resources.add_hole_centered;
                }
                else
                {
                    if (radioButtonAlignStart.Checked)
                        pnlPreview.BackgroundImage = Resources.add_hole_start;

                    else if (radioButtonAlignEnd.Checked)
                        pnlPreview.BackgroundImage = Resources.add_hole_end;
                    else
                        pnlPreview.BackgroundImage = Resources.add_hole_centered;

                }

                pnlPreview.BackgroundImageLayout = ImageLayout.Zoom;
            }
            catch
            {
                // If a resource can't be loaded, the preview is left empty instead of the
                // exception reaching the event that triggered the refresh.
                pnlPreview.BackgroundImage = null;
            }
        }
        /// <summary>
        /// Each call resets nudValue's range and overwrites its value with the suggestion, so
        /// changing any option discards a value the user typed.
        /// </summary>
        private void UpdateUI()
        {
            bool useNumber = rbNumber.Checked;
      cbEquidistanti.Visible = useNumber;
       lblUM.Visible = !useNumber;
            lblInsertion.Text = useNumber ? rbNumber.Text : rbLen.Text;
            lblInsertion.Text += ":";

            // ALIGN
            radioButtonAlignStart.Visible = !useNumber;
            radioButtonAlignCenter.Visible = !useNumber;
            radioButtonAlignEnd.Visible = !useNumber;

            // TYPE
            var iscapillary = rbCapillary.Checked;
            lblCapillaryLength.Visible = iscapillary;
            nudCapillaryLength.Visible = iscapillary;
            // Keeps ResultCapillaryLengthM in step with the control; btnOk_Click reads it again on
            // confirm.
            ResultCapillaryLengthM = (double)nudCapillaryLength.Value;


            UpdatePreviewImage();

            if (useNumber)
            {
                nudValue.DecimalPlaces = 0;
                nudValue.Increment = 1;

                int suggestedHoleCount = GetSuggestedHoleCount(cbEquidistanti.Checked);
                int maxHoles = GetMaxHoleCount();

                // GetMaxHoleCount returns 0 for pipes under 0.2 m; raising it to 1 keeps Maximum
                // at or above Minimum.
                if (maxHoles < 1)
                    maxHoles = 1;

                nudValue.Minimum = 1;
                nudValue.Maximum = maxHoles;
                // Assigning Value fires nudValue_ValueChanged, which already updates the preview;
                // the preview text is then set again below.
                nudValue.Value = ClampDecimal(suggestedHoleCount, nudValue.Minimum, nudValue.Maximum);

                lblPreview.Text = PipeFunction.GET_String("_Spacing") + ":";

                lblPreviewValue.Text = BuildPreviewByNumber((int)nudValue.Value, cbEquidistanti.Checked);
            }
            else
            {
                nudValue.DecimalPlaces = 2;
                nudValue.Increment = (decimal)0.10;

                decimal min = (decimal)0.10;
                // The 0.10 floor keeps Maximum at or above Minimum when the useful length is under
                // 0.1 m.
                decimal max = (decimal)Math.Max(0.10, _pipeLengthUsefulM);

                nudValue.Minimum = min;
                nudValue.Maximum = max;

                // The default is the suggested spacing, clamped into the range: 1.38 m on a 1 m
                // pipe becomes 0.90.
                decimal value = (decimal)_suggestedDistanceM;
                value = ClampDecimal(value, nudValue.Minimum, nudValue.Maximum);

                nudValue.Value = value;

                lblPreview.Text = PipeFunction.GET_String("_Number of holes") + ":";
                lblPreviewValue.Text = BuildPreviewByDistance((double)nudValue.Value, GetCurrentAlign());
            }
            lblCapillaryLength.Text = PipeFunction.GET_String("_Lunghezza") + ":";


        }

        /// <summary>
        /// Center is the fallback when neither start nor end is checked.
        /// </summary>
        private HoleDistanceAlign GetCurrentAlign()
        {
            if (radioButtonAlignStart.Checked)
                return HoleDistanceAlign.Start;

            if (radioButtonAlignEnd.Checked)
                return HoleDistanceAlign.End;

            return HoleDistanceAlign.Center;
        }

        /// <summary>
        /// Example with a 3 m pipe and 1.38 m spacing: 3/1.38 ≈ 2.17, whose ceiling is 3; the
        /// centered branch subtracts one and gives 2. Results below 1 become 1, and a non-positive
        /// spacing returns 1 before any division.
        /// </summary>
        private int GetSuggestedHoleCount(bool centered)
        {

            if (_suggestedDistanceM <= 0) return 1;

            if (centered)
            {
                int count = (int)Math.Ceiling(_pipeLengthM / _suggestedDistanceM) - 1;
                return Math.Max(1, count);
            }
            else
            {
                int count = (int)Math.Ceiling(_pipeLengthM / _suggestedDistanceM);
                return Math.Max(1, count);
            }
        }
        /// <summary>
        /// Allows one hole per 0.1 m of useful length, at least one; pipes under 0.2 m get 0, which
        /// UpdateUI raises to 1.
        /// </summary>
        private int GetMaxHoleCount()
        {

            if (_pipeLengthM < 0.2)
                return 0;

            return Math.Max(1, (int)Math.Floor(_pipeLengthUsefulM / 0.1));
        }

        /// <summary>
        /// Centered splits the pipe into count + 1 gaps, so 2 holes on 3 m give 1.00 m. Otherwise
        /// each hole gets length / count, with half a gap at each end.
        /// </summary>
        private string BuildPreviewByNumber(int holeCount, bool centered)
        {
            if (holeCount <= 0)
                return string.Empty;

            if (centered)
            {
                double spacing = _pipeLengthM / (holeCount + 1);
                return spacing.ToString("N2") + " m";
            }

            double equalSpacing = _pipeLengthM / holeCount;
            double firstLast = equalSpacing / 2.0;

            // The last end gap is what remains after the first gap and the inner gaps; for 3 holes
            // on 3 m: 3 − (0.5 + 2 × 1) = 0.5, shown as "1.00 m   [0.50 | ... | 0.50]".
            double firstLastActual = _pipeLengthM - (firstLast + ((holeCount - 1) * equalSpacing));

            return equalSpacing.ToString("N2") + " m   [" +
                   firstLast.ToString("N2") + " | ... | " +
                   firstLastActual.ToString("N2") + "]";
        }

        /// <summary>
        /// Counts how many holes a spacing fits into the pipe less 0.1 m, with Center adding one to
        /// the Start/End count. Example: on a 3 m pipe, a 1.38 m spacing gives 2.9/1.38 ≈ 2.10, so
        /// 2 for Start or End and 3 for Center.
        /// </summary>
        private string BuildPreviewByDistance(double distance, HoleDistanceAlign align)
        {

            if (distance <= 0) return string.Empty;

            // Not floored at zero like _pipeLengthUsefulM; a negative result still ends as a count
            // of 1 below.
            double usefulLength = _pipeLengthM - 0.1;
            int count = 0;

            switch (align)
            {
                case HoleDistanceAlign.Start:
                    count = (int)Math.Floor(usefulLength / distance);
                    break;
                case HoleDistanceAlign.Center:
                    count = (int)Math.Floor(usefulLength / distance) + 1;
                    break;
                case HoleDistanceAlign.End:
                    count = (int)Math.Floor(usefulLength / distance);
                    break;
            }

            if (count < 1)
                count = 1;

            return count.ToString();
        }

        private decimal ClampDecimal(decimal value, decimal min, decimal max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }



        /// <summary>
        /// Shared by btnCancel and the title-bar button button1; no Result property changes.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Same 0.2 m threshold as GetMaxHoleCount; the dialog shows a message and stays open
            // with no result set.
            if (_pipeLengthM < 0.2)
            {
                var dlg = new FormDialogMessage(PipeFunction.GET_String("_The selected pipe is too short to add holes."), PipeEnum.AlertDialogType.ASK);
                dlg.ShowDialog();
                return;
            }
            ResultMode = rbNumber.Checked ? HoleDialogMode.ByNumber : HoleDialogMode.ByDistance;
            ResultInsertType = rbCapillary.Checked ? HoleInsertType.Capillary : HoleInsertType.Hole;
            ResultCapillaryLengthM = (double)nudCapillaryLength.Value;

            if (ResultMode == HoleDialogMode.ByNumber)
            {
                ResultHoleCount = (int)nudValue.Value;
                // A checked checkbox maps to EquallySpaced, an unchecked one to Centered.
                ResultNumberLayout = cbEquidistanti.Checked ? HoleNumberLayout.EquallySpaced : HoleNumberLayout.Centered;
                // Fields that don't apply to the chosen mode are reset to fixed values.
                ResultDistanceAlign = HoleDistanceAlign.Center;
                ResultDistanceM = 0;
            }
            else
            {
                ResultDistanceM = (double)nudValue.Value;
                ResultDistanceAlign = GetCurrentAlign();
                ResultNumberLayout = HoleNumberLayout.Centered;
                ResultHoleCount = 0;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// A radio button raises CheckedChanged both when it gets checked and when it loses the
        /// check, so a mode switch runs UpdateUI twice on the same final state.
        /// </summary>
        private void rbLen_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void rbNumber_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// The checkbox only matters in number mode, so distance mode skips the rebuild.
        /// </summary>
        private void cbEquidistanti_CheckedChanged(object sender, EventArgs e)
        {
            if (rbNumber.Checked)
                UpdateUI();
        }

        /// <summary>
        /// Alignment only matters in distance mode; the two handlers below use the same guard.
        /// </summary>
        private void radioButtonAlignCenter_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLen.Checked)
                UpdateUI();
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLen.Checked)
                UpdateUI();

        }

        private void radioButtonAlignStart_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLen.Checked)
                UpdateUI();

        }

        /// <summary>
        /// Only the preview text is refreshed, leaving range and value alone, so a typed value
        /// isn't replaced as UpdateUI would do.
        /// </summary>
        private void nudValue_ValueChanged(object sender, EventArgs e)
        {
            if (rbNumber.Checked)
                lblPreviewValue.Text = BuildPreviewByNumber((int)nudValue.Value, cbEquidistanti.Checked);
            else
                lblPreviewValue.Text = BuildPreviewByDistance((double)nudValue.Value, GetCurrentAlign());
        }

  /// <summary>
  /// Runs UpdateUI so the capillary length input appears only when capillaries are selected.
  /// </summary>
  private void InsertType_CheckedChanged(object sender, EventArgs e)
  {
   UpdateUI();
  }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Several values set here, such as rbLen being checked and nudValue's range and step, are
        /// replaced by the constructor and UpdateUI. The event hooks attached here are why the
        /// constructor's Checked assignments already run handlers.
        /// </summary>
        private void InitializeComponent()
        {
            LoginPanel = new Panel();
            pnlMain = new Panel();
            lblPreviewValue = new Label();
            lblCapillaryLength = new Label();
            nudCapillaryLength = new NumericUpDown();
            lblInsertion = new Label();
            pnlPreview = new Panel();
            panel1 = new Panel();
            rbNumber = new RadioButton();
            rbLen = new RadioButton();
            panelInsertType = new Panel();
            rbCapillary = new RadioButton();
            rbHole = new RadioButton();
            lblPreview = new Label();
            cbEquidistanti = new CheckBox();
            radioButtonAlignCenter = new RadioButton();
            radioButtonAlignEnd = new RadioButton();
            radioButtonAlignStart = new RadioButton();
            nudValue = new NumericUpDown();
            button2 = new Button();
            btnCancel = new Button();
            lblLabel1 = new Label();
            panel2 = new Panel();
            button1 = new Button();
            btnOk = new Button();
            lblMsg = new Label();
            imgDialogLogo = new PictureBox();
            btnClose = new Button();
            lblType = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            lblUM = new Label();
            LoginPanel.SuspendLayout();
            pnlMain.SuspendLayout();
            ((ISupportInitialize)nudCapillaryLength).BeginInit();
            panel1.SuspendLayout();
            panelInsertType.SuspendLayout();
            ((ISupportInitialize)nudValue).BeginInit();
            panel2.SuspendLayout();
            ((ISupportInitialize)imgDialogLogo).BeginInit();
            SuspendLayout();
            //
            // LoginPanel
            //
            LoginPanel.BackColor = Color.White;
            LoginPanel.BorderStyle = BorderStyle.FixedSingle;
            LoginPanel.Controls.Add(pnlMain);
            LoginPanel.Controls.Add(btnOk);
            LoginPanel.Controls.Add(lblMsg);
            LoginPanel.Controls.Add(imgDialogLogo);
            LoginPanel.Controls.Add(btnClose);
            LoginPanel.Location = new Point(9, 10);
            LoginPanel.Margin = new Padding(2);
            LoginPanel.Name = "LoginPanel";
            LoginPanel.Size = new Size(344, 332);
            LoginPanel.TabIndex = 1;
            //
            // pnlMain
            //
            pnlMain.BackColor = Color.White;
            pnlMain.BorderStyle = BorderStyle.FixedSingle;
            pnlMain.Controls.Add(lblUM);
            pnlMain.Controls.Add(label4);
            pnlMain.Controls.Add(label3);
            pnlMain.Controls.Add(label2);
            pnlMain.Controls.Add(lblType);
            pnlMain.Controls.Add(lblPreviewValue);
            pnlMain.Controls.Add(lblCapillaryLength);
            pnlMain.Controls.Add(nudCapillaryLength);
            pnlMain.Controls.Add(lblInsertion);
            pnlMain.Controls.Add(pnlPreview);
            pnlMain.Controls.Add(panel1);
            pnlMain.Controls.Add(panelInsertType);
            pnlMain.Controls.Add(lblPreview);
            pnlMain.Controls.Add(cbEquidistanti);
            pnlMain.Controls.Add(radioButtonAlignCenter);
            pnlMain.Controls.Add(radioButtonAlignEnd);
            pnlMain.Controls.Add(radioButtonAlignStart);
            pnlMain.Controls.Add(nudValue);
            pnlMain.Controls.Add(button2);
            pnlMain.Controls.Add(btnCancel);
            pnlMain.Controls.Add(lblLabel1);
            pnlMain.Controls.Add(panel2);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.ForeColor = Color.Black;
            pnlMain.Location = new Point(0, 0);
            pnlMain.Margin = new Padding(2);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(342, 330);
            pnlMain.TabIndex = 16;
            //
            // lblPreviewValue
            //
            lblPreviewValue.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblPreviewValue.ForeColor = SystemColors.ControlDarkDark;
            lblPreviewValue.Location = new Point(140, 237);
            lblPreviewValue.Margin = new Padding(2, 0, 2, 0);
            lblPreviewValue.Name = "lblPreviewValue";
            lblPreviewValue.Size = new Size(193, 18);
            lblPreviewValue.TabIndex = 541;
            lblPreviewValue.Text = "_request";
            lblPreviewValue.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lblCapillaryLength
            //
            lblCapillaryLength.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblCapillaryLength.ForeColor = SystemColors.ControlDarkDark;
            lblCapillaryLength.Location = new Point(3, 259);
            lblCapillaryLength.Margin = new Padding(2, 0, 2, 0);
            lblCapillaryLength.Name = "lblCapillaryLength";
            lblCapillaryLength.Size = new Size(133, 18);
            lblCapillaryLength.TabIndex = 540;
            lblCapillaryLength.Text = "_LunghezzaCapillare";
            lblCapillaryLength.TextAlign = ContentAlignment.MiddleRight;
            //
            // nudCapillaryLength
            //
            nudCapillaryLength.DecimalPlaces = 2;
            nudCapillaryLength.Font = new Font("Microsoft Sans Serif", 9F);
            nudCapillaryLength.ForeColor = Color.DimGray;
            nudCapillaryLength.Increment = 0.10m;
            nudCapillaryLength.Location = new Point(141, 258);
            nudCapillaryLength.Maximum = 2m;
            nudCapillaryLength.Minimum = 0.25m;
            nudCapillaryLength.Name = "nudCapillaryLength";
            nudCapillaryLength.Size = new Size(147, 21);
            nudCapillaryLength.TabIndex = 539;
            nudCapillaryLength.Tag = "m";
            nudCapillaryLength.Value = 1m;
            //
            // lblInsertion
            //
            lblInsertion.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblInsertion.ForeColor = SystemColors.ControlDarkDark;
            lblInsertion.Location = new Point(3, 216);
            lblInsertion.Margin = new Padding(2, 0, 2, 0);
            lblInsertion.Name = "lblInsertion";
            lblInsertion.Size = new Size(133, 18);
            lblInsertion.TabIndex = 537;
            lblInsertion.Text = "_request";
            lblInsertion.TextAlign = ContentAlignment.MiddleRight;
            //
            // pnlPreview
            //
            pnlPreview.BackgroundImage = Resources.add_hole_centered;
            pnlPreview.BackgroundImageLayout = ImageLayout.Zoom;
            pnlPreview.Location = new Point(46, 165);
            pnlPreview.Name = "pnlPreview";
            pnlPreview.Size = new Size(242, 24);
            pnlPreview.TabIndex = 536;
            //
            // panel1
            //
            panel1.Controls.Add(rbNumber);
            panel1.Controls.Add(rbLen);
            panel1.Location = new Point(3, 94);
            panel1.Name = "panel1";
            panel1.Size = new Size(334, 27);
            panel1.TabIndex = 535;
            //
            // rbNumber
            //
            rbNumber.AutoSize = true;
            rbNumber.Location = new Point(43, 5);
            rbNumber.Name = "rbNumber";
            rbNumber.Size = new Size(108, 17);
            rbNumber.TabIndex = 529;
            rbNumber.Text = "_Number of holes";
            rbNumber.UseVisualStyleBackColor = true;
            rbNumber.CheckedChanged += rbNumber_CheckedChanged;
            //
            // rbLen
            //
            rbLen.AutoSize = true;
            rbLen.Checked = true;
            rbLen.Location = new Point(193, 5);
            rbLen.Name = "rbLen";
            rbLen.Size = new Size(73, 17);
            rbLen.TabIndex = 528;
            rbLen.TabStop = true;
            rbLen.Text = "_Distance";
            rbLen.UseVisualStyleBackColor = true;
            rbLen.CheckedChanged += rbLen_CheckedChanged;
            //
            // panelInsertType
            //
            panelInsertType.Controls.Add(rbCapillary);
            panelInsertType.Controls.Add(rbHole);
            panelInsertType.Location = new Point(3, 51);
            panelInsertType.Name = "panelInsertType";
            panelInsertType.Size = new Size(334, 20);
            panelInsertType.TabIndex = 538;
            //
            // rbCapillary
            //
            rbCapillary.AutoSize = true;
            rbCapillary.Location = new Point(193, 2);
            rbCapillary.Name = "rbCapillary";
            rbCapillary.Size = new Size(67, 17);
            rbCapillary.TabIndex = 1;
            rbCapillary.Text = "_Capillari";
            rbCapillary.UseVisualStyleBackColor = true;
            rbCapillary.CheckedChanged += InsertType_CheckedChanged;
            //
            // rbHole
            //
            rbHole.AutoSize = true;
            rbHole.Checked = true;
            rbHole.Location = new Point(43, 2);
            rbHole.Name = "rbHole";
            rbHole.Size = new Size(53, 17);
            rbHole.TabIndex = 0;
            rbHole.TabStop = true;
            rbHole.Text = "_Hole";
            rbHole.UseVisualStyleBackColor = true;
            rbHole.CheckedChanged += InsertType_CheckedChanged;
            //
            // lblPreview
            //
            lblPreview.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblPreview.ForeColor = SystemColors.ControlDarkDark;
            lblPreview.Location = new Point(3, 237);
            lblPreview.Margin = new Padding(2, 0, 2, 0);
            lblPreview.Name = "lblPreview";
            lblPreview.Size = new Size(133, 18);
            lblPreview.TabIndex = 533;
            lblPreview.Text = "_request";
            lblPreview.TextAlign = ContentAlignment.MiddleRight;
            //
            // cbEquidistanti
            //
            cbEquidistanti.AutoSize = true;
            cbEquidistanti.Location = new Point(46, 145);
            cbEquidistanti.Name = "cbEquidistanti";
            cbEquidistanti.Size = new Size(128, 17);
            cbEquidistanti.TabIndex = 532;
            cbEquidistanti.Text = "_Centered distribution";
            cbEquidistanti.UseVisualStyleBackColor = true;
            cbEquidistanti.CheckedChanged += cbEquidistanti_CheckedChanged;
            //
            // radioButtonAlignCenter
            //
            radioButtonAlignCenter.AutoSize = true;
            radioButtonAlignCenter.Location = new Point(144, 144);
            radioButtonAlignCenter.Name = "radioButtonAlignCenter";
            radioButtonAlignCenter.Size = new Size(87, 17);
            radioButtonAlignCenter.TabIndex = 531;
            radioButtonAlignCenter.TabStop = true;
            radioButtonAlignCenter.Text = "_Align center";
            radioButtonAlignCenter.UseVisualStyleBackColor = true;
            radioButtonAlignCenter.CheckedChanged += radioButtonAlignCenter_CheckedChanged;
            //
            // radioButtonAlignEnd
            //
            radioButtonAlignEnd.AutoSize = true;
            radioButtonAlignEnd.Location = new Point(241, 144);
            radioButtonAlignEnd.Name = "radioButtonAlignEnd";
            radioButtonAlignEnd.Size = new Size(75, 17);
            radioButtonAlignEnd.TabIndex = 531;
            radioButtonAlignEnd.TabStop = true;
            radioButtonAlignEnd.Text = "_Align end";
            radioButtonAlignEnd.UseVisualStyleBackColor = true;
            radioButtonAlignEnd.CheckedChanged += radioButton2_CheckedChanged;
            //
            // radioButtonAlignStart
            //
            radioButtonAlignStart.AutoSize = true;
            radioButtonAlignStart.Location = new Point(46, 144);
            radioButtonAlignStart.Name = "radioButtonAlignStart";
            radioButtonAlignStart.Size = new Size(77, 17);
            radioButtonAlignStart.TabIndex = 530;
            radioButtonAlignStart.TabStop = true;
            radioButtonAlignStart.Text = "_Align start";
            radioButtonAlignStart.UseVisualStyleBackColor = true;
            radioButtonAlignStart.CheckedChanged += radioButtonAlignStart_CheckedChanged;
            //
            // nudValue
            //
            nudValue.DecimalPlaces = 2;
            nudValue.Font = new Font("Microsoft Sans Serif", 9F);
            nudValue.ForeColor = Color.DimGray;
            nudValue.Increment = 10m;
            nudValue.Location = new Point(141, 215);
            nudValue.Maximum = 80m;
            nudValue.Name = "nudValue";
            nudValue.Size = new Size(147, 21);
            nudValue.TabIndex = 527;
            nudValue.Tag = "RPM";
            nudValue.Value = 9m;
            nudValue.ValueChanged += nudValue_ValueChanged;
            //
            // button2
            //
            button2.BackColor = Color.Crimson;
            button2.DialogResult = DialogResult.None;
            button2.FlatStyle = FlatStyle.Flat;
            button2.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button2.ForeColor = Color.White;
            button2.Location = new Point(172, 291);
            button2.Margin = new Padding(2);
            button2.Name = "button2";
            button2.Size = new Size(112, 32);
            button2.TabIndex = 12;
            button2.Text = "_Ok";
            button2.UseVisualStyleBackColor = false;
            button2.Click += btnOk_Click;
            //
            // btnCancel
            //
            btnCancel.BackColor = Color.DimGray;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancel.ForeColor = Color.White;
            btnCancel.Location = new Point(42, 291);
            btnCancel.Margin = new Padding(2);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(112, 32);
            btnCancel.TabIndex = 11;
            btnCancel.Text = "_Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += btnCancel_Click;
            //
            // lblLabel1
            //
            lblLabel1.BackColor = Color.Gainsboro;
            lblLabel1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblLabel1.ForeColor = SystemColors.ControlDarkDark;
            lblLabel1.Location = new Point(6, 2);
            lblLabel1.Margin = new Padding(2, 0, 2, 0);
            lblLabel1.Name = "lblLabel1";
            lblLabel1.Size = new Size(310, 20);
            lblLabel1.TabIndex = 0;
            lblLabel1.Text = "_Add Auto holes ";
            lblLabel1.TextAlign = ContentAlignment.MiddleCenter;
            //
            // panel2
            //
            panel2.BackColor = Color.Gainsboro;
            panel2.BackgroundImageLayout = ImageLayout.Stretch;
            panel2.Controls.Add(button1);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Margin = new Padding(2);
            panel2.Name = "panel2";
            panel2.Size = new Size(340, 25);
            panel2.TabIndex = 14;
            //
            // button1
            //
            button1.BackColor = Color.Gainsboro;
            button1.BackgroundImage = Resources.button_CLOSE;
            button1.BackgroundImageLayout = ImageLayout.Stretch;
            button1.FlatAppearance.BorderSize = 0;
            button1.FlatAppearance.MouseOverBackColor = Color.LightGray;
            button1.FlatStyle = FlatStyle.Flat;
            button1.Location = new Point(319, 2);
            button1.Margin = new Padding(2);
            button1.Name = "button1";
            button1.Size = new Size(19, 20);
            button1.TabIndex = 3;
            button1.UseVisualStyleBackColor = false;
            button1.Click += btnCancel_Click;
            //
            // btnOk
            //
            btnOk.BackColor = Color.Crimson;
            btnOk.FlatStyle = FlatStyle.Flat;
            btnOk.ForeColor = Color.White;
            btnOk.Location = new Point(112, 102);
            btnOk.Margin = new Padding(2);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(112, 32);
            btnOk.TabIndex = 0;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = false;
            btnOk.Click += btnOk_Click;
            //
            // lblMsg
            //
            lblMsg.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblMsg.ForeColor = Color.DimGray;
            lblMsg.Location = new Point(80, 28);
            lblMsg.Margin = new Padding(2, 0, 2, 0);
            lblMsg.Name = "lblMsg";
            lblMsg.Padding = new Padding(8, 0, 8, 0);
            lblMsg.Size = new Size(220, 72);
            lblMsg.TabIndex = 4;
            lblMsg.Text = "label1";
            lblMsg.TextAlign = ContentAlignment.MiddleLeft;
            //
            // imgDialogLogo
            //
            imgDialogLogo.BackgroundImageLayout = ImageLayout.None;
            imgDialogLogo.Location = new Point(38, 40);
            imgDialogLogo.Margin = new Padding(2);
            imgDialogLogo.Name = "imgDialogLogo";
            imgDialogLogo.Padding = new Padding(19, 20, 19, 20);
            imgDialogLogo.Size = new Size(38, 41);
            imgDialogLogo.SizeMode = PictureBoxSizeMode.Zoom;
            imgDialogLogo.TabIndex = 3;
            imgDialogLogo.TabStop = false;
            //
            // btnClose
            //
            btnClose.BackColor = Color.Gainsboro;
            btnClose.BackgroundImage = Resources.button_CLOSE;
            btnClose.BackgroundImageLayout = ImageLayout.Stretch;
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatAppearance.MouseOverBackColor = Color.LightGray;
            btnClose.FlatStyle = FlatStyle.Flat;
            btnClose.ForeColor = Color.Transparent;
            btnClose.Location = new Point(315, 2);
            btnClose.Margin = new Padding(2);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(19, 20);
            btnClose.TabIndex = 2;
            btnClose.UseVisualStyleBackColor = false;
            //
            // lblType
            //
            lblType.AutoSize = true;
            lblType.ForeColor = Color.DimGray;
            lblType.Location = new Point(19, 35);
            lblType.Name = "lblType";
            lblType.Size = new Size(62, 13);
            lblType.TabIndex = 543;
            lblType.Text = "_HoleType:";
            //
            // label2
            //
            label2.AutoSize = true;
            label2.ForeColor = Color.DimGray;
            label2.Location = new Point(19, 78);
            label2.Name = "label2";
            label2.Size = new Size(64, 13);
            label2.TabIndex = 544;
            label2.Text = "_InputType:";
            //
            // label3
            //
            label3.AutoSize = true;
            label3.ForeColor = Color.DimGray;
            label3.Location = new Point(19, 128);
            label3.Name = "label3";
            label3.Size = new Size(39, 13);
            label3.TabIndex = 545;
            label3.Text = "_Align:";
            //
            // label4
            //
            label4.AutoSize = true;
            label4.ForeColor = Color.DimGray;
            label4.Location = new Point(19, 195);
            label4.Name = "label4";
            label4.Size = new Size(43, 13);
            label4.TabIndex = 546;
            label4.Text = "_Value:";
            //
            // lblUM
            //
            lblUM.AutoSize = true;
            lblUM.ForeColor = Color.DimGray;
            lblUM.Location = new Point(290, 219);
            lblUM.Name = "lblUM";
            lblUM.Size = new Size(21, 13);
            lblUM.TabIndex = 547;
            lblUM.Text = "(m)";
            //
            // FormDialogHoles
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(364, 355);
            Controls.Add(LoginPanel);
            FormBorderStyle = FormBorderStyle.None;
            Margin = new Padding(2);
            Name = "FormDialogHoles";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FormDialogMessage";
            LoginPanel.ResumeLayout(false);
            pnlMain.ResumeLayout(false);
            pnlMain.PerformLayout();
            ((ISupportInitialize)nudCapillaryLength).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panelInsertType.ResumeLayout(false);
            panelInsertType.PerformLayout();
            ((ISupportInitialize)nudValue).EndInit();
            panel2.ResumeLayout(false);
            ((ISupportInitialize)imgDialogLogo).EndInit();
            ResumeLayout(false);
        }
 }
}
