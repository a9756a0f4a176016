using devDept.Eyeshot;

using System.Windows.Forms;

namespace devDept.CustomControls
{
    /// <summary>
    /// Lists the layers of an Environment with a check box each; ticking or clearing a box turns
    /// that layer on or off and redraws the environment.
    /// </summary>
    public class LayerListView : ListView
    {
        bool _syncing;

        /// <summary>
        /// The environment whose layers are listed
        /// </summary>
        public Environment Environment { get; set; }

        public LayerListView()
        {
            View = View.Details;
            CheckBoxes = true;
            FullRowSelect = true;
            HeaderStyle = ColumnHeaderStyle.Nonclickable;
            Columns.Add("Layer", 150);
        }

        /// <summary>
        /// Fills the list again from the environment's layers
        /// </summary>
        public void SyncLayers()
        {
            _syncing = true;
            try
            {
                Items.Clear();

                if (Environment == null)
                    return;

                foreach (Layer layer in Environment.Layers)
                {
                    var item = new ListViewItem(layer.Name) { Checked = layer.Visible, ForeColor = layer.Color, Tag = layer.Name };
                    Items.Add(item);
                }
            }
            finally
            {
                _syncing = false;
            }
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);

            if (_syncing || Environment == null)
                return;

            string name = (string)e.Item.Tag;

            if (e.Item.Checked)
                Environment.Layers.TurnOn(name);
            else
                Environment.Layers.TurnOff(name);

            Environment.Invalidate();
        }
    }
}
