/*
 * Shows one bill-of-materials entry for a node type and quantity fixed at construction.
 * StructToForm fills the picture, name and quantity from the PipeStatic lookups. The remove button
 * deletes that accessory type from the current design, then raises Aggiorna. Exceptions are logged
 * rather than rethrown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NLog;

namespace PipeStudio
{
    /// <summary>
    /// One row of the bill of materials: the product picture, its translated name and the
    /// quantity (metres for pipes, pieces otherwise).
    /// </summary>
    public class cfBillingItem : PipeUserControl
    {
        public delegate void EventHandlerUpdateBilling(object sender, EventArgs args);
        /// <summary>
        /// Starting with an empty delegate lets Aggiorna be raised without a null check when
        /// nothing subscribes.
        /// </summary>
        public event EventHandlerUpdateBilling Aggiorna = delegate { };

        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        private readonly PipeEnum.NodeType type;
        private readonly double quantity;

        private PictureBox picProduct;
        private Label lblName;
        private Label lblQuantity;
        private Button btnRemove;

        public cfBillingItem(PipeEnum.NodeType t, double q)
        {
            InitializeComponent();
            type = t;
            quantity = q;
            // This must follow InitializeComponent and the field assignments, because it writes to
            // the controls and reads type and quantity.
            StructToForm();
        }

        public override void StructToForm()
        {
            try
            {
                picProduct.Image = PipeStatic.DicIm_Prodotti.TryGetValue(type, out Bitmap image) ? image : null;
                lblName.Text = PipeStatic.DicSt_Prodotti.TryGetValue(type, out string name) ? PipeFunction.GET_String(name) : type.ToString();
                // Pipes show two decimals plus the length unit, so 12.5 becomes "12.50" followed
                // by PLEN; other items round to whole pieces.
                lblQuantity.Text = (type == PipeEnum.NodeType.N_PVC_PIPE || type == PipeEnum.NodeType.N_FLEX_PIPE)
                    ? quantity.ToString("N2") + PipeStatic.MeUnit.PLEN
                    : quantity.ToString("N0");
                // Accessory types (those FormDialogModule adds to a tree) can be removed from the design.
                btnRemove.Visible = PipeStatic.AccessoryList.Contains(type);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        public override void FormToStruct()
        {
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                RAM_Globale.Instance.Solution.Design.DELETE_AccessoryByCode(type);
                // If the delete throws, this line is skipped and subscribers are not notified.
                Aggiorna(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void InitializeComponent()
        {
            this.picProduct = new PictureBox();
            this.lblName = new Label();
            this.lblQuantity = new Label();
            this.btnRemove = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.picProduct)).BeginInit();
            this.SuspendLayout();
            // 
            // picProduct
            // 
            this.picProduct.BackColor = Color.White;
            this.picProduct.Location = new Point(0, 0);
            this.picProduct.Name = "picProduct";
            this.picProduct.Size = new Size(130, 100);
            this.picProduct.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // lblName
            // 
            this.lblName.Font = new Font("Arial", 9F);
            this.lblName.ForeColor = Color.DimGray;
            this.lblName.Location = new Point(0, 102);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(130, 34);
            this.lblName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblQuantity
            // 
            this.lblQuantity.Font = new Font("Arial", 11F, FontStyle.Bold);
            this.lblQuantity.ForeColor = Color.Crimson;
            this.lblQuantity.Location = new Point(0, 136);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new Size(130, 24);
            this.lblQuantity.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = Color.Crimson;
            this.btnRemove.FlatStyle = FlatStyle.Flat;
            this.btnRemove.ForeColor = Color.White;
            this.btnRemove.Location = new Point(106, 2);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(22, 22);
            this.btnRemove.Text = "X";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // cfBillingItem
            // 
            this.BackColor = Color.WhiteSmoke;
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.picProduct);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblQuantity);
            this.Margin = new Padding(4);
            this.Name = "cfBillingItem";
            this.Size = new Size(130, 162);
            ((System.ComponentModel.ISupportInitialize)(this.picProduct)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
