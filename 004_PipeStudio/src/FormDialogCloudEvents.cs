/*
 * Edits a 32-byte table of per-event flags, where each byte holds two events: even IDs use the low
 * nibble and odd IDs the high nibble. The constructor works on a copy of the caller's table, so
 * nothing changes for the caller unless OK is pressed. Load builds one cfEventMaskItem per event
 * ID from its byte. On OK, FormToStruct rebuilds the public eventMasks from those items. The three
 * header buttons change one flag across every event: they save the item edits into the table,
 * change the bits there, then push the bytes back into the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PipeStudio
{
    public partial class FormDialogCloudEvents : Form
    {
        /// <summary>
        /// Selects the bit within an event's nibble: Mail is bit 0, Push is bit 1, Book is bit 2.
        /// </summary>
        private enum BulkKind
        {
            Mail,
            Push,
            Book
        }
        #region Variables
        /// <summary>
        /// Read by the caller after OK, once FormToStruct has rebuilt it from the items.
        /// </summary>
        public byte[] eventMasks = new byte[32];
        private readonly Dictionary<PipeEnum.RT_EVENTS_ID, cfEventMaskItem> event_list = new();
        /// <summary>
        /// Value the next bulk click will apply; each click applies it, then flips it, so clicks
        /// alternate between setting and clearing.
        /// </summary>
        private bool allMail = true;
        private bool allPush = true;
        private bool allBook = true;
        #endregion

        #region CONSTRUCTOR,ADDED,SHOWN 
        public FormDialogCloudEvents(byte[] eventMasks)
        {
            InitializeComponent();

            // The copy keeps Cancel or Escape from touching the caller's array.
            this.eventMasks = (byte[])eventMasks.Clone();

            ImpostaLingua();

            // Lets the form see keys before the focused child control, so Escape works from
            // anywhere in the dialog.
            this.KeyPreview = true; 
            this.KeyDown += FormDialogCloudEvents_KeyDown;
        }
        #endregion

        #region Metodi di conversione
        /// <summary>
        /// Rebuilds the whole table from the items, so any byte that no listed event maps to comes
        /// out zero.
        /// </summary>
        public void FormToStruct()
        {
            if (eventMasks == null || eventMasks.Length == 0)
                eventMasks = new byte[32];

            // azzera array
            Array.Clear(eventMasks, 0, eventMasks.Length);

            foreach (var kvp in event_list)
            {
                int eventId = (int)kvp.Key;
                // Two events share each byte; for example, IDs 6 and 7 both map to byte 3.
                int pairIndex = eventId >> 1; // 2 eventi per byte

                // IDs of 64 or more fall outside 32 bytes and are skipped.
                if (pairIndex >= 0 && pairIndex < eventMasks.Length)
                {
                    byte newPair = kvp.Value.EventMask;

                    PipeFunction.SetEventMaskNibble(eventMasks, eventId, newPair);
                }
            }
        }
        #endregion

        #region CONTROLLI AL CARICAMENTO
        public void ImpostaLingua()
        {
            PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(this.LoginPanel), RAM_Globale.Instance.Dictionary);
        }
        private void FormDialogMessage_Load(object sender, EventArgs e)
        {
            this.flpEventList.SuspendLayout();
            this.flpEventList.Controls.Clear();
            this.event_list.Clear();

            // Sorting by numeric value puts the items in ID order in the flow panel.
            foreach (PipeEnum.RT_EVENTS_ID id in Enum.GetValues(typeof(PipeEnum.RT_EVENTS_ID)).Cast<PipeEnum.RT_EVENTS_ID>().OrderBy(v => (int)v))
            {
                int pairIndex = (int)id >> 1;
                if (pairIndex >= 0 && pairIndex < eventMasks.Length)
                {
                    // Each item gets the whole shared byte; it is passed together with the ID.
                    byte pair = eventMasks[pairIndex];
                    cfEventMaskItem item = new(id, pair);
                    this.event_list[id] = item;
                    this.flpEventList.Controls.Add(item);
                }
            }

            this.flpEventList.ResumeLayout();
        }
        #endregion

        #region ROUTINES CARICAMENTO
        /// <summary>
        /// Pushes the table back into the existing items without recreating them.
        /// </summary>
        private void StructToFormAll()
        {
            this.flpEventList.SuspendLayout();

            foreach (var kvp in this.event_list)
            {
                int pairIndex = (int)kvp.Key >> 1;
                if (pairIndex >= 0 && pairIndex < eventMasks.Length)
                {
                    byte pair = eventMasks[pairIndex];
                    kvp.Value.PairMask = pair;
                }
            }

            this.flpEventList.ResumeLayout();
        }
        #endregion

        #region CONTROLLO INSERIMENTO E CHIUSURA
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel; 
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.FormToStruct();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void FormDialogCloudEvents_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                btnClose_Click(sender, e);
            }
        }

        /// <summary>
        /// Saving the item edits first matters: otherwise StructToFormAll would overwrite them with
        /// the older bytes.
        /// </summary>
        private void ApplyBulk(BulkKind kind, bool state)
        {
            // Salva lo stato editato corrente
            FormToStruct();

            // Applica a tutti gli ID esistenti
            foreach (PipeEnum.RT_EVENTS_ID id in event_list.Keys)
            {
                int key = (int)id;
                int pairIndex = key >> 1;

                if (pairIndex >= 0 && pairIndex < eventMasks.Length)
                {
                    eventMasks[pairIndex] = SetBulkFlagOnPair(eventMasks[pairIndex], key, kind, state);
                }
            }

            // Ricarica la UI
            StructToFormAll();
        }

        private static byte SetBulkFlagOnPair(byte pair, int eventId, BulkKind kind, bool state)
        {
            int baseBit = kind switch
            {
                BulkKind.Mail => 0,
                BulkKind.Push => 1,
                _ => 2
            };
            // Odd IDs move up four bits into the high nibble; for example, ID 5 with Push gives
            // bit 1 + 4 = 5, so setting ORs in 0x20.
            int bit = baseBit + ((eventId & 1) == 1 ? 4 : 0);
            return state ? (byte)(pair | (1 << bit)) : (byte)(pair & ~(1 << bit));
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            // The button's Tag ("MAIL", "PUSH", "BOOK") selects the flag; clicks from other
            // senders or untagged buttons do nothing.
            if (sender is not Button btn || btn.Tag is not string tag) return;
            switch (tag)
            {
                case "MAIL":
                    ApplyBulk(BulkKind.Mail, allMail);
                    allMail = !allMail;
                    break;
                case "PUSH":
                    ApplyBulk(BulkKind.Push, allPush);
                    allPush = !allPush;
                    break;
                case "BOOK":
                    ApplyBulk(BulkKind.Book, allBook);
                    allBook = !allBook;
                    break;
            }
        }
        #endregion
    }
}
