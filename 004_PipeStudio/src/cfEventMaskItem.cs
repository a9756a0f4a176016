/*
 * One row per event ID whose mail, push and log-book checkboxes decode and re-encode that event's
 * notification bits in a byte mask.
 */
using System;
using System.Windows.Forms;

namespace PipeStudio
{
    public partial class cfEventMaskItem : UserControl
    {

        private readonly PipeEnum.RT_EVENTS_ID _eventId;
        private byte _eventMask;

        public cfEventMaskItem(PipeEnum.RT_EVENTS_ID eventId, byte pairMask)
        {
            InitializeComponent();
            _eventId = eventId;
            _eventMask = pairMask;

            Load += cfEventMaskItem_Load;
        }

        private void cfEventMaskItem_Load(object sender, EventArgs e)
        {
            StructToForm();
        }

        /// <summary>
        /// Built from the current checkbox states rather than the stored mask, so it carries the
        /// user's edits while PairMask keeps the last value set.
        /// </summary>
        public byte EventMask => PipeFunction.SetNotifications((int)_eventId, cbMail.Checked, cbPush.Checked, cbBook.Checked);

        public byte PairMask
        {
            get => _eventMask;
            set
            {
                _eventMask = value;
                // Redraws the checkboxes so they match the new mask.
                StructToForm();
            }
        }

        public void StructToForm()
        {
            lblTextEvent.Text = PipeStatic.LoggerString[_eventId];
            PipeFunction.GetNotifications(_eventMask, (int)_eventId, out var isMail, out var isPush, out var isBook);
            cbMail.Checked = isMail;
            cbPush.Checked = isPush;
            cbBook.Checked = isBook;
        }
    }
}
