/*
 * Shows imported layers as a checklist and reports visibility as name-to-bool maps compared
 * without regard to case. An optional callback gets a live preview on each check change, but only
 * after the form is shown and never during bulk updates. The guards for this are the flags
 * suppressPreview and previewEnabled. The starting map is kept so Cancel can restore it and send
 * it back through the callback. OK reads the final state from the list.
 */
using PipeStudio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace PipeStudio
{
    public sealed partial class FormDialogLayers : Form
    {
        private readonly Action<Dictionary<string, bool>> previewChanged;
        /// <summary>
        /// The state from the last RefreshLayers; Cancel restores it and sends it back.
        /// </summary>
        private Dictionary<string, bool> originalLayerVisibility;
        /// <summary>
        /// Set during bulk changes so each ItemChecked raised along the way does not send its own
        /// preview.
        /// </summary>
        private bool suppressPreview;
        /// <summary>
        /// False until Shown or a refresh while visible, so no preview fires while the dialog is
        /// being built.
        /// </summary>
        private bool previewEnabled;

        public Dictionary<string, bool> LayerVisibility { get; private set; }

        public FormDialogLayers(IEnumerable<KeyValuePair<string, bool>> layers, Action<Dictionary<string, bool>> previewChanged = null)
        {
            this.previewChanged = previewChanged;
            InitializeComponent();
            RefreshLayers(layers);
        }

        private static Dictionary<string, bool> NormalizeLayers(IEnumerable<KeyValuePair<string, bool>> layers)
        {
            // Keys are case-insensitive and later duplicates win: "Wall"=true then "WALL"=false
            // leaves one entry, false. A null key becomes the empty string.
            Dictionary<string, bool> normalized = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, bool> layer in layers ?? Enumerable.Empty<KeyValuePair<string, bool>>())
            {
                normalized[layer.Key ?? string.Empty] = layer.Value;
            }

            return normalized;
        }

        private void LoadLayers(IEnumerable<KeyValuePair<string, bool>> layers)
        {
            suppressPreview = true;
            lvLayers.BeginUpdate();
            lvLayers.Items.Clear();

            foreach (KeyValuePair<string, bool> layer in layers ?? Enumerable.Empty<KeyValuePair<string, bool>>())
            {
                // The label is a display name, but Tag keeps the raw key so results map back to
                // the caller's names.
                ListViewItem item = new ListViewItem(PipeStatic.GetImportedLayerDisplayName(layer.Key))
                {
                    Checked = layer.Value,
                    Tag = layer.Key ?? string.Empty
                };
                lvLayers.Items.Add(item);
            }

            lvLayers.EndUpdate();
            suppressPreview = false;
            UpdateListState();
            // Sizes the single column at once, without waiting for a resize event.
            lvLayers_Resize(this, EventArgs.Empty);
        }

        public void RefreshLayers(IEnumerable<KeyValuePair<string, bool>> layers)
        {
            previewEnabled = false;
            originalLayerVisibility = NormalizeLayers(layers);
            LayerVisibility = new Dictionary<string, bool>(originalLayerVisibility, StringComparer.OrdinalIgnoreCase);
            LoadLayers(LayerVisibility);
            // From the constructor the handle does not exist yet, so this stays false until Shown
            // sets it.
            previewEnabled = IsHandleCreated && Visible;
        }

        private Dictionary<string, bool> ReadCurrentLayerVisibility()
        {
            Dictionary<string, bool> result = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (ListViewItem item in lvLayers.Items)
            {
                if (item == null) continue;

                string key = item.Tag as string ?? string.Empty;
                result[key] = item.Checked;
            }

            return result;
        }

        private void UpdateListState()
        {
            bool hasItems = lvLayers.Items.Count > 0;
            lblEmpty.Visible = !hasItems;
            lvLayers.Visible = hasItems;
            btnSelectAll.Enabled = hasItems;
            btnDeselectAll.Enabled = hasItems;
        }

        private void PushPreview()
        {
            if (suppressPreview || !previewEnabled) return;

            LayerVisibility = ReadCurrentLayerVisibility();
            // Sends a copy, so the callback cannot change LayerVisibility.
            previewChanged?.Invoke(new Dictionary<string, bool>(LayerVisibility, StringComparer.OrdinalIgnoreCase));
        }

        private void SetAllItemsChecked(bool isChecked)
        {
            if (lvLayers.Items.Count == 0) return;

            // Checking items one by one would send one preview per item; this sends a single
            // preview at the end.
            suppressPreview = true;
            try
            {
                foreach (ListViewItem item in lvLayers.Items)
                {
                    item.Checked = isChecked;
                }
            }
            finally
            {
                // Resetting in finally keeps previews from staying off if setting an item throws.
                suppressPreview = false;
            }

            PushPreview();
        }

        private void FormDialogLayers_Load(object sender, EventArgs e)
        {
            PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(pnlMain), RAM_Globale.Instance.Dictionary);
            this.Text = PipeFunction.GET_String(this.Text);
            colLayer.Text = PipeFunction.GET_String(colLayer.Text);

            UpdateListState();

            if (lvLayers.Items.Count > 0)
            {
                lvLayers.Items[0].Selected = true;
            }
        }

        private void FormDialogLayers_Shown(object sender, EventArgs e)
        {
            previewEnabled = true;
        }

        private void lvLayers_Resize(object sender, EventArgs e)
        {
            // The column fills the list less 4 pixels, but never less than 120: a width of 300
            // gives 296, and 100 gives 120.
            colLayer.Width = Math.Max(120, lvLayers.ClientSize.Width - 4);
        }

        private void lvLayers_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            PushPreview();
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            SetAllItemsChecked(true);
        }

        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            SetAllItemsChecked(false);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            LayerVisibility = ReadCurrentLayerVisibility();
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            LayerVisibility = new Dictionary<string, bool>(originalLayerVisibility, StringComparer.OrdinalIgnoreCase);
            // Sends the original state back so a live preview is undone.
            previewChanged?.Invoke(new Dictionary<string, bool>(originalLayerVisibility, StringComparer.OrdinalIgnoreCase));
            Close();
        }
    }
}
