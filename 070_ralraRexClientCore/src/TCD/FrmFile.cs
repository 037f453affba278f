/*
 * Shows a modal dialog where the user picks a data file in one of three formats, a field
 * separator, and 1-based column numbers for a required batch identifier and for optional quantity,
 * divider and best-before columns. The public properties return these as 0-based indices, with
 * null for any optional column whose checkbox is off. Import closes the dialog with OK only when
 * the chosen file exists. On Load the last choices are read back from an XML file through the
 * nested settings class. On FormClosed they are written back whatever the dialog result, so they
 * carry over to the next opening.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using ralraRex.MetaData.Core;


namespace ralraRex.Client.Core.TCD
{
    public partial class FrmFile : Form
    {
        /// <summary>
        /// The three file types the dialog offers, one for each format radio button.
        /// </summary>
        public enum DataFileFormat : int
        {
            Text,
            DBase4,
            Csv
        }

        /// <summary>
        /// Reads the radio group directly. Csv is the fallback branch, so it is returned whenever
        /// neither the text nor the dBase button is checked.
        /// </summary>
        public DataFileFormat FileFormat
        {
            get
            {
                if (radioButtonFormatTxt.Checked)
                    return DataFileFormat.Text;
                else if (radioButtonFormatDbf.Checked)
                    return DataFileFormat.DBase4;
                else
                    return DataFileFormat.Csv;                
            }
        }

        /// <summary>
        /// Full path from the read-only box, filled only by the file dialog or by restored
        /// settings. It is empty after any format change.
        /// </summary>
        public string Filename
        {
            get
            {
                return textBoxFileName.Text;
            }
        }

        /// <summary>
        /// Delimiter box text. The designer limits it to one character, but the box can still be
        /// empty.
        /// </summary>
        public string Separator
        {
            get
            {
                return textBoxDelimiter.Text;
            }
        }

        /// <summary>
        /// Converts the 1-based spinner value to a 0-based column index. The spinner minimum of 1
        /// keeps the result at 0 or above. The designer default of 2 gives index 1.
        /// </summary>
        public int BarcodeFieldIndex
        {
            get
            {
                return (int) numBarcodeFieldNumber.Value - 1;
            }
        }

        /// <summary>
        /// Null when the quantity checkbox is off. Otherwise it is the 1-based spinner value minus
        /// one, so spinner 3 gives index 2.
        /// </summary>
        public int? QuantityFieldIndex
        {
            get
            {
                if (checkBoxQuantityEnabled.Checked)
                    return (int) numQuantityFieldNumber.Value - 1;
                else
                    return null;
            }
        }
        /// <summary>
        /// Same conversion as the quantity index, gated by the divider checkbox.
        /// </summary>
        public int? DividerFieldIndex
        {
            get
            {
                if (checkBoxDividerEnabled.Checked)
                    return (int)numDividerFieldNumber.Value - 1;
                else
                    return null;
            }
        }

        /// <summary>
        /// Same conversion, gated by the best-before checkbox.
        /// </summary>
        public int? BestBeforeFieldIndex
        {
            get
            {
                if(checkBoxBestBeforeEnabled.Checked)
                    return (int)numBestBeforeFieldNumber.Value - 1;
                else
                    return null;
            }
        }

        /// <summary>
        /// Settings file path, computed once per form instance. Both LoadSettings and SaveSettings
        /// use it.
        /// </summary>
        string _settingsFilePath = Path.Combine(Utils.TempDir(), "frmFile.xml");

        public FrmFile()
        {
            InitializeComponent();
            // These handlers are wired here rather than in the designer file. Restore therefore
            // runs just before first display, and save runs after the form has closed.
            Load += FrmFile_Load;
            FormClosed += FrmFile_FormClosed;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it. Closing raises FormClosed, so the
            // settings are saved on Cancel too.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // A missing path keeps the dialog open with a warning. An empty path from a
            // just-changed format also lands here, because File.Exists returns false for it.
            if (!File.Exists(Filename))
            {
                MessageBox.Show("Указанного файла не существует", "Предупреждение");
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// All three radio buttons share this handler, so it runs for the button being unchecked as
        /// well as for the one being checked.
        /// </summary>
        private void radioButtonFormat_CheckedChanged(object sender, EventArgs e)
        {
            // Clears the chosen file so that a file picked under the previous format filter is not
            // imported as the new format.
            textBoxFileName.Text = "";
            // Only the text and CSV formats use a separator, so the delimiter box is disabled for
            // dBase.
            textBoxDelimiter.Enabled = radioButtonFormatTxt.Checked || radioButtonFormatCsv.Checked;
            if (radioButtonFormatTxt.Checked)
            {
                openFileDialog.Filter = "Текстовый файл (*.txt)|*.txt";
                openFileDialog.DefaultExt = "*.txt";                
            }
            else if (radioButtonFormatDbf.Checked)
            {
                openFileDialog.Filter = "Файл dBase IV (*.dbf)|*.dbf";
                openFileDialog.DefaultExt = "*.dbf";
            }
            else
            {
                openFileDialog.Filter = "Файл CSV (*.csv)|*.csv";
                openFileDialog.DefaultExt = "*.csv";
            }
        }

        private void buttonSelectFile_Click(object sender, EventArgs e)
        {
            // The path is copied into the box only on OK, so cancelling the dialog keeps the
            // earlier choice.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxFileName.Text = openFileDialog.FileName;
            }
        }

        private void checkBoxQuantityEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The label and spinner follow the checkbox together. The matching index property
            // returns null while the checkbox is unchecked.
            label3.Enabled = checkBoxQuantityEnabled.Checked;
            numQuantityFieldNumber.Enabled = checkBoxQuantityEnabled.Checked;
        }

        private void checkBoxDividerEnabled_CheckedChanged(object sender, EventArgs e)
        {
            label1.Enabled = checkBoxDividerEnabled.Checked;
            numDividerFieldNumber.Enabled = checkBoxDividerEnabled.Checked;
        }

        private void checkBoxBestBeforeEnabled_CheckedChanged(object sender, EventArgs e)
        {
            label4.Enabled = checkBoxBestBeforeEnabled.Checked;
            numBestBeforeFieldNumber.Enabled = checkBoxBestBeforeEnabled.Checked;
        }

        private void FrmFile_Load(object sender, EventArgs e)
        {
            LoadSettings();
        }

        /// <summary>
        /// Restores the dialog's state from the settings file, in an order that matters. The radio
        /// buttons are set first because their change handler clears the file name, and the file
        /// name is written after them. The checkbox handlers are called last, because setting
        /// Checked to a value it already has raises no CheckedChanged event. Without those calls,
        /// the designer-enabled quantity spinner would stay enabled when the saved flag is false.
        /// </summary>
        void LoadSettings()
        {
            // On first run there is no file, so only quantity is switched on. Checking it raises
            // its handler, and the designer spinner values stay as they are.
            if (!File.Exists(_settingsFilePath))
            {
                checkBoxQuantityEnabled.Checked = true;
                return;
            }

            FrmFileSettings settings = new FrmFileSettings();

            XmlDocument doc = new XmlDocument();
            // Stops the XML loader from fetching any external resource referenced by the document.
            doc.XmlResolver = null;
            doc.Load(_settingsFilePath);
            // Finds the first element named XML anywhere in the document. If none exists, FromXml
            // receives null and the constructor defaults are applied.
            XmlNode rootNode = doc.SelectSingleNode("//XML");
            settings.FromXml(rootNode);

            this.radioButtonFormatTxt.Checked = settings.FileType == DataFileFormat.Text;
            this.radioButtonFormatDbf.Checked = settings.FileType == DataFileFormat.DBase4;
            this.radioButtonFormatCsv.Checked = settings.FileType == DataFileFormat.Csv;

            this.textBoxDelimiter.Text = settings.FileSeparator;
            this.textBoxFileName.Text = settings.FileName;
            // Stored values are 0-based, so one is added back: stored 1 shows as 2. Unlike the
            // three optional columns below, this value is not clamped to the spinner minimum.
            this.numBarcodeFieldNumber.Value = settings.BarCodeColNum + 1;

            this.checkBoxQuantityEnabled.Checked = settings.HasQuantityColNum;
            if (settings.HasQuantityColNum)
                this.numQuantityFieldNumber.Value = Math.Max(this.numQuantityFieldNumber.Minimum, settings.QuantityColNum + 1);

            this.checkBoxDividerEnabled.Checked = settings.HasDividerColNum;
            if (settings.HasDividerColNum)
                this.numDividerFieldNumber.Value = Math.Max(this.numDividerFieldNumber.Minimum, settings.DividerColNum + 1);

            this.checkBoxBestBeforeEnabled.Checked = settings.HasBestBeforeColNum;
            if (settings.HasBestBeforeColNum)
                this.numBestBeforeFieldNumber.Value = Math.Max(this.numBestBeforeFieldNumber.Minimum, settings.BestBeforeColNum + 1);

            checkBoxQuantityEnabled_CheckedChanged(checkBoxQuantityEnabled, null);
            checkBoxDividerEnabled_CheckedChanged(checkBoxDividerEnabled, null);
            checkBoxBestBeforeEnabled_CheckedChanged(checkBoxBestBeforeEnabled, null);
        }

        private void FrmFile_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// Builds the settings from the public properties so that the saved values match what the
        /// caller reads. A disabled optional column is stored as -1 with its Has flag false. The
        /// whole file is rewritten each time.
        /// </summary>
        void SaveSettings()
        {
            FrmFileSettings settings = new FrmFileSettings();

            settings.FileType = FileFormat;
            settings.FileSeparator = Separator;
            settings.FileName = Filename;
            settings.BarCodeColNum = BarcodeFieldIndex;
            settings.HasQuantityColNum = QuantityFieldIndex.HasValue;
            settings.QuantityColNum = QuantityFieldIndex.HasValue ? QuantityFieldIndex.Value : -1;
            settings.HasDividerColNum = DividerFieldIndex.HasValue;
            settings.DividerColNum = DividerFieldIndex.HasValue ? DividerFieldIndex.Value : -1;
            settings.HasBestBeforeColNum = BestBeforeFieldIndex.HasValue;
            settings.BestBeforeColNum = BestBeforeFieldIndex.HasValue ? BestBeforeFieldIndex.Value : -1;

            XmlDocument doc = new XmlDocument();
            // Creates the root element named XML, which LoadSettings later looks up with its XPath
            // query.
            XmlNode rootNode = Utils.AddNode(doc, "XML", null);
            settings.ToXml(doc, rootNode);
            doc.Save(_settingsFilePath);
        }

        /// <summary>
        /// Plain property bag for the saved dialog state. Its constructor values are 0-based and
        /// equal the designer spinners minus one: 1, 2, 4 and 5 match 2, 3, 5 and 6.
        /// </summary>
        class FrmFileSettings
        {
            DataFileFormat _fileType;
            string _fileSeparator;
            string _fileName;
            int _barCodeColNum;
            int _quantityColNum;
            int _dividerColNum;
            int _bestBeforeColNum;
            bool _hasQuantityColNum;
            bool _hasBestBeforeColNum;
            bool _hasDividerColNum;

            public FrmFileSettings()
            {
                _fileType = DataFileFormat.Text;
                _fileSeparator = ";";
                _fileName = "";
                _barCodeColNum = 1;
                _quantityColNum = 2;
                _dividerColNum = 4;
                _bestBeforeColNum = 5;

                _hasQuantityColNum = true;
                _hasBestBeforeColNum = false;
                _hasDividerColNum = false;
            }

            [ralraRex.MetaData.Server.XmlPropertyAttribute]
            public DataFileFormat FileType { get { return _fileType;} set { _fileType = value; } }

            [ralraRex.MetaData.Server.XmlPropertyAttribute]
            public string FileSeparator { get { return _fileSeparator; } set { _fileSeparator = value; } }

            [ralraRex.MetaData.Server.XmlPropertyAttribute]
            public string FileName { get { return _fileName; } set { _fileName = value; } }

            [ralraRex.MetaData.Server.XmlPropertyAttribute]
            public int BarCodeColNum { get { return _barCodeColNum; } set { _barCodeColNum = value; } }

            [ralraRex.MetaData.Server.XmlPropertyAttribute]
            public int QuantityColNum { get { return _quantityColNum; } set { _quantityColNum = value; } }

            [ralraRex.MetaData.Server.XmlPropertyAttribute]
            public int DividerColNum { get { return _dividerColNum; } set { _dividerColNum = value; } }

            [ralraRex.MetaData.Server.XmlPropertyAttribute]
            public int BestBeforeColNum { get { return _bestBeforeColNum; } set { _bestBeforeColNum = value; } }

            [ralraRex.MetaData.Server.XmlPropertyAttribute]
            public bool HasQuantityColNum { get { return _hasQuantityColNum; } set { _hasQuantityColNum = value; } }

            [ralraRex.MetaData.Server.XmlPropertyAttribute]
            public bool HasBestBeforeColNum { get { return _hasBestBeforeColNum; } set { _hasBestBeforeColNum = value; } }

            [ralraRex.MetaData.Server.XmlPropertyAttribute]
            public bool HasDividerColNum { get { return _hasDividerColNum; } set { _hasDividerColNum = value; } }

            /// <summary>
            /// Writes one child element per property. The format is written as its enum name, which
            /// FromXml parses back, and the column numbers are cast to long.
            /// </summary>
            public void ToXml(XmlDocument doc, XmlNode root)
            {
                Utils.AddNode(root, "FileType", this.FileType.ToString());
                Utils.AddNode(root, "FileSeparator", this.FileSeparator);
                Utils.AddNode(root, "FileName", this.FileName);
                Utils.AddNode(root, "BarCodeColNum", (long)this.BarCodeColNum);
                Utils.AddNode(root, "QuantityColNum", (long)this.QuantityColNum);
                Utils.AddNode(root, "BestBeforeColNum", (long)this.BestBeforeColNum);
                Utils.AddNode(root, "DividerColNum", (long)this.DividerColNum);
                Utils.AddNode(root, "HasQuantityColNum", this.HasQuantityColNum);
                Utils.AddNode(root, "HasBestBeforeColNum", this.HasBestBeforeColNum);
                Utils.AddNode(root, "HasDividerColNum", this.HasDividerColNum);
            }

            /// <summary>
            /// Each value falls back to a default when it is missing or unusable. A null root
            /// leaves every constructor default unchanged.
            /// </summary>
            public void FromXml(XmlNode root)
            {
                if (root != null)
                {
                    try
                    {
                        // Parsing ignores case, and any failure, such as a missing or unknown
                        // name, resets the format to Text.
                        this.FileType = (DataFileFormat)Enum.Parse(typeof(DataFileFormat), Utils.GetString(root, "FileType"), true);
                    }
                    catch (Exception)
                    {
                        this.FileType = DataFileFormat.Text;
                    }

                    this.FileSeparator = Utils.GetString(root, "FileSeparator");
                    if (string.IsNullOrEmpty(this.FileSeparator))
                        this.FileSeparator = ";";

                    this.FileName = Utils.GetString(root, "FileName");
                    // An empty name becomes ";" and is then kept only if File.Exists reports it. A
                    // stored path whose file is gone is cleared, so the user must pick a file
                    // again.
                    if (string.IsNullOrEmpty(this.FileName))
                        this.FileName = ";";
                    if (!File.Exists(this.FileName))
                        this.FileName = "";

                    this.BarCodeColNum = Utils.GetInt(root, "BarCodeColNum");

                    // The flag is read twice with different defaults. When the element is absent,
                    // the local value is false, so QuantityColNum keeps its constructor value of
                    // 2, while the property itself becomes true.
                    var hasQuantityColNum = Utils.GetBool(root, "HasQuantityColNum", false);
                    HasQuantityColNum = Utils.GetBool(root, "HasQuantityColNum", true);
                    if (hasQuantityColNum)
                        this.QuantityColNum = Utils.GetInt(root, "QuantityColNum");

                    // A missing flag turns the divider column off and leaves its constructor index
                    // of 4. Best-before below follows the same pattern with index 5.
                    HasDividerColNum = Utils.GetBool(root, "HasDividerColNum", false);
                    if (HasDividerColNum)
                        this.DividerColNum = Utils.GetInt(root, "DividerColNum");

                    HasBestBeforeColNum = Utils.GetBool(root, "HasBestBeforeColNum", false);
                    if (HasBestBeforeColNum)
                        this.BestBeforeColNum = Utils.GetInt(root, "BestBeforeColNum");
                }
            }
        }
    }
}
