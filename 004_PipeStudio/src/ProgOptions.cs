/*
 * Keeps the controller's programming options as one shared byte image and moves values between
 * that image, WinForms controls, the sensor model and the device over the serial link. An XML
 * mapping from an embedded resource gives each option name a format, size, repetition count, bit
 * and buffer address, and loading a mapping also resizes the shared image. Transfer and
 * TransferPRG turn a tag such as "name[3]" into a mapping key plus a byte offset, then call
 * ReadData, WriteData or the random generator, which convert between bytes and display strings.
 * ReadProgOptions and WriteProgOptions first switch to the mapping for the device's scheme, then
 * copy the whole image in 1024-byte blocks; writing stores a CRC first. Other methods build,
 * parse, write and read a solution area made of a 64-byte header followed by a data block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
using System.Security;

namespace PipeStudio
{
    /// <summary>
    /// Instance state is the mapping and the random source, but the byte image is static. Every
    /// instance therefore reads and writes the same buffer, and a mapping load in one instance
    /// resizes that buffer for all of them.
    /// </summary>
    public class ProgOptions
    {
        /// <summary>
        /// File that receives the image as last read from the device. It is recreated
        /// (FileMode.Create) after each successful ReadProgOptions.
        /// </summary>
        private string READ_PROG_BIN_FILENAME = PipeStatic.FOLDER_DOC_DIR + @"\prg_read.bin";
        /// <summary>
        /// File that receives the image as sent to the device. It is written after the CRC is
        /// stored and before the block transfer; if the file cannot be created, a message is shown
        /// but the write still goes ahead.
        /// </summary>
        private string WRITE_PROG_BIN_FILENAME = PipeStatic.FOLDER_DOC_DIR + @"\prg_write.bin";

        /// <summary>
        /// Selects how ReadData, WriteData and GenerateRamdomDataAsString convert an option. Each
        /// LIST_ value stores the same bytes as its plain counterpart, but its control items and
        /// accepted input come from OptionMapping.Extra.
        /// </summary>
        public enum Format
        {
            UNKNOWN,         // Unknown

            BOOL,            // Boolean
            NUM_HEX,         // 8 bit hexadecimal
            NUM_UINT,        // 32 bit unsigned integer
            NUM_INT,         // 32 bit integer
            LIST_BOOL,       // Boolean list
            LIST_HEX,        // 8 bit hexadecimal, but could be shown as a list
            LIST_UINT,       // Unsigned 32 bit numeric, but could be shown as a list
            LIST_INT,        // 32 bit numeric, but could be shown as a list
            ASCII_STRING,    // 1 byte ASCII chars
            UTF8_STRING,     // 1 byte UTF8 chars 
            TIMESTAMP,       // Unix time stamp
            IPV4,            // IPv4; 4 * 8 bit values, 15 chars string
            BITMASK,         // 1 bit inside a byte selected by repetitions
            STRUCT           // related to variable size repeating structs
        };

        /// <summary>
        /// Direction for Transfer. INIT fills list items, grid rows or bit columns. READ copies
        /// from the image into the control, and WRITE copies the control's text into the image.
        /// RANDOMIZE only puts random text into the control, so the image changes only on a later
        /// WRITE.
        /// </summary>
        public enum Operation
        {
            INIT,
            READ,
            WRITE,
            RANDOMIZE
        }

        /// <summary>
        /// Device address where the options image starts. Block reads and writes add the byte
        /// position to it, and TryReadProgrammingHeader adds a mapping address.
        /// </summary>
        const uint PROG_OPTIONS_ADDRESS = 0x80001000;
        /// <summary>
        /// Start of the solution area: a SOLUTION_HEADER_SIZE header written by WriteTreeToDevice,
        /// with the data block right after it.
        /// </summary>
        const uint SOLUTION_ADDRESS = 0x80198000;
        const ushort SOLUTION_SIZE = 0x100;
        /// <summary>
        /// Header length in bytes. CreateHeaderPacket fills the first 24 bytes and leaves the rest
        /// zero, and solution data starts this many bytes after SOLUTION_ADDRESS.
        /// </summary>
        const ushort SOLUTION_HEADER_SIZE = 0x40;

        /// <summary>
        /// Largest chunk passed to one ReadMemory or WriteMemory call. For example, an image of
        /// 2500 bytes is sent as 1024, 1024 and 452.
        /// </summary>
        const ushort MEMORY_BLOCK_SIZE = 0x400;

        /// <summary>
        /// Image length in bytes, taken from the mapping's optionsSize element. It stays 0 until a
        /// mapping with that element loads, and LoadProgOptions reads exactly this many bytes.
        /// </summary>
        private uint ProgOptionsSize = 0;

        public const int USER_COUNT = 2;
        public const int USER_PIN_LENGTH = 6;
        public const int STANDARD_LABEL_SIZE = 33;
        public const int TBIO_ID_COUNT = 4;
        public const int MAX_NUM_DAYLIGHT = 32;       //Max number of daylight saving rules
        public const int WIFI_SSID_LEN = 33;
        public const int WIFI_PASSWORD_LEN = 65;

        /// <summary>
        /// The options image shared by every instance. ReadData and WriteData index it by mapping
        /// Address plus offset, so an offset past its end throws IndexOutOfRangeException.
        /// LoadProgOptions replaces it and EnsureProgOptionsBufferSize resizes it.
        /// </summary>
        static byte[] progOptionsData;

        /// <summary>
        /// Maps each option name to its layout and is replaced as a whole by
        /// LoadMappingFromEmbeddedResource. A name missing here makes Transfer show an error and do
        /// nothing, while the other methods throw KeyNotFoundException.
        /// </summary>
        public Dictionary<string, OptionMapping> optionMapping;

        /// <summary>
        /// Seeded from the millisecond part of the clock (0 to 999), so instances created at the
        /// same millisecond value produce the same random sequence.
        /// </summary>
        Random rand = new Random(DateTime.Now.Millisecond);
        /// <summary>
        /// Name of the mapping resource last loaded. EnsureMappingForScheme compares against it
        /// with ordinal equality to skip reloading, and the constructor's successful load replaces
        /// this starting value.
        /// </summary>
        private string _currentMappingResource = PipeStudio.PipeStatic.SCHEME_VERSION.ToString();

        /// <summary>
        /// Layout of one option in the image, built from the attributes of one &lt;option&gt;
        /// element in the mapping XML.
        /// </summary>
        public class OptionMapping
        {
            public Format Format;
            /// <summary>
            /// Bytes per value. ReadData and WriteData handle numbers of 1, 2, 4 or 8 bytes and
            /// strings of any length, and Transfer multiplies this size by the repeat index to step
            /// between repeated entries.
            /// </summary>
            public int Size;
            /// <summary>
            /// Count of repeated entries. When it is above 0, Transfer parses the tag's [n] suffix,
            /// and a DataGridView INIT adds this many rows.
            /// </summary>
            public int Repetition;
            /// <summary>
            /// Bit number used by BOOL and LIST_BOOL keys that contain ':'. Bit &gt;&gt; 3 picks
            /// the byte and Bit % 8 picks the bit, so 10 means the byte after Address, mask 0x04.
            /// </summary>
            public int Bit;
            /// <summary>
            /// Byte offset of the first value inside the image, not a device address. It is parsed
            /// from hexadecimal without a prefix.
            /// </summary>
            public int Address;
            /// <summary>
            /// For LIST_ formats, the items as value:label pairs joined by '|', for example
            /// "0:Off|1:On". Every item needs a ':' or the Split(':')[1] calls throw.
            /// </summary>
            public string Extra;

            public OptionMapping(Format format, int size, int repetition, int bit, int address, string extra)
            {
                Format = format;
                Size = size;
                Repetition = repetition;
                Bit = bit;
                Address = address;
                Extra = extra;
            }
        }

        /// <summary>
        /// Starts with scheme 2's mapping, which also sizes the shared image. If that resource
        /// fails to load, this empty dictionary stays and the failure is only logged.
        /// </summary>
        public ProgOptions()
        {
            optionMapping = new Dictionary<string, OptionMapping>();
            // Load default mapping for scheme 2
            LoadMappingFromEmbeddedResource(_schemaToMappingResource[2]);
        }

        public bool LoadDefaultProgOptions()
        {
            bool res = false;

            try
            {
                res = true;
            }
            catch
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Replaces the shared image with the first ProgOptionsSize bytes of the file. A shorter
        /// file yields a shorter array, because ReadBytes stops at the end of the stream. Any open
        /// or read error returns false and leaves the image unchanged.
        /// </summary>
        public bool LoadProgOptions(string filename)
        {
            bool res = false;

            try
            {
                using (FileStream fs = File.Open(filename, FileMode.Open))
                {
                    ProgOptions.progOptionsData = new BinaryReader(fs).ReadBytes((int)ProgOptionsSize);
                }
                res = true;
            }
            catch
            {
                res = false;
            }

            return res;
        }




        /// <summary>
        /// Moves one option between the image and a WinForms control chosen by the control's exact
        /// runtime type name. The tag names the mapping key, optionally followed by an [n] repeat
        /// index, and the byte offset is n * Size. Grid columns add row * Size of the option named
        /// by the grid's Tag. For example, tag "users.pin[1]" with Size 6 reads at Address + 6.
        /// </summary>
        public void Transfer(Operation operation, object obj, string tag)
        {
            int repeatIndex = 0;
            int max_len = 0;
            string key;
            int firstIndex;
            int lastIndex;           

#region Extract remmaped key for Register
            // Only a '[' after the first character splits the tag. For example, "a.b[2]" gives key
            // "a.b", and a tag without '[' is used whole as the key.
            if (tag.LastIndexOf('[') > 0)
                key = tag.Substring(0, (tag.LastIndexOf('[')));
            else
                key = tag;                 
#endregion

            // The dictionary indexer throws for an unknown key. The catch turns that into a
            // message and hasKey stays false, so nothing below runs. A known key with Size 0 is
            // skipped without any message.
            bool hasKey = false;
            try { hasKey = optionMapping[key].Size > 0; }
            catch { MessageBox.Show(PipeFunction.GET_String("_The key '") + key + PipeFunction.GET_String("' doesn't exist!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error); }

            // The header checksum, size, scheme version and PIN keys are excluded from RANDOMIZE
            // only. For them RANDOMIZE does nothing, while INIT, READ and WRITE go ahead.
            if (hasKey)
#region Randomize not supported for some registers
            if (!((operation == Operation.RANDOMIZE) && 
                  (key == "header.crc" ||
                   key == "header.size" ||
                   key == "header.schemeVersion" ||
                   key == "header.pin"
                  )))
#endregion
#region Extract repeat index from repeatable registers to repeat index
            {                            
                // The index is parsed only for repeated options and only when the brackets enclose
                // at least one character; otherwise repeatIndex stays 0. A non-numeric index makes
                // Int32.Parse throw out of Transfer.
                if (optionMapping[key].Repetition > 0) 
                {
                    firstIndex = tag.LastIndexOf('[');
                    lastIndex = tag.LastIndexOf(']');
                    if ((firstIndex > 0) && (lastIndex > 0) && (lastIndex > firstIndex +1))
                        repeatIndex = Int32.Parse(tag.Substring(firstIndex + 1, lastIndex - firstIndex - 1));
                }
#endregion  
#region Match string
                // Matches the full type name string, so a subclass of a listed control falls
                // through to the default message.
                switch (obj.GetType().ToString())   //Matches the object input type
                {
                    case "System.Windows.Forms.CheckBox":
                        CheckBox checkBox = obj as CheckBox;
                        switch (operation)
                        {
                            case Operation.READ:
                                // ReadData returns bool.ToString text for BOOL formats. Any text
                                // other than "False" checks the box.
                                if (ReadData(key, repeatIndex * optionMapping[key].Size, 0) != false.ToString())
                                    checkBox.Checked = true;
                                else
                                    checkBox.Checked = false;
                                break;
                            case Operation.WRITE:
                                // Checked.ToString gives "True" or "False", which WriteData
                                // compares against true.ToString to set or clear the value.
                                WriteData(key, repeatIndex * optionMapping[key].Size, 0, checkBox.Checked.ToString());
                                break;
                            case Operation.RANDOMIZE:
                                // The random value is only shown in the box; the image is
                                // untouched until a WRITE.
                                if (GenerateRamdomDataAsString(key, repeatIndex * optionMapping[key].Size, 0) != false.ToString())
                                    checkBox.Checked = true;
                                else
                                    checkBox.Checked = false;
                                break;
                        }                        
                        break;
                    case "System.Windows.Forms.ComboBox":
                        ComboBox comboBox = obj as ComboBox;
                        switch (operation)
                        {
                            case Operation.INIT:
                                // Only LIST_ formats get items, and each item shows the label
                                // after ':'. Running INIT twice on the same box adds every label
                                // twice.
                                if (((optionMapping[key].Format == Format.LIST_BOOL) ||
                                     (optionMapping[key].Format == Format.LIST_HEX)  ||
                                     (optionMapping[key].Format == Format.LIST_UINT) ||
                                     (optionMapping[key].Format == Format.LIST_INT)))
                                {
                                    foreach (string item in optionMapping[key].Extra.Split('|')) 
                                        comboBox.Items.Add(item.Split(':')[1]);
                                }
                                break;
                            case Operation.READ:
                                comboBox.Text = ReadData(key, repeatIndex * optionMapping[key].Size, 0);
                                // Reading also caps typing at the widest text the format allows. A
                                // result of 0 means no limit is known, and the previous MaxLength
                                // stays.
                                max_len = GetMaxLengthAsString(key);
                                if (max_len > 0)
                                    comboBox.MaxLength = max_len;
                                break;
                            case Operation.WRITE:
                                // The text passes through ListSubstituteLabelWithValue inside
                                // WriteData, so either a label or its raw value is accepted.
                                WriteData(key, repeatIndex * optionMapping[key].Size, 0, comboBox.Text);
                                break;
                            case Operation.RANDOMIZE:
                                // Shows random text of the same shape ReadData would give; the
                                // image is only updated by a later WRITE.
                                comboBox.Text = GenerateRamdomDataAsString(key, repeatIndex * optionMapping[key].Size, 0);
                                max_len = GetMaxLengthAsString(key);
                                if (max_len > 0)
                                    comboBox.MaxLength = max_len;
                                 break;
                        }
                        break;
                    case "System.Windows.Forms.Label":
                        Label label = obj as Label;
                        switch (operation)
                        {
                            case Operation.READ:
                                label.Text = ReadData(key, repeatIndex * optionMapping[key].Size, 0);
                                break;
                            case Operation.WRITE:
                                // Label text is written back the same way as TextBox text, so a
                                // label filled by READ writes its value back unchanged in form.
                                WriteData(key, repeatIndex * optionMapping[key].Size, 0, label.Text);
                                break;
                            case Operation.RANDOMIZE:
                                label.Text = GenerateRamdomDataAsString(key, repeatIndex * optionMapping[key].Size, 0);
                                break;
                        }
                        break;
                    case "System.Windows.Forms.TextBox":
                        TextBox textBox = obj as TextBox;
                        switch (operation)
                        {
                            case Operation.READ:
                                textBox.Text = ReadData(key, repeatIndex * optionMapping[key].Size, 0);
                                max_len = GetMaxLengthAsString(key);
                                if (max_len > 0)
                                    textBox.MaxLength = max_len;
                                break;
                            case Operation.WRITE:
                                WriteData(key, repeatIndex * optionMapping[key].Size, 0, textBox.Text);
                                break;
                            case Operation.RANDOMIZE:
                                // Random ASCII or UTF-8 text is exactly Size characters, which
                                // equals the MaxLength set just after.
                                textBox.Text = GenerateRamdomDataAsString(key, repeatIndex * optionMapping[key].Size, 0);
                                max_len = GetMaxLengthAsString(key);
                                if (max_len > 0)
                                    textBox.MaxLength = max_len;
                                break;
                        }
                        break;

                    //DataGridViewComboBoxColumn and DataGridViewTextBoxColumnare child of DataGridView, so are listed first
                    case "System.Windows.Forms.DataGridViewComboBoxColumn":
                        // A grid column covers one option across every row. Row number times the
                        // Size of the option named by the grid's Tag gives each row's base offset,
                        // and repeatIndex * Size of this key is added to it.
                        DataGridViewComboBoxColumn dataGridViewComboBoxColumn = obj as DataGridViewComboBoxColumn;
                        switch (operation)
                        {
                            case Operation.INIT:
                                if (((optionMapping[key].Format == Format.LIST_BOOL) ||
                                     (optionMapping[key].Format == Format.LIST_HEX) ||
                                     (optionMapping[key].Format == Format.LIST_UINT) ||
                                     (optionMapping[key].Format == Format.LIST_INT)))
                                {
                                    foreach (string item in optionMapping[key].Extra.Split('|'))
                                        dataGridViewComboBoxColumn.Items.Add(item.Split(':')[1]);
                                }
                                break;
                            case Operation.READ:
                                // Sorting is turned off so the row order keeps matching the image
                                // order that the offsets assume.
                                dataGridViewComboBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                                // For example, with a grid Tag option of Size 40, this key of Size
                                // 2, repeatIndex 1 and row 3, the offset is 3 * 40 + 1 * 2 = 122.
                                // repeatIndex is also passed as bitIndex, which ReadData uses only
                                // for BITMASK.
                                for (int cnt = 0; cnt < dataGridViewComboBoxColumn.DataGridView.Rows.Count; cnt++)
                                    dataGridViewComboBoxColumn.DataGridView.Rows[cnt].Cells[dataGridViewComboBoxColumn.DisplayIndex].Value = ReadData(key, cnt * optionMapping[dataGridViewComboBoxColumn.DataGridView.Tag.ToString()].Size + repeatIndex * optionMapping[key].Size, repeatIndex);
                                break;
                            case Operation.WRITE:
                                for (int cnt=0; cnt<dataGridViewComboBoxColumn.DataGridView.Rows.Count; cnt++) 
                                {
                                    // An empty cell (null Value) is written as "". For numeric
                                    // formats that fails to parse and shows WriteData's error
                                    // message, while ASCII fields are filled with zeros.
                                    if (dataGridViewComboBoxColumn.DataGridView.Rows[cnt].Cells[dataGridViewComboBoxColumn.DisplayIndex].Value == null)
                                        WriteData(key, cnt * optionMapping[dataGridViewComboBoxColumn.DataGridView.Tag.ToString()].Size + repeatIndex * optionMapping[key].Size, 0, "");
                                    else
                                        WriteData(key, cnt * optionMapping[dataGridViewComboBoxColumn.DataGridView.Tag.ToString()].Size + repeatIndex * optionMapping[key].Size, 0, dataGridViewComboBoxColumn.DataGridView.Rows[cnt].Cells[dataGridViewComboBoxColumn.DisplayIndex].Value.ToString());
                                }
                                break;
                            case Operation.RANDOMIZE:
                                dataGridViewComboBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                                for (int cnt = 0; cnt < dataGridViewComboBoxColumn.DataGridView.Rows.Count; cnt++)
                                    dataGridViewComboBoxColumn.DataGridView.Rows[cnt].Cells[dataGridViewComboBoxColumn.DisplayIndex].Value = GenerateRamdomDataAsString(key, cnt * optionMapping[dataGridViewComboBoxColumn.DataGridView.Tag.ToString()].Size + repeatIndex * optionMapping[key].Size, repeatIndex);
                                break;
                        }
                        break;
                    case "System.Windows.Forms.DataGridViewTextBoxColumn":
                        DataGridViewTextBoxColumn dataGridViewTextBoxColumn = obj as DataGridViewTextBoxColumn;
                        switch (operation)
                        {
                            case Operation.READ:
                                dataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                                for (int cnt = 0; cnt < dataGridViewTextBoxColumn.DataGridView.Rows.Count; cnt++)
                                    dataGridViewTextBoxColumn.DataGridView.Rows[cnt].Cells[dataGridViewTextBoxColumn.DisplayIndex].Value = ReadData(key, cnt * optionMapping[dataGridViewTextBoxColumn.DataGridView.Tag.ToString()].Size + repeatIndex * optionMapping[key].Size, 0);
                                // MaxInputLength is set once for the whole column, after every row
                                // has been read.
                                max_len = GetMaxLengthAsString(key);
                                if (max_len > 0)
                                    dataGridViewTextBoxColumn.MaxInputLength = max_len;
                                break;
                            case Operation.WRITE:
                                for (int cnt = 0; cnt < dataGridViewTextBoxColumn.DataGridView.Rows.Count; cnt++)
                                {
                                    if (dataGridViewTextBoxColumn.DataGridView.Rows[cnt].Cells[dataGridViewTextBoxColumn.DisplayIndex].Value == null)
                                        WriteData(key, cnt * optionMapping[dataGridViewTextBoxColumn.DataGridView.Tag.ToString()].Size + repeatIndex * optionMapping[key].Size, 0, "");
                                    else
                                        WriteData(key, cnt * optionMapping[dataGridViewTextBoxColumn.DataGridView.Tag.ToString()].Size + repeatIndex * optionMapping[key].Size, 0, dataGridViewTextBoxColumn.DataGridView.Rows[cnt].Cells[dataGridViewTextBoxColumn.DisplayIndex].Value.ToString());
                                }
                                break;
                            case Operation.RANDOMIZE:
                                dataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                                for (int cnt = 0; cnt < dataGridViewTextBoxColumn.DataGridView.Rows.Count; cnt++)
                                    dataGridViewTextBoxColumn.DataGridView.Rows[cnt].Cells[dataGridViewTextBoxColumn.DisplayIndex].Value = GenerateRamdomDataAsString(key, cnt * optionMapping[dataGridViewTextBoxColumn.DataGridView.Tag.ToString()].Size + repeatIndex * optionMapping[key].Size, 0);
                                max_len = GetMaxLengthAsString(key);
                                if (max_len > 0)
                                    dataGridViewTextBoxColumn.MaxInputLength = max_len;
                                break;
                        }
                        break;
                    case "System.Windows.Forms.DataGridView":
                        DataGridView dataGridView = obj as DataGridView;
                        switch (operation)
                        {
                            case Operation.INIT:
                                // Adds Repetition rows whose first cell shows the row index, from
                                // 0 to Repetition - 1. The column cases loop over these rows, so
                                // the grid's INIT has to run before its columns are read or
                                // written.
                                for (int i = 0; i < optionMapping[key].Repetition; i++)
                                    dataGridView.Rows.Add(i.ToString());
                                break;
                        }
                        break;
                    case "System.Windows.Forms.DataGridViewCheckBoxColumn":
                        // Held as the base column type; only the CheckBoxColumn type name reaches
                        // this case.
                        DataGridViewColumn dataGridViewColumn = obj as DataGridViewColumn;
                        switch (operation)
                        {
                            case Operation.INIT:
                                // BITMASK columns expand themselves. Each call inserts a column
                                // for bit repeatIndex + 1 right after the current one, then
                                // recurses on that new column.
                                if(optionMapping[key].Format == Format.BITMASK)
                                {
                                    DataGridViewCheckBoxColumn cb = new DataGridViewCheckBoxColumn();
                                    // The new name drops any trailing digits from the current name
                                    // and appends the new bit number. Its tag becomes key[n],
                                    // which the recursive call parses back into repeatIndex.
                                    cb.Name = dataGridViewColumn.Name.TrimEnd(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' }) + (repeatIndex+1).ToString();
                                    cb.HeaderText = (repeatIndex + 1).ToString();
                                    cb.Tag = key + "[" + (repeatIndex + 1).ToString() + "]";
                                    dataGridViewColumn.DataGridView.Columns.Insert(dataGridViewColumn.Index + 1, cb);
                                    // Recursion stops once the column for bit Size*8 - 1 exists.
                                    // With Size 1, starting from key[0] with the index parsed,
                                    // calls for 0 to 6 add columns 1 to 7; at 6 the test 6 < 6
                                    // fails, leaving 8 columns for bits 0 to 7.
                                    if (repeatIndex < optionMapping[key].Size * 8 - 2)
                                        Transfer(Operation.INIT, dataGridViewColumn.DataGridView.Columns[cb.Name], dataGridViewColumn.DataGridView.Columns[cb.Name].Tag.ToString());
                                }
                                break;
                            case Operation.READ:
                                dataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                                for (int cnt = 0; cnt < dataGridViewColumn.DataGridView.Rows.Count; cnt++)
                                {
                                    // For BITMASK, this column's repeatIndex is a bit number
                                    // inside the row's record, so only the row base is used as
                                    // offset. Other formats read a whole value at repeatIndex *
                                    // Size past that base.
                                    if (optionMapping[key].Format == Format.BITMASK) // Read all at once
                                    {
                                        if (ReadData(key, cnt * optionMapping[dataGridViewColumn.DataGridView.Tag.ToString()].Size, repeatIndex) == false.ToString())
                                            dataGridViewColumn.DataGridView.Rows[cnt].Cells[dataGridViewColumn.DisplayIndex].Value = false;
                                        else
                                            dataGridViewColumn.DataGridView.Rows[cnt].Cells[dataGridViewColumn.DisplayIndex].Value = true;
                                    }
                                    else
                                    {
                                        if (ReadData(key, cnt * optionMapping[dataGridViewColumn.DataGridView.Tag.ToString()].Size + repeatIndex * optionMapping[key].Size, 0) == false.ToString())
                                            dataGridViewColumn.DataGridView.Rows[cnt].Cells[dataGridViewColumn.DisplayIndex].Value = false;
                                        else
                                            dataGridViewColumn.DataGridView.Rows[cnt].Cells[dataGridViewColumn.DisplayIndex].Value = true;
                                    }
                                }
                                break;
                            // A checked cell's Value.ToString gives "True", which sets the value
                            // or bit; any other text clears it.
                            case Operation.WRITE:
                                for (int cnt = 0; cnt < dataGridViewColumn.DataGridView.Rows.Count; cnt++)
                                {
                                    if (optionMapping[key].Format == Format.BITMASK) // Write all at once
                                        WriteData(key, cnt * optionMapping[dataGridViewColumn.DataGridView.Tag.ToString()].Size, repeatIndex, dataGridViewColumn.DataGridView.Rows[cnt].Cells[dataGridViewColumn.DisplayIndex].Value.ToString());
                                    else
                                        WriteData(key, cnt * optionMapping[dataGridViewColumn.DataGridView.Tag.ToString()].Size + repeatIndex * optionMapping[key].Size, 0, dataGridViewColumn.DataGridView.Rows[cnt].Cells[dataGridViewColumn.DisplayIndex].Value.ToString());
                                }
                                break;
                            case Operation.RANDOMIZE:
                                dataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                                for (int cnt = 0; cnt < dataGridViewColumn.DataGridView.Rows.Count; cnt++)
                                {
                                    if (optionMapping[key].Format == Format.BITMASK) // Generate all at once
                                    {
                                        if (GenerateRamdomDataAsString(key, cnt * optionMapping[dataGridViewColumn.DataGridView.Tag.ToString()].Size, repeatIndex) == false.ToString())
                                            dataGridViewColumn.DataGridView.Rows[cnt].Cells[dataGridViewColumn.DisplayIndex].Value = false;
                                        else
                                            dataGridViewColumn.DataGridView.Rows[cnt].Cells[dataGridViewColumn.DisplayIndex].Value = true;
                                    }
                                    else
                                    {
                                        if (GenerateRamdomDataAsString(key, cnt * optionMapping[dataGridViewColumn.DataGridView.Tag.ToString()].Size + repeatIndex * optionMapping[key].Size, 0) == false.ToString())
                                            dataGridViewColumn.DataGridView.Rows[cnt].Cells[dataGridViewColumn.DisplayIndex].Value = false;
                                        else
                                            dataGridViewColumn.DataGridView.Rows[cnt].Cells[dataGridViewColumn.DisplayIndex].Value = true;
                                    }
                                }
                                break;

                        }
                        break;
                    default:
                        // Any other control type changes nothing; the message names its runtime
                        // type.
                        MessageBox.Show(PipeFunction.GET_String("The ") + obj.GetType().ToString() + PipeFunction.GET_String("_control is not supported!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
            }
#endregion
        }

        /// <summary>
        /// Converts Size bytes at Address + offset into display text according to the format.
        /// Numbers use BitConverter in the machine's byte order. bitIndex matters only for BITMASK.
        /// Sizes other than 1, 2, 4 or 8 give "N/D", and an unknown format shows a message and
        /// returns "".
        /// </summary>
        private string ReadData(string key, int offset, int bitIndex)
        {
            string value = "";

            switch (optionMapping[key].Format)
            {
                case Format.BOOL:
                case Format.LIST_BOOL:
                    // A key containing ':' names one bit inside a byte: Bit 10 reads byte Address
                    // + offset + 1 with mask 1 << 2. Other BOOL keys read one whole byte, and any
                    // nonzero value gives "True".
                    if (key.Contains(":"))
                    {
                        byte bitRegister = ProgOptions.progOptionsData[optionMapping[key].Address + offset + (optionMapping[key].Bit >> 3)];
                        value = ((bitRegister & (1 << optionMapping[key].Bit % 8)) != 0).ToString();
                    }
                    else
                    {
                        value = System.BitConverter.ToBoolean(ProgOptions.progOptionsData, optionMapping[key].Address + offset).ToString();
                    }
                    ListSubstituteValueWithLabel(key, ref value);
                    break;
                case Format.NUM_HEX:
                case Format.LIST_HEX:
                    switch (optionMapping[key].Size)
                    {
                        case 8:
                            // Hex text is "0x" followed by upper-case digits, padded to two digits
                            // per byte. For example, Size 2 holding 0xAB gives "0x00AB".
                            value = "0x" + System.BitConverter.ToUInt64(ProgOptions.progOptionsData, optionMapping[key].Address + offset).ToString("X016");
                            break;
                        case 4:
                            value = "0x" + System.BitConverter.ToUInt32(ProgOptions.progOptionsData, optionMapping[key].Address + offset).ToString("X08");
                            break;
                        case 2:
                            value = "0x" + System.BitConverter.ToUInt16(ProgOptions.progOptionsData, optionMapping[key].Address + offset).ToString("X04");
                            break;
                        case 1:
                            value = "0x" + ProgOptions.progOptionsData[optionMapping[key].Address + offset].ToString("X02");
                            break;
                        default:
                            value = "N/D";
                            break;
                    }
                    ListSubstituteValueWithLabel(key, ref value);
                    break;
                case Format.NUM_UINT:
                case Format.LIST_UINT:
                    switch (optionMapping[key].Size)
                    {
                        case 8:
                            value = System.BitConverter.ToUInt64(ProgOptions.progOptionsData, optionMapping[key].Address + offset).ToString();
                            break;
                        case 4:
                            value = System.BitConverter.ToUInt32(ProgOptions.progOptionsData, optionMapping[key].Address + offset).ToString();
                            break;
                        case 2:
                            value = System.BitConverter.ToUInt16(ProgOptions.progOptionsData, optionMapping[key].Address + offset).ToString();
                            break;
                        case 1:
                            value = ProgOptions.progOptionsData[optionMapping[key].Address + offset].ToString();
                            break;
                        default:
                            value = "N/D";
                            break;
                    }
                    ListSubstituteValueWithLabel(key, ref value);
                    break;
                case Format.NUM_INT:
                case Format.LIST_INT:
                    switch (optionMapping[key].Size)
                    {
                        case 8:
                            value = System.BitConverter.ToInt64(ProgOptions.progOptionsData, optionMapping[key].Address + offset).ToString();
                            break;
                        case 4:
                            value = System.BitConverter.ToInt32(ProgOptions.progOptionsData, optionMapping[key].Address + offset).ToString();
                            break;
                        case 2:
                            value = System.BitConverter.ToInt16(ProgOptions.progOptionsData, optionMapping[key].Address + offset).ToString();
                            break;
                        case 1:
                            // The single byte is reinterpreted as signed, so 0xFF reads as -1.
                            value = ((sbyte)(ProgOptions.progOptionsData[optionMapping[key].Address + offset])).ToString();
                            break;
                        default:
                            value = "N/D";
                            break;
                    }
                    ListSubstituteValueWithLabel(key, ref value);
                    break;
                case Format.ASCII_STRING:
                    // Takes all Size bytes, so trailing zero bytes stay in the string as '\0'
                    // characters.
                    value = System.Text.Encoding.ASCII.GetString(ProgOptions.progOptionsData, optionMapping[key].Address + offset, (int)optionMapping[key].Size);
                    // Encoding.ASCII decodes bytes above 0x7F as '?'. Those, and any real '?' in
                    // the field, are turned into '\0'.
                    value = value.Replace('?','\0');
                    break;
                case Format.UTF8_STRING:
                    value = System.Text.Encoding.UTF8.GetString(ProgOptions.progOptionsData, optionMapping[key].Address + offset, (int)optionMapping[key].Size);
                    // Invalid UTF-8 sequences decode as U+FFFD, and each one is turned into '\0'.
                    value = value.Replace('\uFFFD', '\0');
                    break;
                case Format.TIMESTAMP:
                    // The field holds four bytes of seconds after 1970-01-01, shown with
                    // DateTime.ToString in the current culture; WriteData parses the text back
                    // with the same culture. For example, 86400 gives midnight on 1970-01-02.
                    DateTime date = new DateTime(1970, 1, 1);
                    date = date.AddSeconds(System.BitConverter.ToUInt32(ProgOptions.progOptionsData, optionMapping[key].Address + offset));
                    value = date.ToString();
                    break;
                case Format.IPV4:
                    value = ProgOptions.progOptionsData[optionMapping[key].Address + offset].ToString() + "." + ProgOptions.progOptionsData[optionMapping[key].Address + offset + 1].ToString() + "." + ProgOptions.progOptionsData[optionMapping[key].Address + offset + 2].ToString() + "." + ProgOptions.progOptionsData[optionMapping[key].Address + offset + 3].ToString();
                    break;
                case Format.BITMASK:
                    // bitIndex >> 3 picks the byte past the offset and bitIndex % 8 picks the bit,
                    // so bitIndex 11 reads the next byte with mask 0x08.
                    byte registerValue = ProgOptions.progOptionsData[optionMapping[key].Address + offset + (bitIndex >> 3)];
                    // Returns only the selected bit, as "True" or "False".
                    value = ((registerValue & (1 << bitIndex % 8)) != 0).ToString();
                    break;                
                default:
                    MessageBox.Show(PipeFunction.GET_String("Not supported format!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
            return value;
        }

        /// <summary>
        /// Parses value according to the format and stores it at Address + offset in the image.
        /// When a value cannot be stored, it shows an error message naming the key. LIST_ labels
        /// are first turned back into raw values. Numbers are written with BitConverter in the
        /// machine's byte order, matching ReadData. A list label with no match becomes "" and then
        /// fails parsing.
        /// </summary>
        private void WriteData(string key, int offset, int bitIndex, string value)
        {
            bool result = false;

            switch (optionMapping[key].Format)
            {
                case Format.BOOL:
                case Format.LIST_BOOL:
                    ListSubstituteLabelWithValue(key, ref value);
                    // Sets or clears only bit Bit % 8 of byte Address + offset + Bit / 8, keeping
                    // the other bits of that byte. Only the exact text "True" sets the bit.
                    if (key.Contains(":"))
                    {
                        if (value == (true).ToString())
                            ProgOptions.progOptionsData[optionMapping[key].Address + offset + (optionMapping[key].Bit >> 3)] |= (byte)(1 << optionMapping[key].Bit % 8);
                        else
                            ProgOptions.progOptionsData[optionMapping[key].Address + offset + (optionMapping[key].Bit >> 3)] &= (byte)(~(1 << optionMapping[key].Bit % 8) & 0xFF);
                    }
                    else
                    {
                        // A whole-byte BOOL stores 1 for "True" and 0 for any other text,
                        // including "true" in lower case.
                        if (value == (true).ToString())
                            ProgOptions.progOptionsData[optionMapping[key].Address + offset] = 1;
                        else
                            ProgOptions.progOptionsData[optionMapping[key].Address + offset] = 0;
                    }
                    result = true;
                    break;
                case Format.NUM_HEX:
                case Format.LIST_HEX:
                    ListSubstituteLabelWithValue(key, ref value);
                    try
                    {
                        // Hex input must start with lower-case "0x" and have at least one digit
                        // after it; anything else leaves result false. TryParse with HexNumber
                        // rejects values too large for the field, so "0x1FF" fails for Size 1.
                        if ((value.Length > 2) && (value.Substring(0, 2) == "0x"))
                        {
                            switch (optionMapping[key].Size)
                            {
                                case 8:
                                    UInt64 tmp1 = 0; 
                                    if (UInt64.TryParse(value.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out tmp1))
                                    {
                                        System.BitConverter.GetBytes(tmp1).CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset);
                                        result = true;
                                    }
                                    break;
                                case 4:
                                    UInt32 tmp2 = 0; 
                                    if (UInt32.TryParse(value.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out tmp2))
                                    {
                                        System.BitConverter.GetBytes(tmp2).CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset);
                                        result = true;
                                    }
                                    break;
                                case 2:
                                    UInt16 tmp3 = 0; 
                                    if (UInt16.TryParse(value.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out tmp3))
                                    {
                                        System.BitConverter.GetBytes(tmp3).CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset);
                                        result = true;
                                    }
                                    break;
                                case 1:
                                    byte tmp4 = 0;
                                    if (byte.TryParse(value.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out tmp4))
                                    {
                                        ProgOptions.progOptionsData[optionMapping[key].Address + offset] = tmp4;
                                        result = true;
                                    }
                                    break;
                            }
                        }
                    }
                    catch 
                    { 
                        result = false; 
                    }
                    break;
                case Format.NUM_UINT:
                case Format.LIST_UINT:
                    ListSubstituteLabelWithValue(key, ref value);
                    // Decimal text must fit the field type: "256" fails for Size 1, and "-1" fails
                    // for every unsigned size. Sizes other than 1, 2, 4 and 8 never set result.
                    switch (optionMapping[key].Size)
                    {
                        case 8:
                            UInt64 tmp1 = 0; 
                            if (UInt64.TryParse(value, out tmp1))
                            {
                                System.BitConverter.GetBytes(tmp1).CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset);
                                result = true;
                            }
                            break;
                        case 4:
                            UInt32 tmp2 = 0; 
                            if (UInt32.TryParse(value, out tmp2))
                            {
                                System.BitConverter.GetBytes(tmp2).CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset);
                                result = true;
                            }
                            break;
                        case 2:
                            UInt16 tmp3 = 0; 
                            if (UInt16.TryParse(value, out tmp3))
                            {
                                System.BitConverter.GetBytes(tmp3).CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset);
                                result = true;
                            }
                            break;
                        case 1:
                            byte tmp4 = 0;
                            if (byte.TryParse(value, out tmp4))
                            {
                                ProgOptions.progOptionsData[optionMapping[key].Address + offset] = tmp4;
                                result = true;
                            }
                            break;
                    }
                    break;
                case Format.NUM_INT:
                case Format.LIST_INT:
                    ListSubstituteLabelWithValue(key, ref value);
                    switch (optionMapping[key].Size)
                    {
                        case 8:
                            Int64 tmp1 = 0; 
                            if (Int64.TryParse(value, out tmp1))
                            {
                                System.BitConverter.GetBytes(tmp1).CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset);
                                result = true;
                            }
                            break;
                        case 4:
                            Int32 tmp2 = 0; 
                            if (Int32.TryParse(value, out tmp2))
                            {
                                System.BitConverter.GetBytes(tmp2).CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset);
                                result = true;
                            }
                            break;
                        case 2:
                            Int16 tmp3 = 0; 
                            if (Int16.TryParse(value, out tmp3))
                            {
                                System.BitConverter.GetBytes(tmp3).CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset);
                                result = true;
                            }
                            break;
                        case 1:
                            sbyte tmp4 = 0; 
                            // A negative byte is stored as its two's-complement pattern, so -1
                            // becomes 0xFF.
                            if (sbyte.TryParse(value, out tmp4))
                            {
                                ProgOptions.progOptionsData[optionMapping[key].Address + offset] = (byte)tmp4;
                                result = true;
                            }
                            break;
                    }
                    break;
                case Format.ASCII_STRING:
                    // Writes exactly Size bytes: longer text is cut and shorter text is padded
                    // with zeros, with no byte kept back for a terminator. Encoding.ASCII encodes
                    // non-ASCII characters as '?'.
                    Byte[] tmp5 = System.Text.Encoding.ASCII.GetBytes(value);
                    for (int i = 0; i < (int)optionMapping[key].Size; i++)
                    {
                        // A zero byte inside the text is written as zero, and copying goes on with
                        // the next byte.
                        if ((i < tmp5.Length) && (tmp5[i] != '\0')) 
                            ProgOptions.progOptionsData[optionMapping[key].Address + offset + i] = tmp5[i];
                        else
                            ProgOptions.progOptionsData[optionMapping[key].Address + offset + i] = (byte)'\0';
                    }
                    result = true;
                    break;
                case Format.UTF8_STRING:
                    // Clears the whole field first, then appends one character at a time while at
                    // least one byte stays free. A Size 33 field therefore holds at most 32 bytes
                    // of text and always ends with a zero.
                    int j;
                    for (j = 0; j < (int)optionMapping[key].Size; j++)
                        ProgOptions.progOptionsData[optionMapping[key].Address + offset + j] = (byte)'\0';
                    j = 0;
                    for (int i = 0; i < value.Length; i++)
                    {
                        Byte[] tmp6 = System.Text.Encoding.UTF8.GetBytes(value.Substring(i, 1));
                        // For example, with Size 4 and "aé", 'a' (1 byte, 4 free) and 'é' (2
                        // bytes, 3 free) both fit. A next 1-byte character with 1 byte free stops
                        // the loop.
                        if (tmp6.Length >= ((int)optionMapping[key].Size) - j)
                            break;
                        tmp6.CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset + j);
                        j = j + tmp6.Length;
                        // result becomes true only after a character is stored, so an empty value
                        // ends in the error message below, with the field already cleared.
                        result = true;
                    }
                    break;
                case Format.TIMESTAMP:
                    ListSubstituteLabelWithValue(key, ref value);
                    // Only 4-byte timestamps are stored. The text is parsed in the current
                    // culture, and the seconds since 1970-01-01 are cast to UInt32. Other sizes,
                    // or text that does not parse, end in the error message.
                    if (optionMapping[key].Size == 4)
                    {
                        try
                        {
                            System.BitConverter.GetBytes((UInt32)Convert.ToDateTime(value).Subtract(new DateTime(1970, 1, 1)).TotalSeconds).CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset);
                            result = true;
                        }
                        catch { result = false; }
                    }
                    break;
                case Format.IPV4:
                    System.Net.IPAddress ip = null;
                    // IPAddress.Parse throws on text it cannot parse. ip then stays null and
                    // result false, so the shared error message appears.
                    try { ip = System.Net.IPAddress.Parse(value); }
                    catch { result = false; }
                    if (ip != null)
                    {
                        ip.GetAddressBytes().CopyTo(ProgOptions.progOptionsData, optionMapping[key].Address + offset);
                        result = true;
                    }
                    break;
                case Format.BITMASK:
                    // "True" sets only the selected bit. Any other value clears only the selected
                    // bit.
                    if (value == (true).ToString())
                        ProgOptions.progOptionsData[optionMapping[key].Address + offset + (bitIndex >> 3)] |= (byte)(1 << bitIndex % 8);
                    else
                        ProgOptions.progOptionsData[optionMapping[key].Address + offset + (bitIndex >> 3)] &= (byte)(~(1 << bitIndex % 8) & 0xFF);
                    result = true;
                    break;
                default:
                    MessageBox.Show(PipeFunction.GET_String("_Not supported format!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
            // Every failed conversion reports here with the key name, and the method returns
            // normally in both cases.
            if (result == false)
                MessageBox.Show(PipeFunction.GET_String("_Error writing") + key + "!", Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Returns random text in the same shape ReadData produces for the format, so Transfer can
        /// show it and a later WRITE can parse it back. Nothing is stored in the image.
        /// </summary>
        private string GenerateRamdomDataAsString(string key, int offset, int bitIndex)
        {
            string value = "";

            switch (optionMapping[key].Format)
            {
                case Format.LIST_BOOL:
                case Format.LIST_HEX:
                case Format.LIST_UINT:
                case Format.LIST_INT:
                    // LIST_ formats pick one label from Extra, which WriteData can map back to its
                    // value.
                    ListSubstituteValueWithRandomLabel(key, ref value);
                    break;
                case Format.BOOL:
                case Format.BITMASK:
                    // BITMASK values come out as "True" or "False" here, as ReadData returns for
                    // the same format.
                    value = (rand.Next(0, 2) == 1).ToString();
                    break;
                case Format.NUM_HEX:
                    // Two random hex digits per byte, so Size 2 gives text like "0x7F03", always 2
                    // + 2 * Size characters long.
                    value = "0x";
                    for (int i = 0; i < optionMapping[key].Size; i++)
                        value = value + rand.Next(0, 256).ToString("X2");
                    break;
                case Format.NUM_UINT:
                    switch (optionMapping[key].Size)
                    {
                        case 8:
                            byte[] randomBytes_8byte = new byte[8];
                            rand.NextBytes(randomBytes_8byte);
                            value = System.BitConverter.ToUInt64(randomBytes_8byte, 0).ToString();
                            break;
                        case 4:
                            byte[] randomBytes_4byte = new byte[8];
                            rand.NextBytes(randomBytes_4byte);
                            value = System.BitConverter.ToUInt32(randomBytes_4byte, 0).ToString();
                            break;
                        case 2:
                            byte[] randomBytes_2byte = new byte[8];
                            rand.NextBytes(randomBytes_2byte);
                            value = System.BitConverter.ToUInt16(randomBytes_2byte, 0).ToString();
                            break;
                        case 1:
                            byte[] randomBytes_1byte = new byte[8];
                            rand.NextBytes(randomBytes_1byte);
                            value = randomBytes_1byte[0].ToString();
                            break;
                        default:
                            value = "N/D";
                            break;
                    }
                    break;
                case Format.NUM_INT:
                    switch (optionMapping[key].Size)
                    {
                        case 8:
                            byte[] randomBytes_8byte = new byte[8];
                            rand.NextBytes(randomBytes_8byte);
                            value = System.BitConverter.ToInt64(randomBytes_8byte, 0).ToString();
                            break;
                        case 4:
                            byte[] randomBytes_4byte = new byte[8];
                            rand.NextBytes(randomBytes_4byte);
                            value = System.BitConverter.ToInt32(randomBytes_4byte, 0).ToString();
                            break;
                        case 2:
                            byte[] randomBytes_2byte = new byte[8];
                            rand.NextBytes(randomBytes_2byte);
                            value = System.BitConverter.ToInt16(randomBytes_2byte, 0).ToString();
                            break;
                        case 1:
                            byte[] randomBytes_1byte = new byte[8];
                            rand.NextBytes(randomBytes_1byte);
                            value = ((sbyte)randomBytes_1byte[0]).ToString();
                            break;
                        default:
                            value = "N/D";
                            break;
                    }
                    break;
                case Format.ASCII_STRING:
                case Format.UTF8_STRING:
                    value = "";
                    // Size characters with code points 65 to 122, that is 'A' to 'z' plus the six
                    // marks between 'Z' and 'a'. All of them are single bytes in ASCII and UTF-8.
                    for (int i = 0; i < optionMapping[key].Size; i++)
                        value = value + ((char)rand.Next(65,123)).ToString();
                    break;
                case Format.TIMESTAMP:
                    DateTime date = new DateTime(1970, 1, 1);
                    // rand.Next() gives 0 to Int32.MaxValue - 1 seconds, so dates run from 1970 to
                    // January 2038 and fit the UInt32 write.
                    date = date.AddSeconds((double)rand.Next());
                    value = date.ToString();
                    break;
                case Format.IPV4:
                    // Four independent octets from 0 to 255, in the dotted form IPAddress.Parse
                    // accepts.
                    value = rand.Next(0, 256).ToString() + "." + rand.Next(0, 256).ToString() + "." + rand.Next(0, 256).ToString() + "." + rand.Next(0, 256).ToString();
                    break;
                default:
                    MessageBox.Show(PipeFunction.GET_String("_Not supported format!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }

            return value;
        }

        private void ListSubstituteValueWithLabel(string key, ref string value)
        {
        }

        /// <summary>
        /// For LIST_ formats, replaces a label with its raw value from Extra, and keeps a value
        /// that already equals a raw value; the first matching item wins. With Extra "0:Off|1:On",
        /// "On" becomes "1", "1" stays "1" and "Maybe" becomes "". Other formats pass through
        /// unchanged.
        /// </summary>
        private void ListSubstituteLabelWithValue(string key, ref string value)
        {
            bool result = true;

            if ((optionMapping[key].Format == Format.LIST_BOOL) ||
                 (optionMapping[key].Format == Format.LIST_HEX) ||
                 (optionMapping[key].Format == Format.LIST_UINT) ||
                 (optionMapping[key].Format == Format.LIST_INT))
            {   
                result = false;
                foreach (string item in optionMapping[key].Extra.Split('|'))
                    if ((item.Split(':')[1] == value) || (item.Split(':')[0] == value))
                    {
                        value = item.Split(':')[0];
                        result = true;
                        break;
                    }
            }

            if (!result)
                value = "";
        }

        /// <summary>
        /// Picks an item of Extra with equal chance and returns its label. For formats without a
        /// list the value is "".
        /// </summary>
        void ListSubstituteValueWithRandomLabel(string key, ref string value)
        {
            value = "";

            if ((optionMapping[key].Format == Format.LIST_BOOL) ||
                 (optionMapping[key].Format == Format.LIST_HEX) ||
                 (optionMapping[key].Format == Format.LIST_UINT) ||
                 (optionMapping[key].Format == Format.LIST_INT))
            {
                string item = optionMapping[key].Extra.Split('|').GetValue(rand.Next(0, optionMapping[key].Extra.Split('|').Length)).ToString();
                value = item.Split(':')[1];
            }
        }

        /// <summary>
        /// Gives the widest text the format can produce, for use as a control's MaxLength. Formats
        /// not listed, such as BOOL and TIMESTAMP, give 0, which callers treat as no limit.
        /// </summary>
        private int GetMaxLengthAsString(string key)
        {
            int length = 0;

            switch (optionMapping[key].Format)
            {
                case Format.NUM_HEX:
                    // "0x" plus two digits per byte, so Size 4 gives 10.
                    length = 2 + optionMapping[key].Size * 2;
                    break;
                case Format.NUM_UINT:
                    // Number of digits in the largest value: 20, 10, 5 and 3 for sizes 8, 4, 2 and
                    // 1.
                    switch (optionMapping[key].Size)
                    {
                        case 8:
                            length = ulong.MaxValue.ToString().Length;
                            break;
                        case 4:
                            length = uint.MaxValue.ToString().Length;
                            break;
                        case 2:
                            ushort min_2byte_unsigned = UInt16.MaxValue;
                            length = min_2byte_unsigned.ToString().Length;
                            break;
                        case 1:
                            byte min_1byte_unsigned = Byte.MaxValue;
                            length = min_1byte_unsigned.ToString().Length;
                            break;
                    }
                    break;
                case Format.NUM_INT:
                    // The minimum value is used so the minus sign is counted: 20, 11, 6 and 4
                    // characters for sizes 8, 4, 2 and 1.
                    switch (optionMapping[key].Size)
                    {
                        case 8:
                            length = long.MinValue.ToString().Length;
                            break;
                        case 4:
                            length = Int32.MinValue.ToString().Length;
                            break;
                        case 2:
                            short min_2byte = Int16.MinValue;
                            length = min_2byte.ToString().Length;
                            break;
                        case 1:
                            sbyte min_1byte = sbyte.MinValue;
                            length = min_1byte.ToString().Length;
                            break;
                    }
                    break;
                case Format.LIST_BOOL:
                case Format.LIST_HEX:
                case Format.LIST_UINT:
                case Format.LIST_INT:
                    // Length of the longest label, since combo boxes show labels rather than raw
                    // values.
                    foreach (string item in optionMapping[key].Extra.Split('|'))
                        if (length < item.Split(':')[1].Length)
                            length = item.Split(':')[1].Length;
                    break;
                case Format.ASCII_STRING:
                    length = optionMapping[key].Size;
                    break;
                case Format.UTF8_STRING:
                    length = optionMapping[key].Size;
                    break;
                case Format.IPV4:
                    length = 15;        //4 * 3 digit plus 3 dots
                    break;
            }

            return length;
        }

        /// <summary>
        /// Loads the device's options into the shared image after switching to the mapping for
        /// schema_version, which also resizes the image. An OPEN result of 2 starts the block read.
        /// An invalid PIN shows a message, and any other result returns false with no message. On
        /// success the image is saved to READ_PROG_BIN_FILENAME, and the port is closed in every
        /// case.
        /// </summary>
        public bool ReadProgOptions(Byte[] pin, uint schema_version, uint size, ToolStripProgressBar progBar = null)
        {
            bool res = false;

            try
            {
                // read with the mapping of the device's scheme, as WriteProgOptions does
                EnsureMappingForScheme((byte)schema_version);
                switch (SerialCommunication.PerformOperation(ComAddress.COM_ADDRESS_CONTROLLER, SerialCommunication.CMD_OPEN, pin))
                {
                    case 2:
                        // The read fills the whole current image, so its length, set by the
                        // mapping just ensured, decides how many bytes are requested.
                        res = ReadProgOptionsFromDevice(ref ProgOptions.progOptionsData, ref progBar);
                        if (res == false)
                            MessageBox.Show(PipeFunction.GET_String("Error reading the programming options!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case SerialCommunication.RESULT_INVALID_PIN:
                        MessageBox.Show(PipeFunction.GET_String("_Error opening programming session: invalid PIN!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
            }
            catch
            {
                MessageBox.Show(PipeFunction.GET_String("_Error reading the programming options!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                res = false;
            }

            // A failure to save the file makes the whole result false, even though the image was
            // read.
            if (res == true) try
            {
                using (FileStream fs = File.Open(READ_PROG_BIN_FILENAME, FileMode.Create))
                {
                    new BinaryWriter(fs).Write(ProgOptions.progOptionsData, 0, ProgOptions.progOptionsData.Length);

                }
                res = true;
            }
            catch
            {
                MessageBox.Show(PipeFunction.GET_String("_Error creating the programming options .bin file!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                res = false;
            }
            SerialCommunication.ClosePort();
            return res;
        }

        /// <summary>
        /// Reads the first Size bytes of the options area, where Size comes from the mapping entry
        /// "header", in blocks of up to 1024. A short read ends the loop and leaves the rest of the
        /// array zero, so callers see zeros rather than an error.
        /// </summary>
        private byte[] ReadHeaderData()
        {
            // Read header memory bytes
            byte[] headerData = new byte[optionMapping["header"].Size];

            UInt16 remainingBytes = MEMORY_BLOCK_SIZE;
            UInt32 remaining = (UInt32)headerData.Length;
            UInt32 position = 0;

            while (remaining > 0)
            {
                if (remainingBytes > remaining)
                    remainingBytes = Convert.ToUInt16(remaining);
                if (SerialCommunication.ReadMemory(ComAddress.COM_ADDRESS_CONTROLLER,
                                                   ref headerData,
                                                   position, // arrayPosition
                                                   (PROG_OPTIONS_ADDRESS + position),
                                                   remainingBytes) == remainingBytes)
                {
                    remaining -= remainingBytes;
                    position += remainingBytes;
                }
                else
                {
                    remaining = 0;
                }
                // Lets the UI process pending messages between blocks, as the other block loops
                // also do.
                Application.DoEvents();
            }
            return headerData;
        }

        /// <summary>
        /// Fills the whole array from the options area block by block. It returns true only if
        /// every byte arrived; the first short read ends the loop.
        /// </summary>
        private bool ReadProgOptionsFromDevice(ref Byte[] byteArray, ref ToolStripProgressBar progBar)
        {
            bool result = false;

            UInt16 remainingBytes = MEMORY_BLOCK_SIZE;
            UInt32 remaining = (UInt32)byteArray.Length;
            UInt32 tmp = (UInt32)byteArray.Length;
            UInt32 position = 0;

            while (remaining > 0)
            {
                if (remainingBytes > remaining)
                    remainingBytes = Convert.ToUInt16(remaining);
                if (SerialCommunication.ReadMemory(ComAddress.COM_ADDRESS_CONTROLLER,
                                                   ref byteArray,
                                                   position, // arrayPosition
                                                   (PROG_OPTIONS_ADDRESS + position),
                                                   remainingBytes) == remainingBytes)
                {
                    remaining -= remainingBytes;
                    position += remainingBytes;
                }
                else
                {
                    remaining = 0;
                }
                if (progBar != null)
                    progBar.Value = Convert.ToInt16(progBar.Maximum * position / tmp % progBar.Maximum);
                Application.DoEvents();
            }

            if (position == tmp)
                result = true;


            return result;
        }

        /// <summary>
        /// Replaces byteArray with dataLength bytes read from just past the solution header. The
        /// first failed block stops the loop and gives false. A dataLength of 0 gives an empty
        /// array and true.
        /// </summary>
        public bool ReadTreeFromDevice(ref byte[] byteArray, uint dataLength)
        {
            bool result = false;

            // create byteArray of required size 
            byteArray = new byte[(int)dataLength];

            ushort remainingBytes = MEMORY_BLOCK_SIZE;

            uint tmp = dataLength;      // save original length
            uint position = dataLength;

            position = 0;
            while (position < tmp)
            {
                // adapt size of data block
                ushort tBytes = remainingBytes;
                if (tBytes > (tmp - position))
                    tBytes = Convert.ToUInt16((tmp - position));

                // read data after the header to byteArray
                if (SerialCommunication.ReadMemory(ComAddress.COM_ADDRESS_CONTROLLER,
                                                   ref byteArray,
                                                   position, // arrayPosition
                                                   (SOLUTION_ADDRESS + (uint)SOLUTION_HEADER_SIZE + position),
                                                   tBytes) == tBytes)
                {
                    position += tBytes;
                }
                else
                    break; // error
            }

            if (position == tmp)
                result = true; // all data read succesfully

            return result;
        }

        /// <summary>
        /// Reads the solution header from SOLUTION_ADDRESS into a new array. The block size equals
        /// the header size, so one request normally covers it; ParseHeaderPacket decodes the
        /// result.
        /// </summary>
        public bool ReadHeaderTreeFromDevice(ref byte[] byteArray)
        {
            bool result = false;

            // create byteArray of required size 
            byteArray = new byte[SOLUTION_HEADER_SIZE];

            ushort remainingBytes = SOLUTION_HEADER_SIZE;
            uint remaining = (uint)byteArray.Length;
            uint tmp = (uint)byteArray.Length;
            uint position = 0;

            while (remaining > 0)
            {
                if (remainingBytes > remaining)
                    remainingBytes = Convert.ToUInt16(remaining);
                if (SerialCommunication.ReadMemory(ComAddress.COM_ADDRESS_CONTROLLER,
                                                   ref byteArray,
                                                   position, // arrayPosition
                                                   (SOLUTION_ADDRESS + position),
                                                   remainingBytes) == remainingBytes)
                {
                    remaining -= remainingBytes;
                    position += remainingBytes;
                }
                else
                {
                    remaining = 0;
                }
            }

            if (position == tmp)
                result = true;


            return result;
        }

        /// <summary>
        /// Copies options between the image and the sensor model: first the sensor map, then each
        /// detector, NAC and relay map. Each map key is an option name with an optional [n], and n
        /// is used directly as a byte offset, not multiplied by Size. Detectors add i_position *
        /// 98, and NAC and relay entries add i_position * 72.
        /// </summary>
        public void TransferPRG(Operation operation, R_Sensor sensor)
        {
            //iterate throu I/O,Detector,Sensor registers

            switch (operation)
            {
                case ProgOptions.Operation.READ:
                    {
                        Dictionary<string, string> tmpMap = new Dictionary<string, string>();
                        {
                            foreach (var item in sensor.GET_SensorMap())
                            {
                                // For example, key "x.y[4]" reads option "x.y" at offset 4, and a
                                // key without brackets reads at offset 0.
                                string key = item.Key.Contains("[")
                                    ? item.Key.Substring(0, item.Key.LastIndexOf('['))
                                    : item.Key;
                                int bitIndex = item.Key.LastIndexOf('[');
                                int lastIndex = item.Key.LastIndexOf(']');
                                int i = 0;
                                if ((bitIndex > 0) && (lastIndex > 0) && (lastIndex > bitIndex + 1))
                                    i = int.Parse(item.Key.Substring(bitIndex + 1, lastIndex - bitIndex - 1));

                                // Results are stored under the original key, brackets included, so
                                // SET_SensorMap gets back the same keys it handed out.
                                tmpMap.Add(item.Key, ReadData(key, i, 0));
                            }
                            sensor.SET_SensorMap(tmpMap);
                        }

                        {
                            // ATE parameter reads are addressed by indexing this two-entry list
                            // with i_position, one entry each for positions 0 and 1.
                            List<ComAddress> ateList = new List<ComAddress>();
                            ateList.Add(ComAddress.COM_ADDRESS_DETECTOR1);
                            ateList.Add(ComAddress.COM_ADDRESS_DETECTOR2);

                            foreach (R_Detector det in sensor.i_detectors)
                            {
                                // The same tmpMap is cleared and refilled for each detector and
                                // each I/O, after the previous contents were handed over.
                                tmpMap.Clear();
                                foreach (var item in det.GET_Map())
                                {
                                    string key = item.Key.Contains("[")
                                        ? item.Key.Substring(0, item.Key.LastIndexOf('['))
                                        : item.Key;
                                    int bitIndex = item.Key.LastIndexOf('[');
                                    int lastIndex = item.Key.LastIndexOf(']');
                                    // For example, a detector at position 1 with key "k[3]" reads
                                    // at offset 98 + 3 = 101.
                                    int i = det.i_position * 98;
                                    if ((bitIndex > 0) && (lastIndex > 0) && (lastIndex > bitIndex + 1))
                                        i += int.Parse(item.Key.Substring(bitIndex + 1, lastIndex - bitIndex - 1));

                                    tmpMap.Add(item.Key, ReadData(key, i, 0));
                                }
                                det.SET_Map(tmpMap);

                                if (det.s_enabled)
                                {
                                    AteParams ateParam = new AteParams();
                                    // For enabled detectors, the serial from the ATE parameters is
                                    // shown as eight lower-case hex digits, so 0x1A2B gives
                                    // "00001a2b".
                                    SerialCommunication.ReadDetectorAteParams(ateList[det.i_position], ref ateParam);
                                    det.s_serial = ateParam.serial.ToString("x8");
                                }
                            }
                        }

                        foreach (R_IO io in sensor.i_nac)
                        {
                            tmpMap.Clear();
                            foreach (var item in io.GET_IOMap())
                            {
                                string key = item.Key.Contains("[")
                                    ? item.Key.Substring(0, item.Key.LastIndexOf('['))
                                    : item.Key;
                                int bitIndex = item.Key.LastIndexOf('[');
                                int lastIndex = item.Key.LastIndexOf(']');
                                // For example, a NAC at position 2 with key "k[5]" reads at 2 * 72
                                // + 5 = 149.
                                int i = io.i_position * 72;
                                if ((bitIndex > 0) && (lastIndex > 0) && (lastIndex > bitIndex + 1))
                                    i += int.Parse(item.Key.Substring(bitIndex + 1, lastIndex - bitIndex - 1));

                                tmpMap.Add(item.Key, ReadData(key, i, 0));
                            }
                            io.SET_IOMap(tmpMap);
                        }

                        foreach (R_IO rele in sensor.i_rele)
                        {
                            tmpMap.Clear();
                            foreach (var item in rele.GET_IOMap())
                            {
                                string key = item.Key.Contains("[")
                                    ? item.Key.Substring(0, item.Key.LastIndexOf('['))
                                    : item.Key;
                                int bitIndex = item.Key.LastIndexOf('[');
                                int lastIndex = item.Key.LastIndexOf(']');
                                // Relays use the same 72-byte stride as NACs, counted from their
                                // own i_position.
                                int i = rele.i_position * 72;
                                if ((bitIndex > 0) && (lastIndex > 0) && (lastIndex > bitIndex + 1))
                                    i += int.Parse(item.Key.Substring(bitIndex + 1, lastIndex - bitIndex - 1));

                                tmpMap.Add(item.Key, ReadData(key, i, 0));
                            }
                            rele.SET_IOMap(tmpMap);
                        }

                        break;
                    }

                case ProgOptions.Operation.WRITE:
                    {
                        foreach (var item in sensor.GET_SensorMap())
                        {
                            // Sensor entries are written one at a time. An exception from any of
                            // them, such as a bad bracket number or an unknown key, skips only
                            // that entry.
                            try
                            {
                                string key = item.Key.Contains("[")
                                    ? item.Key.Substring(0, item.Key.LastIndexOf('['))
                                    : item.Key;
                                int start = item.Key.LastIndexOf('[');
                                int end = item.Key.LastIndexOf(']');
                                int j = 0;
                                if ((start > 0) && (end > 0) && (end > start + 1))
                                    j = int.Parse(item.Key.Substring(start + 1, end - start - 1));
                                WriteData(key, j, 0, item.Value);
                            }
                            catch (Exception) { 
                                continue;
                            }
                        }

                        foreach (R_Detector det in sensor.i_detectors)
                        {
                            foreach (var item in det.GET_Map())
                            {
                                string key = item.Key.Contains("[")
                                    ? item.Key.Substring(0, item.Key.LastIndexOf('['))
                                    : item.Key;

                                int start = item.Key.LastIndexOf('[');
                                int end = item.Key.LastIndexOf(']');

                                int j = det.i_position * 98;
                                if ((start > 0) && (end > 0) && (end > start + 1))
                                    j += int.Parse(item.Key.Substring(start + 1, end - start - 1));

                                // Empty detector values are not written, so the image keeps its
                                // current bytes for them.
                                if (item.Value != "")
                                    WriteData(key, j, 0, item.Value);
                            }
                        }

                        foreach (R_IO io in sensor.i_nac)
                        {
                            foreach (var item in io.GET_IOMap())
                            {
                                string key = item.Key.Contains("[")
                                    ? item.Key.Substring(0, item.Key.LastIndexOf('['))
                                    : item.Key;

                                int start = item.Key.LastIndexOf('[');
                                int end = item.Key.LastIndexOf(']');

                                int j = io.i_position * 72;
                                if ((start > 0) && (end > 0) && (end > start + 1))
                                    j += int.Parse(item.Key.Substring(start + 1, end - start - 1));

                                // NAC and relay entries are written even when empty, so an empty
                                // numeric value shows WriteData's error message.
                                WriteData(key, j, 0, item.Value);
                            }
                        }

                        foreach (R_IO rel in sensor.i_rele)
                        {
                            foreach (var item in rel.GET_IOMap())
                            {
                                string key = item.Key.Contains("[")
                                    ? item.Key.Substring(0, item.Key.LastIndexOf('['))
                                    : item.Key;

                                int start = item.Key.LastIndexOf('[');
                                int end = item.Key.LastIndexOf(']');

                                int j = rel.i_position * 72;
                                if ((start > 0) && (end > 0) && (end > start + 1))
                                    j += int.Parse(item.Key.Substring(start + 1, end - start - 1));

                                WriteData(key, j, 0, item.Value);
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Sends the shared image to the device in this order: switch to the mapping for
        /// schema_version, open the session with the PIN, read the device header and refuse if it
        /// is newer, erase flash, store the CRC, save a copy to file, write the blocks and close
        /// the session. The finally block sends CLOSE and closes the port on every path, including
        /// the early returns.
        /// </summary>
        public bool WriteProgOptions(Byte[] pin, uint schema_version, uint size, ToolStripProgressBar progBar = null)
        {
            try
            {
                bool res = false;

                try
                {
                    // ensure mapping matches device scheme before writing
                    EnsureMappingForScheme((byte)schema_version);
                    // Any OPEN result other than 2 returns false at once with no message; the
                    // finally block still runs.
                    if (SerialCommunication.PerformOperation(ComAddress.COM_ADDRESS_CONTROLLER, SerialCommunication.CMD_OPEN, pin) != 2)
                        return false;

                    // The header.size and header.schemeVersion addresses index this array
                    // directly, so both fields must lie within the first Size bytes of the
                    // "header" entry.
                    byte[] headerData = ReadHeaderData();
                    // A device header whose size or scheme version is newer than this software
                    // produces a message here and stops before the erase and write below.
                    if ((BitConverter.ToUInt32(headerData, (int)optionMapping["header.size"].Address) > size) || (headerData[optionMapping["header.schemeVersion"].Address] > schema_version))
                    {
                        MessageBox.Show(PipeFunction.GET_String("_Firmware version not supported by this software version, please update and retry!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // The erase is accepted when it returns OK or TOO_MANY_BLOCKS. Other results
                    // show a message and skip the write, leaving res false.
                    byte result = SerialCommunication.PerformOperation(ComAddress.COM_ADDRESS_CONTROLLER, SerialCommunication.CMD_FLASH_ERASE, pin);
                    switch (result)
                    {
                        case SerialCommunication.RESULT_OK:
                        case SerialCommunication.RESULT_TOO_MANY_BLOCKS:
                            // Stores the CRC result in bytes 0 to 3 of the image before saving and
                            // writing. The call gets a length of Length - 4 and 4 as its last
                            // argument, and the CRC is recomputed on every write.
                            BitConverter.GetBytes(Crc.Crc32(progOptionsData, (uint)(progOptionsData.Length - 4), 0x4)).CopyTo(progOptionsData, 0);
                            try
                            {
                                using (FileStream fs = File.Open(WRITE_PROG_BIN_FILENAME, FileMode.Create))
                                {
                                    new BinaryWriter(fs).Write(progOptionsData, 0, progOptionsData.Length);
                                }
                            }
                            catch
                            {
                                MessageBox.Show(PipeFunction.GET_String("_Error creating the programming options .bin file!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            // A failure to save the copy above only shows a message; the device
                            // write still runs.
                            res = WriteProgOptionsToDevice(ref progOptionsData, ref progBar);
                            if (res == false)
                                MessageBox.Show(PipeFunction.GET_String("_Error writing the programming options!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            result = SerialCommunication.PerformOperation(ComAddress.COM_ADDRESS_CONTROLLER, SerialCommunication.CMD_CLOSE, pin);
                            // A timeout on CLOSE counts as success, and only other results show
                            // the closing error.
                            switch (result)
                            {
                                case SerialCommunication.RESULT_OK:
                                case SerialCommunication.RESULT_TIMEOUT:
                                    break;
                                default:
                                    MessageBox.Show(PipeFunction.GET_String("_Error closing programming session!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;

                            }
                            break;
                        case SerialCommunication.RESULT_INVALID_PIN:
                            MessageBox.Show(PipeFunction.GET_String("_Error opening programming session: invalid PIN!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        case SerialCommunication.RESULT_BUSY:
                            MessageBox.Show(PipeFunction.GET_String("_Error opening programming session: device busy!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        default:
                            MessageBox.Show(PipeFunction.GET_String("_Error opening programming session!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;

                    }
                }
                catch
                {
                    // Exceptions in the inner block, such as a missing mapping key, show a message
                    // and return false.
                    MessageBox.Show(PipeFunction.GET_String("_Error writing the programming options!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    res = false;
                }
                return res;
            }
            catch (Exception)
            { }
            finally
            {
                SerialCommunication.PerformOperation(ComAddress.COM_ADDRESS_CONTROLLER, SerialCommunication.CMD_CLOSE, pin);
                SerialCommunication.ClosePort();
            }
            // Reached only when an exception escapes the inner handler's message box; the finally
            // block has already closed the session.
            return false;
        }

        /// <summary>
        /// Writes the array to the options area in blocks of up to 1024 bytes, stopping at the
        /// first failed write, with the same progress formula as the read. Returns true only when
        /// every byte was sent.
        /// </summary>
        private bool WriteProgOptionsToDevice(ref Byte[] byteArray, ref ToolStripProgressBar progBar)
        {
            bool result = false;

            UInt16 remainingBytes = MEMORY_BLOCK_SIZE;
            UInt32 remaining = (UInt32)byteArray.Length;
            UInt32 tmp = (UInt32)byteArray.Length;
            UInt32 position = 0;

            while (remaining > 0)
            {
                if (remainingBytes > remaining)
                    remainingBytes = Convert.ToUInt16(remaining);

                if (SerialCommunication.WriteMemory(ComAddress.COM_ADDRESS_CONTROLLER,
                                                    ref byteArray,
                                                    position, // arrayPosition
                                                    (PROG_OPTIONS_ADDRESS + position),
                                                    remainingBytes))
                {
                    remaining -= remainingBytes;
                    position += remainingBytes;
                }
                else
                {
                    remaining = 0;
                }
                if (progBar != null)
                    progBar.Value = Convert.ToInt16(progBar.Maximum * position / tmp % progBar.Maximum);
                Application.DoEvents();
            }

            if (position == tmp)
                result = true;


            return result;
        }

        /// <summary>
        /// Builds the 64-byte solution header in big-endian order. Bytes 0 to 7 hold the UTC
        /// DateTime ticks, 8 to 15 the version in UTF-8 padded with zeros, 16 to 19 the CRC32 of
        /// data, and 20 to 23 the data length; bytes 24 to 63 stay zero. Any exception is logged
        /// and null is returned.
        /// </summary>
        public byte[] CreateHeaderPacket(string version, byte[] data)
        {
            try
            {
                // Ensure the version string fits within 8 characters
                if (version.Length > 8)
                {
                    // A version longer than 8 characters is refused here. A shorter version whose
                    // UTF-8 form exceeds 8 bytes makes Array.Copy throw instead, and both cases
                    // end in null from the catch.
                    throw new ArgumentException($"Version string must be at most {8} characters.");
                }

                // Create a buffer for the entire packet
                byte[] packet = new byte[SOLUTION_HEADER_SIZE];

                // Get the current date and time in UTC
                DateTime currentDate = DateTime.UtcNow;

                // Convert DateTime to byte array (8 bytes)
                byte[] dateBytes = BitConverter.GetBytes(currentDate.Ticks);
                // Bytes are reversed on little-endian machines, so the stored order is big-endian
                // on any platform; ParseHeaderPacket reverses them the same way.
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(dateBytes);
                }
                Array.Copy(dateBytes, 0, packet, 0, 8);

                // Convert version string to byte array (8 bytes)
                byte[] versionBytes = new byte[8];
                byte[] versionBytesTemp = Encoding.UTF8.GetBytes(version);  // Use UTF8 encoding
                Array.Copy(versionBytesTemp, versionBytes, versionBytesTemp.Length);

                Array.Copy(versionBytes, 0, packet, 8, 8);   // Copy to packet

                // Convert CRC32 result to byte array (4 bytes)
                byte[] crcBytes = BitConverter.GetBytes(Crc.Crc32(data, (uint)data.Length, 0));
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(crcBytes);
                }
                // The CRC covers the whole data array from index 0.
                Array.Copy(crcBytes, 0, packet, 16, 4);

                // Convert data length to byte array (4 bytes)
                byte[] dataLengthBytes = BitConverter.GetBytes((uint)data.Length);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(dataLengthBytes);
                }
                // The length field holds data.Length as an unsigned 32-bit big-endian value, which
                // ReadTreeFromDevice can later take as its dataLength.
                Array.Copy(dataLengthBytes, 0, packet, 20, 4);

                return packet;
            }
            catch (Exception except)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(except, "Error while creating header packet.");
                return null;
            }
        }

        /// <summary>
        /// Reverses CreateHeaderPacket. It returns null for a null array, a length other than 64,
        /// or all-zero bytes; otherwise it returns the date, the version without trailing zeros,
        /// the CRC and the data length. Ticks outside DateTime's range throw, are logged, and also
        /// give null.
        /// </summary>
        public HeaderInfo ParseHeaderPacket(byte[] header)
        {
            try
            {
                // Check if header array has correct size
                if (header == null || header.Length != SOLUTION_HEADER_SIZE)
                {
                    return null;  // Returning null if the header is not of the correct size
                }

                // Check for an empty header array (i.e., 0x00000000000000000000000000000000000...) 
                // This means the table returned from the device is empty
                if (header.All(b => b == 0))
                {
                    return null;
                }

                int index = 0;  // Start at the beginning of the array

                // Timestamp (8 bytes)
                byte[] timestampBytes = header.Skip(index).Take(8).ToArray();
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(timestampBytes);
                }
                long timestamp = BitConverter.ToInt64(timestampBytes, 0);
                DateTime date = new DateTime(timestamp, DateTimeKind.Utc);
                index += 8;

                // Version (8 bytes)
                byte[] versionBytes = header.Skip(index).Take(8).ToArray();
                // TrimEnd removes only trailing zero padding; a zero in the middle of the version
                // stays in the string.
                string version = Encoding.UTF8.GetString(versionBytes).TrimEnd('\0');  // Use UTF8 encoding and remove padding
                index += 8;

                // CRC (4 bytes)
                byte[] dataLengthBytes = header.Skip(index).Take(4).ToArray();
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(dataLengthBytes);
                }
                // Bytes 16 to 19, read back big-endian as the CRC value.
                uint crc = BitConverter.ToUInt32(dataLengthBytes, 0);
                index += 4;

                // Data length (4 bytes)
                byte[] dataSizeBytes = header.Skip(index).Take(4).ToArray();
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(dataSizeBytes);
                }
                // Bytes 20 to 23; bytes 24 to 63 are not read.
                uint dataSize = BitConverter.ToUInt32(dataSizeBytes, 0);


                // Assign values to HeaderInfo object
                HeaderInfo headerInfo = new HeaderInfo
                {
                    Date = date,
                    Version = version,
                    Crc = crc,
                    DataLength = dataSize
                };

                return headerInfo;
            }
            catch (Exception except)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(except, "Error parsing header packet.");
                return null;
            }
        }

        /// <summary>
        /// Stores a solution: it opens the session with the PIN, erases flash, writes headerArray
        /// at SOLUTION_ADDRESS in one request, then writes fileArray in blocks of up to 1024 bytes
        /// starting SOLUTION_HEADER_SIZE bytes later. It returns true only when every data byte is
        /// written. The finally block sends CLOSE and closes the port on every path, including the
        /// early returns.
        /// </summary>
        public bool WriteTreeToDevice(Byte[] pin, byte[] headerArray, byte[] fileArray)
        {
            bool result = false;

            byte res;

            ushort remainingBytes = MEMORY_BLOCK_SIZE;
            uint position = (uint)SOLUTION_HEADER_SIZE;
            uint tmp = (uint)SOLUTION_HEADER_SIZE;

            position = (uint)SOLUTION_HEADER_SIZE;

            try
            {
                // An OPEN result other than 2 is only logged, with no message box.
                if (SerialCommunication.PerformOperation(ComAddress.COM_ADDRESS_CONTROLLER, SerialCommunication.CMD_OPEN, pin) != 2)
                {
                    NLog.LogManager.GetCurrentClassLogger().Warn("PIN verification failed. Aborting write operation.");
                    return false;
                }

                // The erase must return OK or TOO_MANY_BLOCKS before the header is written; other
                // results show a message and the method returns false.
                res = SerialCommunication.PerformOperation(ComAddress.COM_ADDRESS_CONTROLLER, SerialCommunication.CMD_FLASH_ERASE, pin);

                switch (res)
                {

                    case SerialCommunication.RESULT_OK:
                    case SerialCommunication.RESULT_TOO_MANY_BLOCKS:
                        // Write the header packet with info
                        if (SerialCommunication.WriteMemory(ComAddress.COM_ADDRESS_CONTROLLER,
                                                ref headerArray,
                                                0, // write header at position 0
                                                SOLUTION_ADDRESS,
                                                (ushort)headerArray.Length)) // fixed size of header - never change!!
                        {
                            position -= (uint)SOLUTION_HEADER_SIZE;
                            tmp += (uint)SOLUTION_HEADER_SIZE;
                            NLog.LogManager.GetCurrentClassLogger().Info("Header successfully written to memory.");
                        }
                        else
                        {
                            NLog.LogManager.GetCurrentClassLogger().Error("Error: header could not be written to memory.");
                            return false;
                        }

                        // Continue with solution data
                        position = (uint)fileArray.Length;
                        tmp = (uint)fileArray.Length;

                        // Write the data
                        position = 0;
                        // Offsets run from 0 to fileArray.Length, and the device address is
                        // SOLUTION_ADDRESS + 64 + position, matching ReadTreeFromDevice. For
                        // example, 2500 bytes go as 1024, 1024 and 452.
                        while (position < tmp)
                        {
                            // Adjust block size if too large
                            ushort tBytes = remainingBytes;
                            if (tBytes > (tmp - position))
                                tBytes = Convert.ToUInt16((tmp - position));

                            if (SerialCommunication.WriteMemory(ComAddress.COM_ADDRESS_CONTROLLER,
                                                                ref fileArray,
                                                                position, // arrayPosition
                                                                (SOLUTION_ADDRESS + (uint)SOLUTION_HEADER_SIZE + position),
                                                                tBytes))
                            {
                                position += tBytes;
                            }
                            else
                            {
                                NLog.LogManager.GetCurrentClassLogger().Error($"Error writing solution data at offset {position}. Aborting.");
                                // A failed block stops the loop. Blocks already written stay on
                                // the device, and the result is false.
                                break;
                            }
                        }

                        if (position == tmp)
                        {
                            NLog.LogManager.GetCurrentClassLogger().Info("Solution data successfully written to memory.");
                            result = true;
                        }
                        else
                        {
                            NLog.LogManager.GetCurrentClassLogger().Warn("Partial write of solution data.");
                        }
                        break;


                    case SerialCommunication.RESULT_INVALID_PIN:
                        MessageBox.Show(PipeFunction.GET_String("_Error opening programming session: invalid PIN!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        NLog.LogManager.GetCurrentClassLogger().Error("Invalid PIN provided.");
                        break;
                    case SerialCommunication.RESULT_BUSY:
                        MessageBox.Show(PipeFunction.GET_String("_Error opening programming session: device busy!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        NLog.LogManager.GetCurrentClassLogger().Error("Device is busy. Cannot open programming session.");
                        break;

                    default:
                        MessageBox.Show(PipeFunction.GET_String("_Error opening programming session!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        NLog.LogManager.GetCurrentClassLogger().Error($"Unexpected error opening programming session: result code {res}");
                        break;
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex, "Exception occurred during WriteTreeToDevice.");
            }
            finally
            {
                SerialCommunication.PerformOperation(ComAddress.COM_ADDRESS_CONTROLLER, SerialCommunication.CMD_CLOSE, pin);
                SerialCommunication.ClosePort();
            }

            return result;
        }

        /// <summary>
        /// Sends the timestamp to the controller and shows a message when the call reports failure
        /// or throws. The port is closed afterwards in both cases.
        /// </summary>
        public bool SetDateTime(uint timestamp)
        {
            bool res = false;

            try
            {
                res = SerialCommunication.SetDateTime(ComAddress.COM_ADDRESS_CONTROLLER, timestamp);

                if (res == false)
                    MessageBox.Show(PipeFunction.GET_String("_Error setting date / time"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch
            {
                MessageBox.Show(PipeFunction.GET_String("_Error writing the programming options!"), Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                res = false;
            }

            SerialCommunication.ClosePort();

            return res;
        }

        #region Compatibility helpers
        /// <summary>
        /// Four header fields read directly from device memory; each stays 0 when the read fails.
        /// </summary>
        public sealed class ProgrammingHeader
        {
            public byte Language { get; set; }
            public uint Size { get; set; }
            public byte SchemeVersion { get; set; }
            public uint ProgrammingVersion { get; set; }
        }

        /// <summary>
        /// Reads the language, size, scheme version and programming version fields straight from
        /// device memory. Each address is PROG_OPTIONS_ADDRESS plus the field's address in the
        /// mapping loaded at that moment. Multi-byte fields are decoded in the machine's byte
        /// order. On an exception the header is reset and false returned; the port is closed in
        /// every case.
        /// </summary>
        public bool TryReadProgrammingHeader(out ProgrammingHeader header)
        {
            header = new ProgrammingHeader();
            bool ok = false;
            try
            {
                // Read directly from mapped registers
                byte[] b1 = new byte[1];
                SerialCommunication.ReadMemory(ComAddress.COM_ADDRESS_CONTROLLER, ref b1, 0, unchecked((uint)(PROG_OPTIONS_ADDRESS + optionMapping["header.language"].Address)), 1);
                header.Language = b1[0];

                byte[] b4 = new byte[4];
                SerialCommunication.ReadMemory(ComAddress.COM_ADDRESS_CONTROLLER, ref b4, 0, unchecked((uint)(PROG_OPTIONS_ADDRESS + optionMapping["header.size"].Address)), 4);
                header.Size = BitConverter.ToUInt32(b4, 0);

                byte[] b1s = new byte[1];
                SerialCommunication.ReadMemory(ComAddress.COM_ADDRESS_CONTROLLER, ref b1s, 0, unchecked((uint)(PROG_OPTIONS_ADDRESS + optionMapping["header.schemeVersion"].Address)), 1);
                header.SchemeVersion = b1s[0];

                byte[] b4v = new byte[4];
                SerialCommunication.ReadMemory(ComAddress.COM_ADDRESS_CONTROLLER, ref b4v, 0, unchecked((uint)(PROG_OPTIONS_ADDRESS + optionMapping["header.programmingVersion"].Address)), 4);
                header.ProgrammingVersion = BitConverter.ToUInt32(b4v, 0);
                // the options that follow (TransferPRG) use the device's scheme
                EnsureMappingForScheme(header.SchemeVersion);

                ok = true;
            }
            catch
            {
                // Any partly filled header is replaced, so callers never get a mix of read fields
                // and defaults.
                header = new ProgrammingHeader();
                ok = false;
            }
            finally
            {
                SerialCommunication.ClosePort();
            }
            return ok;
        }

        /// <summary>
        /// Returns the header that was read, or a new header with every field 0 when the read
        /// fails.
        /// </summary>
        public ProgrammingHeader ReadProgrammingHeader()
        {
            ProgrammingHeader header;
            if (TryReadProgrammingHeader(out header))
                return header;
            return new ProgrammingHeader();
        }
        #endregion
        #region Embedded mapping loading per scheme
        /// <summary>
        /// Schemes without an entry fall back in EnsureMappingForScheme: above 2 to rev2, else to rev1.
        /// </summary>
        static readonly Dictionary<byte, string> _schemaToMappingResource = new Dictionary<byte, string>()
        {
            // Legacy devices still on scheme 1 use rev1 mapping XML
            { 1, "PipeStudio.Utils.ProgrOptionsMapping.xml" },
            // New devices with scheme 2+ use rev2 mapping XML
            { 2, "PipeStudio.Utils.ProgrOptionsMapping_rev2.xml" }
        };

        /// <summary>
        /// Loads only when the chosen resource name differs from _currentMappingResource, so
        /// repeated calls for the same scheme do nothing. Returns false only when a needed load
        /// fails, and then the previous mapping and image size stay.
        /// </summary>
        private bool EnsureMappingForScheme(byte schemeVersion)
        {
            string resourceName;
            if (!_schemaToMappingResource.TryGetValue(schemeVersion, out resourceName))
                resourceName = _schemaToMappingResource[schemeVersion > 2 ? (byte)2 : (byte)1]; // newer schemes keep rev2, others fall back to legacy rev1
            if (string.Equals(_currentMappingResource, resourceName, StringComparison.Ordinal))
                return true;
            return LoadMappingFromEmbeddedResource(resourceName);
        }

        /// <summary>
        /// Parses the embedded XML into a new dictionary and commits it only after the whole
        /// document has parsed. Any error leaves the previous mapping, size and resource name as
        /// they were and returns false. &lt;option&gt; elements become entries, an
        /// &lt;optionsSize&gt; element sets the image length, and other elements are ignored.
        /// </summary>
        private bool LoadMappingFromEmbeddedResource(string resourceName)
        {
            try
            {
                var newMapping = new Dictionary<string, OptionMapping>();
                uint newOptionsSize = 0;
                using (System.IO.Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {
                    if (s == null)
                    {
                        NLog.LogManager.GetCurrentClassLogger().Error("Mapping resource not found: " + resourceName);
                        return false;
                    }
                    using (StreamReader sr = new StreamReader(s))
                    {
                        string xml = sr.ReadToEnd();
                        XElement root = XElement.Parse(xml);
                        foreach (var elem in root.Elements())
                        {
                            if (elem.Name.LocalName == "option")
                            {
                                // Each option needs name, format, size, repetition, bit, address
                                // and extra attributes. A missing attribute throws on .Value, an
                                // unknown format name throws in Enum.Parse, and a repeated name
                                // throws in Add; each ends in the catch. The address is
                                // hexadecimal without a prefix, so "1A" means byte 26.
                                newMapping.Add(elem.Attribute("name").Value, new OptionMapping(
                                    (Format)Enum.Parse(typeof(Format), elem.Attribute("format").Value),
                                    Int32.Parse(elem.Attribute("size").Value),
                                    Int32.Parse(elem.Attribute("repetition").Value),
                                    Int32.Parse(elem.Attribute("bit").Value),
                                    Int32.Parse(elem.Attribute("address").Value, System.Globalization.NumberStyles.HexNumber),
                                    elem.Attribute("extra").Value.ToString()));
                            }
                            else if (elem.Name.LocalName == "optionsSize")
                            {
                                // A later optionsSize element overrides an earlier one. Without
                                // any, the size stays 0 and the image keeps its current length.
                                newOptionsSize = UInt32.Parse(elem.Value);
                            }
                        }
                    }
                }
                // Commit mapping and ensure buffer size
                optionMapping = newMapping;
                ProgOptionsSize = newOptionsSize;
                // The image is resized after the new mapping is committed, so the new addresses
                // apply to an image of the new length.
                EnsureProgOptionsBufferSize();
                _currentMappingResource = resourceName;
                NLog.LogManager.GetCurrentClassLogger().Info($"Loaded mapping '{resourceName}' (scheme={GetCurrentSchemeVersionSafe()}, size={ProgOptionsSize})");
                return true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex, "Error loading mapping: " + resourceName);
                return false;
            }
        }
        /// <summary>
        /// Resizes the shared image to ProgOptionsSize while keeping its leading bytes. For
        /// example, growing from 3000 to 3500 copies all 3000 bytes and zero-fills 500, and
        /// shrinking drops the tail. A size of 0 leaves the image as it is, and an image already
        /// the right length stays the same array.
        /// </summary>
        private void EnsureProgOptionsBufferSize()
        {
            int desired = (int)ProgOptionsSize;
            if (desired <= 0)
                return;
            if (ProgOptions.progOptionsData == null || ProgOptions.progOptionsData.Length != desired)
            {
                byte[] existing = progOptionsData ?? new byte[0];
                byte[] buffer = new byte[desired];
                Buffer.BlockCopy(existing, 0, buffer, 0, Math.Min(existing.Length, buffer.Length));
                ProgOptions.progOptionsData = buffer;
            }
        }

        /// <summary>
        /// Finds which scheme key maps to the loaded resource. With no match, FirstOrDefault
        /// returns a default pair, so the result is 0; the value feeds the mapping log line.
        /// </summary>
        private byte GetCurrentSchemeVersionSafe()
        {
            try
            {
                // the scheme whose mapping resource is loaded
                return _schemaToMappingResource.FirstOrDefault(p => p.Value == _currentMappingResource).Key;
            }
            catch
            {
                return 0;
            }
        }
        #endregion
    }
}
