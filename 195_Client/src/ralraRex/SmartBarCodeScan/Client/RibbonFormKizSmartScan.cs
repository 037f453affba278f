/*
 * Fills a document's item rows from barcode input. A plain external barcode sets a row's counted
 * quantity through a dialog, and a DataMatrix marking code is attached to or removed from a marked
 * row. Input comes from the serial port manager, from the clipboard, or from keystrokes caught by
 * an application-wide keyboard hook; the hook buffers them and replays them into a hidden text box
 * whose validation feeds the same scan handler. Assign must run before scanning: it clones the
 * rows, splits them into marked and unmarked lists and loads their barcodes and GTINs from the
 * server. Window activation messages set the shared activated flag that gates both the hook and
 * the scan handler, and ribbon settings plus the grid layout persist to a per-user XML file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using ralraRex.SmartBarCodeScan.Client.Enums;
using ralraRex.SmartBarCodeScan.Core;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using Gma.System.MouseKeyHook;
using WindowsInput;
using Force.DeepCloner;
using System.Xml.Serialization;
using System.IO;
using ralraRex.MetaData.SerialPortStuff;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors.Controls;
using System.Reflection;
using ralraRex.Kiz.Extensions.Parsers;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.Extensions.UI;
using ralraRex.Dictionary.Server;
using ralraRex.CommonEx.Series.New.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.LabelPrinting.Client;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.LabelPrinting.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.ComponentModel;
using ralraRex.MetaData.ExternReport;
using ralraRex.MetaData.Server;

namespace ralraRex.SmartBarCodeScan.Client
{
    public partial class RibbonFormKizSmartScan : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Win32 message sent when the window's non-client area changes active state; WndProc reads
        /// its WParam to tell deactivation (zero) from activation (non-zero).
        /// </summary>
        private const int WM_NCACTIVATE = 0x86;

        /// <summary>
        /// Property names of DocumentItem and KizItem members, resolved in Assign from lambdas;
        /// they locate grid rows and build the box filter string.
        /// </summary>
        private string documentItemKey;
        private string goodsKey;
        private string boxKey;
        private string gtinSgtinKey;
        /// <summary>
        /// barcodeBL is created in Assign and serves lookups and deletion; barcodeBL2 is created in
        /// Load and only saves new external barcodes.
        /// </summary>
        private BAR_CODE_BL barcodeBL;
        private BAR_CODE2_BL barcodeBL2;
        /// <summary>
        /// One chooser dialog and one quantity dialog are created up front, reused for every scan
        /// and disposed in Dispose.
        /// </summary>
        private XtraFormChooseOneFromMany formMany = new XtraFormChooseOneFromMany();
        private XtraFormQuantity formQuantity = new XtraFormQuantity();
        /// <summary>
        /// Zero-size editor added to the form in Load; replayed scanner keystrokes are typed into
        /// it, and its Validating event turns the text into a scan.
        /// </summary>
        private TextEdit bufferTextBox = new TextEdit();
        /// <summary>
        /// Change monitor that receives the original rows in Assign and produces the close
        /// behaviour and the result from the edited working copy.
        /// </summary>
        private readonly ChangesMonitor _mcf = new ChangesMonitor();
        private string documentName;
        /// <summary>
        /// Gate for the scan handler and the keyboard hook. Window activation and buffer-box
        /// validation set it; deactivation and keystroke replay clear it, so replayed keys are not
        /// buffered a second time.
        /// </summary>
        private bool activated = false;
        private IKeyboardMouseEvents m_GlobalHook;
        /// <summary>
        /// Report object used only to check ordinary barcode formats; Barcode is set and
        /// CreateDocument called before each IsValidBarcode check.
        /// </summary>
        private XtraReportBarcodeValidate barcodeValidator = new XtraReportBarcodeValidate();
        private InputSimulator keyBoardSimulator;
        /// <summary>
        /// Key values removed from the buffered keystrokes before they are replayed.
        /// </summary>
        private IgnoreKeys ignoreKeys = new IgnoreKeys();
        /// <summary>
        /// Set by SilentSaveAndClose so that FormClosing skips the change monitor.
        /// </summary>
        private bool silentSaveUndClose = false;
        /// <summary>
        /// Supplied in Assign and handed to the label print action; null until Assign runs.
        /// </summary>
        private IGridController gridController;
        private MetaData.Server.DataService_BL bl;
        /// <summary>
        /// Built with TextBoxMaskBox, the inner editor type that the hook treats as a field the
        /// user is typing into; its Ignore flag is raised while modal choosers and dialogs are
        /// open.
        /// </summary>
        private LastFocusedControlFilter messageFilter = new LastFocusedControlFilter(typeof(DevExpress.XtraEditors.TextBoxMaskBox));
        /// <summary>
        /// Becomes true once the Full group has been toggled on its first draw, so that toggle
        /// happens only once per form.
        /// </summary>
        private bool isFullGroupRunTimeCollapsed = false;

        public string ConnectionString { get; set; }
        private List<long> goodsIds;
        /// <summary>
        /// ds is the deep-cloned working copy bound to the grid. kizZzed and unKizZzed split it by
        /// IS_KIZ and hold the same item objects, so a change made through either list also shows
        /// in ds.
        /// </summary>
        private List<DocumentItem> ds;
        private List<DocumentItem> kizZzed;
        private List<DocumentItem> unKizZzed;
        /// <summary>
        /// Internal key handler of the log list box, read by reflection in Load; a simulated
        /// PageDown sent through it scrolls the log to its newest line.
        /// </summary>
        private DevExpress.XtraEditors.ListBoxControlHandler scrollDownLoghandler;
        private KeyEventArgs pageDownKeyArgs;

        /// <summary>
        /// Keystrokes held back by the global hook until Enter arrives; cleared after Enter and
        /// after most Ctrl shortcuts.
        /// </summary>
        private List<KeyEventArgs> keysBuffer = new List<KeyEventArgs>();

        public RibbonFormKizSmartScan()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the data services with ConnectionString when it is set and with default
        /// constructors otherwise. It then prepares the hidden buffer box and the scenario lookup,
        /// restores settings, and only after that wires the input sources.
        /// </summary>
        private void RibbonFormKizSmartScan_Load(object sender, EventArgs e)
        {
            LABEL_PRINT_SCEN_BL sBl;
            if (string.IsNullOrWhiteSpace(ConnectionString))
            {
                barcodeBL2 = new BAR_CODE2_BL();
                sBl = new LABEL_PRINT_SCEN_BL();
                bl = new DataService_BL();
            }
            else
            {
                barcodeBL2 = new BAR_CODE2_BL(ConnectionString);
                sBl = new LABEL_PRINT_SCEN_BL(ConnectionString);
                bl = new DataService_BL(ConnectionString);
            }
            // Zero size keeps the box out of sight while it can still take focus and keyboard
            // input; TabStop false keeps Tab from landing on it.
            bufferTextBox.Size = new Size(0, 0);
            Controls.Add(bufferTextBox);
            bufferTextBox.TabStop = false;
            // ValidateOnEnterKey makes the replayed Enter key raise Validating, which is where
            // buffered scanner text is processed.
            bufferTextBox.Properties.ValidateOnEnterKey = true;
            bufferTextBox.Validating += bufferTextBox_Validating;

            LABEL_PRINT_SCEN f = new LABEL_PRINT_SCEN();
            // Member names come from lambdas, so renaming NAME or ID_LABEL_PRINT_SCEN keeps the
            // lookup bindings in step.
            repositoryItemLookUpEditLabelPrintScenario.DisplayMember = f.GetMemberName(m => m.NAME);
            repositoryItemLookUpEditLabelPrintScenario.KeyMember = f.GetMemberName(m => m.ID_LABEL_PRINT_SCEN);

            var colScen = new LookUpColumnInfo();
            colScen.FieldName = repositoryItemLookUpEditLabelPrintScenario.DisplayMember;
            colScen.Caption = "Наименование";
            repositoryItemLookUpEditLabelPrintScenario.Columns.Add(colScen);

            // Loaded once here; repositoryItemLookUpEditLabelPrintScenario_QueryPopUp reloads the
            // list whenever the dropdown opens.
            List<LABEL_PRINT_SCEN> dsScen = sBl.List();
            repositoryItemLookUpEditLabelPrintScenario.DataSource = dsScen;

            // LoadSettings matches the saved scenario id against this DataSource, so the list must
            // be assigned first.
            LoadSettings();
            // Attached after LoadSettings so that restoring the saved scenario does not
            // immediately rewrite the settings file.
            barEditItemLabelPrintSettings.EditValueChanged += barEditItemLabelPrintSettings_EditValueChanged;


            // Serial scanner input and replayed hook keystrokes both end in
            // SerialPortListenerOnDataReceived.
            SerialPortManager.Instance.DataReceived += SerialPortListenerOnDataReceived;
            keyBoardSimulator = new InputSimulator();
            // Hook.AppEvents hooks keys for this application only, not for other processes.
            m_GlobalHook = Hook.AppEvents();
            m_GlobalHook.KeyDown += m_GlobalHook_KeyDown;
            // Depends on the list box base class having a non-public instance field named handler;
            // if GetField finds none, fi is null and GetValue throws.
            var fi = typeof(DevExpress.XtraEditors.BaseListBoxControl).GetField("handler", BindingFlags.Instance | BindingFlags.NonPublic);
            scrollDownLoghandler = fi.GetValue(listBoxControlLog) as DevExpress.XtraEditors.ListBoxControlHandler;
            pageDownKeyArgs = new KeyEventArgs(Keys.Next);

            // Switching TopMost on and back off lifts the window above others once without leaving
            // it pinned on top; Activate and Focus then give it keyboard input.
            TopMost = true;
            BringToFront();
            Activate();
            TopMost = false;
            Focus();

            // Removed again in Dispose.
            Application.AddMessageFilter(messageFilter);
        }

        /// <summary>
        /// Runs when the replayed Enter reaches the buffer box. It re-enables scanning first and
        /// empties the box before dispatching, so the next scan starts clean. The text is passed
        /// with null base64 and bytes, so ResolveKey judges the text form. Focus then returns to
        /// the control the hook saved in Tag, unless that control already has focus.
        /// </summary>
        private void bufferTextBox_Validating(object sender, CancelEventArgs e)
        {
            activated = true;
            if (!string.IsNullOrWhiteSpace(bufferTextBox.Text))
            {
                string chars = bufferTextBox.Text;
                bufferTextBox.Text = string.Empty;
                SerialPortListenerOnDataReceived(this, new SerialPortListenerDataReceivedEventArgs(chars, (string)null, (byte[])null));
            }

            if (bufferTextBox.Tag != null)
            {
                Control current = messageFilter.GetFocusedControl();
                Control prev = (Control)bufferTextBox.Tag;
                if (prev != current)
                {
                    prev.Focus();
                }
                bufferTextBox.Tag = null;
            }
        }

        /// <summary>
        /// Does nothing when no settings path exists (no parent form) or the file is missing.
        /// Guid.Parse throws if the stored scenario id is not a valid GUID. The grid layout is
        /// stored as base64 text and decoded back into a stream for RestoreLayoutFromStream.
        /// </summary>
        private void LoadSettings()
        {
            string path = this.SettingsFilePath;
            if (!string.IsNullOrWhiteSpace(path) && File.Exists(path))
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                    Settings settings = (Settings)serializer.Deserialize(stream);
                    if (!string.IsNullOrWhiteSpace(settings.SmartScanPrintScenarioId) && repositoryItemLookUpEditLabelPrintScenario.DataSource != null)
                    {
                        var dsScen = repositoryItemLookUpEditLabelPrintScenario.DataSource as List<LABEL_PRINT_SCEN>;
                        Guid id = Guid.Parse(settings.SmartScanPrintScenarioId);
                        var activeScen = dsScen
                            .FirstOrDefault(f => f.ID_LABEL_PRINT_SCEN == id);
                        if (activeScen != null)
                        {
                            barEditItemLabelPrintSettings.EditValue = activeScen;
                        }
                    }
                    barToggleSwitchItemPrintLabel.Checked = settings.SmartScanPrintLabel;
                    barToggleSwitchItemExpandChilds.Checked = settings.SmartScanExpandRows;
                    splitContainerControl.Collapsed = settings.SmartScanConsoleCollapse;
                    if (!string.IsNullOrWhiteSpace(settings.GridItemsLayout))
                    {
                        byte[] buffer = Convert.FromBase64String(settings.GridItemsLayout);
                        using (var stream1 = new MemoryStream(buffer))
                        {
                            stream1.Position = 0;
                            xMG.GridViewItems.RestoreLayoutFromStream(stream1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins the parent form's name and this form's name with '$', e.g.
        /// "MainForm$RibbonFormKizSmartScan", and asks Utils.ConfigFile for the current user's
        /// file. It returns null without a parent form or when that call throws, which turns off
        /// both loading and saving.
        /// </summary>
        private string SettingsFilePath
        {
            get
            {
                Form ParForm = ParentForm;
                if (ParForm == null)
                {
                    return null;
                }
                string FormId = string.Format("{0}${1}", ParForm.Name, Name);
                try
                {
                    string path = MetaData.Core.Utils.ConfigFile(MetaData.Client.SecurityContextEx.Context.User, FormId);
                    return path;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Rewrites the file from scratch: the old file is deleted, then the scenario id (null when
        /// none is chosen), the three toggle states and the grid layout as base64 are serialized.
        /// Called on every change of a settings toggle, the scenario or the console panel's
        /// collapsed state.
        /// </summary>
        private void SaveSettings()
        {
            string path = this.SettingsFilePath;
            if (!string.IsNullOrWhiteSpace(path))
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                Settings settings = new Settings();
                XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                var printScen = barEditItemLabelPrintSettings.EditValue as ralraRex.LabelPrinting.BusinessObjects.LABEL_PRINT_SCEN;
                if (printScen != null)
                {
                    settings.SmartScanPrintScenarioId = printScen.ID_LABEL_PRINT_SCEN.ToString();
                }
                else
                {
                    settings.SmartScanPrintScenarioId = null;
                }
                settings.SmartScanPrintLabel = barToggleSwitchItemPrintLabel.Checked;
                settings.SmartScanExpandRows = barToggleSwitchItemExpandChilds.Checked;
                settings.SmartScanConsoleCollapse = splitContainerControl.Collapsed;

                using (var stream1 = new MemoryStream())
                {
                    this.xMG.GridViewItems.SaveLayoutToStream(stream1);
                    stream1.Position = 0;
                    settings.GridItemsLayout = Convert.ToBase64String(stream1.ToArray());
                }

                using (var writer = new StreamWriter(path))
                {
                    serializer.Serialize(writer, settings);
                }
            }
        }

        /// <summary>
        /// Must run before any scan. data.First() throws on an empty list. Scans edit a deep clone,
        /// while the original list goes to the change monitor for comparison.
        /// </summary>
        public void Assign(List<DocumentItem> data, string caption, IGridController gridController)
        {
            this.gridController = gridController;
            documentName = caption;
            Text = Text + " - " + caption;
            var first = data.First();
            documentItemKey = first.GetMemberName(m => m.ID_ITEM_GLOBAL);
            goodsKey = first.GetMemberName(m => m.IdGoods);
            boxKey = first.GetMemberName(m => m.BOX);
            gtinSgtinKey = new KizItem().GetMemberName(m => m.GTIN_SGTIN);

            this.ds = data.DeepClone().ToList();
            // AsParallel without AsOrdered does not guarantee that these lists keep the rows'
            // original order.
            kizZzed = ds.AsParallel().Where(w => w.IS_KIZ).ToList();
            unKizZzed = ds.AsParallel().Where(w => !w.IS_KIZ).ToList();
            goodsIds = ds.AsParallel().Select(s => s.IdGoods).Distinct().ToList();
            if (string.IsNullOrWhiteSpace(ConnectionString))
            {
                barcodeBL = new BAR_CODE_BL();
            }
            else
            {
                barcodeBL = new BAR_CODE_BL(ConnectionString);
            }
            // Read as Item1 goods id, Item2 barcode type, Item3 barcode value, as the join below
            // uses them.
            var bcdts = barcodeBL.List(goodsIds, string.Empty);
            if (bcdts.Any())
            {
                var joined = ds
                    .Join(bcdts,
                    s => s.IdGoods,
                    d => d.Item1,
                    (s, d) => new
                    {
                        Item = s,
                        BarcodeType = d.Item2,
                        Barcode = d.Item3
                    }).ToList();
                foreach (var joinItem in joined)
                {
                    // Type "GTIN" goes to Gtins and an empty type to Barcodes, compared
                    // case-sensitively; tuples of any other type are skipped.
                    if (string.Compare(joinItem.BarcodeType, "GTIN") == 0)
                    {
                        joinItem.Item.Gtins.Add(joinItem.Barcode);
                    }
                    else if (string.IsNullOrWhiteSpace(joinItem.BarcodeType))
                    {
                        joinItem.Item.Barcodes.Add(joinItem.Barcode);
                    }
                }
            }
            // Runs on every row, including rows that got no server barcodes.
            ds.ForEach(fe =>
            {
                fe.RefreshBarcodes();
                fe.RefreshGtins();
            });
            xMG.GridControlMain.DataSource = ds;
            // Distinct non-empty box values, sorted as strings: boxes "9", "10", "9" give "10",
            // "9".
            var boxNumbers = ds
                .Where(w => !string.IsNullOrWhiteSpace(w.BOX))
                .Select(s => s.BOX)
                .Distinct()
                .OrderBy(o => o)
                .ToList();
            if (boxNumbers.Any())
            {
                // Only called when at least one row has a box, so the radio group otherwise keeps
                // only its designer item.
                MakeFilterByBoxNumber(boxNumbers);
            }
            // The original list, not the clone, is handed to the change monitor.
            _mcf.LoadComplete(data, false, MetaData.Core.EEditMode.Edit);
        }

        /// <summary>
        /// Each box number is both the value and the caption of its radio item; the items follow
        /// the designer's "Все" item, whose value is null.
        /// </summary>
        private void MakeFilterByBoxNumber(List<string> boxNumbers)
        {
            RepositoryItemRadioGroup repository = (RepositoryItemRadioGroup)barEditItemPallets.Edit;
            RadioGroupItem[] items = boxNumbers.Select(s => new RadioGroupItem(s, s)).ToArray();
            repository.Items.AddRange(items);
        }

        /// <summary>
        /// Keeps the two mode switches opposite: checking one unchecks the other. The other handler
        /// then sets this switch to the value it already has.
        /// </summary>
        private void barToggleSwitchItemScanMode_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DevExpress.XtraBars.BarToggleSwitchItem sender_ = (DevExpress.XtraBars.BarToggleSwitchItem)sender;
            barToggleSwitchItemScanModeDel.Checked = !sender_.Checked;
        }

        private void barToggleSwitchItemScanModeDel_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DevExpress.XtraBars.BarToggleSwitchItem sender_ = (DevExpress.XtraBars.BarToggleSwitchItem)sender;
            barToggleSwitchItemScanMode.Checked = !sender_.Checked;
        }

        /// <summary>
        /// Called when the window becomes active. The CapsLock state is read again because it may
        /// have changed while another window had focus.
        /// </summary>
        private void AssignHandlers()
        {
            activated = true;
            this.PerformSafely(() =>
            {
                messageFilter.CapsLock = Control.IsKeyLocked(Keys.Capital);
            });
        }

        /// <summary>
        /// Called when the window loses activation; scans and hook keys are ignored until it is
        /// active again.
        /// </summary>
        public void RemoveHandlers()
        {
            activated = false;
        }

        /// <summary>
        /// Clipboard text goes through the same preparation as other raw input, so it may be a
        /// plain barcode, base64 text or a marking code.
        /// </summary>
        private void ScanFromClipboard()
        {
            string chars = Clipboard.GetText();
            _serialPortListener_DataReceivedWith64Prepare(chars);
        }

        /// <summary>
        /// Global keyboard hook for the whole application. While the window is active, non-control
        /// keys not typed into a text editor are held in keysBuffer and marked handled, and Enter
        /// replays them into the hidden buffer box so a scanner's keystrokes arrive as one string.
        /// </summary>
        private void m_GlobalHook_KeyDown(object sender, KeyEventArgs e)
        {
            // Holds the replay action built when Enter ends a scan.
            Action cache = null;
            if (activated)
            {
                // Ctrl combinations are shortcuts matching the ribbon group captions. Ctrl+F6
                // closes the form and leaves the buffer as it is; Ctrl+F7 is accepted with no
                // action and also keeps the buffer.
                if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.B:
                            ChangeSeries();
                            keysBuffer.Clear();
                            break;
                        case Keys.P:
                            PrintLabels();
                            keysBuffer.Clear();
                            break;
                        case Keys.F7:
                            break;
                        case Keys.F1:
                            ScanFromClipboard();
                            keysBuffer.Clear();
                            break;
                        case Keys.F12:
                            // Only a data row is returned; with a group row focused, nothing
                            // happens.
                            DocumentItem focused = GetFocusedRow();
                            if (focused != null)
                            {
                                if (EnterQuantity(focused))
                                {
                                    xMG.GridViewItems.RefreshData();
                                }
                            }
                            keysBuffer.Clear();
                            break;
                        case Keys.F2:
                            barToggleSwitchItemScanMode.Checked = true;
                            keysBuffer.Clear();
                            break;
                        case Keys.F6:
                            SilentSaveAndClose();
                            break;
                        case Keys.F8:
                            barToggleSwitchItemScanModeDel.Checked = true;
                            keysBuffer.Clear();
                            break;
                    }
                }
                else
                {
                    switch (e.KeyCode)
                    {
                        // Enter ends a scan. With nothing buffered it is not handled here and
                        // reaches the focused control as usual.
                        case Keys.Enter:
                            if (keysBuffer.Any())
                            {
                                cache = () =>
                                {
                                    if (keyBoardSimulator != null)
                                    {
                                        Control fControl = messageFilter.GetFocusedControl();
                                        // Replay happens only when no control is focused, the
                                        // focused control is not a TextBoxMaskBox, or it is the
                                        // buffer box; otherwise the buffered keys are lost when
                                        // the buffer is cleared below.
                                        if (fControl == null || (fControl != null && (!(fControl is DevExpress.XtraEditors.TextBoxMaskBox) || fControl == bufferTextBox)))
                                        {
                                            if (fControl != bufferTextBox)
                                            {
                                                // Remembered so that bufferTextBox_Validating can
                                                // return focus there after the scan.
                                                bufferTextBox.Tag = fControl;
                                            }
                                            // Cleared so the simulated keys pass through this hook
                                            // without being buffered again;
                                            // bufferTextBox_Validating sets it back.
                                            activated = false;
                                            e.Handled = true;
                                            var kSimulator = (KeyboardSimulator)keyBoardSimulator.Keyboard;
                                            var simulatedKeys = keysBuffer
                                                .Where(w => !ignoreKeys.List.Contains(w.KeyValue))
                                                .ToList();
                                            if (simulatedKeys.Any())
                                            {
                                                bufferTextBox.Select();
                                                // The Enter that ended the scan is appended so the
                                                // buffer box's ValidateOnEnterKey raises Validating
                                                // after the text.
                                                simulatedKeys.Add(e);
                                                foreach (var simulatedKey in simulatedKeys)
                                                {
                                                    kSimulator.SendKey(simulatedKey.KeyValue, simulatedKey.Modifiers);
                                                }
                                            }
                                            else
                                            {
                                                // Every key was filtered out, so no Validating will
                                                // follow; scanning is switched back on here instead.
                                                activated = true;
                                            }
                                        }
                                    }
                                };
                                this.PerformSafely(cache);
                            }
                            // Cleared whether or not a replay took place.
                            keysBuffer.Clear();
                            break;
                        case Keys.CapsLock:
                            messageFilter.CapsLock = Control.IsKeyLocked(Keys.Capital);
                            break;
                        default:
                            // Keys typed into a real editor (a TextBoxMaskBox other than the
                            // buffer box) pass through. Any other key is held and suppressed, such
                            // as scanner characters arriving while the grid has focus.
                            Control keyTarget = messageFilter.GetFocusedControl();
                            if (keyTarget is DevExpress.XtraEditors.TextBoxMaskBox && keyTarget != bufferTextBox)
                            {
                                break;
                            }
                            keysBuffer.Add(e);
                            e.Handled = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Turns one string into text, base64 and bytes. The ordinary barcode format is checked
        /// first, so a valid ordinary barcode is never base64-decoded even if IsBase64 would accept
        /// it. A base64 string is decoded to bytes and to their ASCII text; anything else is taken
        /// as text and encoded.
        /// </summary>
        private void _serialPortListener_DataReceivedWith64Prepare(string str)
        {
            string base64 = string.Empty;
            string rawData = string.Empty;
            byte[] bs = new byte[0];
            barcodeValidator.Barcode = str;
            barcodeValidator.CreateDocument();
            if (barcodeValidator.IsValidBarcode())
            {
                rawData = str;
                bs = Encoding.ASCII.GetBytes(str);
                base64 = Convert.ToBase64String(bs);
            }
            else if (str.IsBase64())
            {
                bs = Convert.FromBase64String(str);
                base64 = str;
                rawData = Encoding.ASCII.GetString(bs);
            }
            else
            {
                rawData = str;
                bs = Encoding.ASCII.GetBytes(str);
                base64 = Convert.ToBase64String(bs);
            }
            SerialPortListenerOnDataReceived(this, new SerialPortListenerDataReceivedEventArgs(rawData, base64, bs));
        }

        /// <summary>
        /// Shows the quantity dialog for a row and returns true when the row's GroupIndex changed,
        /// which tells callers to refresh the grid so the row moves to its new group. The dialog
        /// gets a clone of the row, the print toggle and the active scenario. Marked rows cannot
        /// change quantity here because their count follows their codes.
        /// </summary>
        private bool EnterQuantity(DocumentItem focused)
        {
            messageFilter.Ignore = true;
            var focusedQty = focused.FACT_QTY;
            formQuantity.SpinEditQuantity.Value = focusedQty;
            formQuantity.PrintLabel = barToggleSwitchItemPrintLabel.Checked;
            formQuantity.Item = focused.DeepClone();
            Guid? labelScenario = GetActiveLabelScenario();
            if (labelScenario.HasValue)
            {
                formQuantity.PrintScenarioId = labelScenario.Value;
            }
            if (focused.IS_KIZ)
            {
                formQuantity.SpinEditQuantity.Enabled = false;
            }
            else
            {
                formQuantity.SpinEditQuantity.Enabled = true;
            }
            var oldGroup = focused.GroupIndex;
            if (formQuantity.ShowDialog() == DialogResult.OK)
            {
                // A changed quantity is stored as OTHER_QTY = QUANTITY - entered value: QUANTITY
                // 10 and an entry of 7 give OTHER_QTY 3. Confirming the unchanged quantity resets
                // a non-zero OTHER_QTY to 0.
                if (focusedQty != formQuantity.SpinEditQuantity.Value)
                {
                    var otherQty = focused.QUANTITY - formQuantity.SpinEditQuantity.Value;
                    if (focused.OTHER_QTY != otherQty)
                    {
                        focused.OTHER_QTY = otherQty;
                    }
                }
                else if (focused.OTHER_QTY != 0)
                {
                    focused.OTHER_QTY = 0;
                }
                // Label printing errors from the dialog are reported only after OK.
                if (!string.IsNullOrWhiteSpace(formQuantity.ErrorMessage))
                {
                    alertControl.Show(this, "Ошибка при печати этикеток", formQuantity.ErrorMessage);
                }
            }
            messageFilter.Ignore = false;
            return oldGroup != focused.GroupIndex;
        }

        /// <summary>
        /// Returns null when no scenario is chosen; any other EditValue is cast to
        /// LABEL_PRINT_SCEN.
        /// </summary>
        private Guid? GetActiveLabelScenario()
        {
            if (barEditItemLabelPrintSettings.EditValue != null)
            {
                var current = (LABEL_PRINT_SCEN)barEditItemLabelPrintSettings.EditValue;
                return current.ID_LABEL_PRINT_SCEN;
            }
            return null;
        }

        private void barButtonItemExpandDetails_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xMG.ExpandAllRows(true);
        }

        private void barButtonItemCollapseDetails_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xMG.ExpandAllRows(false);
        }

        /// <summary>
        /// A row matches if any of three checks passes, in this order: its own GTIN equals the
        /// scanned one case-sensitively; its runtime GTIN list contains the scanned GTIN as given;
        /// or its goods id is among those the server maps to that GTIN.
        /// </summary>
        private bool CompareGtin(string searchedGtin, List<long> goodsForGtin, DocumentItem item)
        {
            if (string.Compare(item.GTIN, searchedGtin, false) == 0)
            {
                return true;
            }
            searchedGtin.ToUpperInvariant();
            if (item.GtinsRunTime.Contains(searchedGtin))
            {
                return true;
            }
            if (goodsForGtin.Contains(item.IdGoods))
            {
                return true;
            }
            return false;
        }

        private bool IsDeleting()
        {
            var deleting = barToggleSwitchItemScanModeDel.Checked;
            return deleting;
        }

        private bool NeedToExpand()
        {
            return barToggleSwitchItemExpandChilds.Checked;
        }

        /// <summary>
        /// Central scan handler for serial, buffer-box and clipboard input, and does nothing while
        /// activated is false. A parsed item with an empty GTIN_SGTIN means the input is not a
        /// marking code; it is then treated as an ordinary barcode and must pass the format check.
        /// Marking codes are processed only when the document has marked rows.
        /// </summary>
        private void SerialPortListenerOnDataReceived(object sender, SerialPortListenerDataReceivedEventArgs e)
        {
            if (!activated)
            {
                return;
            }
            this.PerformSafely(() =>
            {
                xMG.GridViewItems.Focus();
                var parsed = ResolveKey(e.Text, e.Bytes);
                var ordinaryScanMode = string.IsNullOrWhiteSpace(parsed.GTIN_SGTIN);
                var captionText = "Сканирование";
                if (ordinaryScanMode)
                {
                    Alert(captionText, e.Text, ScannedBarcodeType.Ordinary);
                    barcodeValidator.Barcode = e.Text;
                    barcodeValidator.CreateDocument();
                    if (barcodeValidator.IsValidBarcode())
                    {
                        ProcessOrdinaryBarcode(e.Text);
                    }
                    else
                    {
                        Alert("Неверный формат штрих-кода", "Поддерживаются штрих-коды в форматах EAN8, EAN13 и EAN128", ScannedBarcodeType.Warning);
                    }
                    return;
                }
                Alert(captionText, e.Text, ScannedBarcodeType.DataMatrix);

                if (kizZzed.Any())
                {
                    ProcessDataMatrixBarcode(parsed);
                }
                else
                {
                    Alert("В документе нет маркированного товара!", "В документе нет маркированного товара", ScannedBarcodeType.Warning);
                }
            });
        }

        /// <summary>
        /// Reloads the untyped barcodes of the document's goods from the server on every scan, so
        /// barcodes saved earlier in the session are found. Each row's Barcodes is rebuilt from
        /// server values plus INTERNAL_BARCODE, and the scanned value is compared
        /// case-insensitively. Matching rows outside the Full group become candidates. If every
        /// match is in Full, an overflow alert is shown; with no match at all, the not-found flow
        /// runs.
        /// </summary>
        private void ProcessOrdinaryBarcode(string barcode)
        {
            List<Tuple<long, string, string>> bcdts = barcodeBL.List(goodsIds, string.Empty)
                .AsParallel()
                .Where(f => string.IsNullOrWhiteSpace(f.Item2))
                .ToList();
            var source = from s in ds.AsQueryable()
                         join d in bcdts.AsQueryable()
                         on s.IdGoods
                         equals d.Item1 into bcs
                         from subr in bcs.DefaultIfEmpty()
                         select new { Item = s, BarCode = (subr != null) ? subr.Item3 : null };
            var res = source
                .GroupBy(u => u.Item)
                .ToDictionary(g => g.Key,
                        g => g.Select(s => s.BarCode)
                            .Where(w => !string.IsNullOrWhiteSpace(w))
                            .ToList());

            var items = new List<DocumentItem>();
            var allItems = new List<DocumentItem>();
            res.ForEach(fa => {
                fa.Key.Barcodes.Clear();
                if (!string.IsNullOrWhiteSpace(fa.Key.INTERNAL_BARCODE))
                {
                    fa.Value.Add(fa.Key.INTERNAL_BARCODE);
                }
                fa.Key.Barcodes.AddRange(fa.Value.Distinct());
                if (fa.Key.Barcodes.Any(a => string.Compare(a, barcode, true) == 0))
                {
                    if (fa.Key.GroupIndex != GoodsGroupIndexes.Full)
                    {
                        items.Add(fa.Key);
                    }
                    allItems.Add(fa.Key);
                }
                if (fa.Key.RefreshBarcodes())
                {
                    xMG.GridViewItems.RefreshData();
                }
            });

            if (items.Any())
            {
                OrdinaryBarcodeFounded(items, barcode);
            }
            else if (allItems.Any())
            {
                AlertGoodsIsFullScanned("ШК", barcode);
            }
            else
            {
                OrdinaryBarcodeNotFounded(barcode);
            }
            // Completion is checked after every ordinary scan, matched or not.
            if (DeterminationOfCompletion())
            {
                ShowCompletedMessage();
            }
        }

        /// <summary>
        /// With several candidates the user picks one, and cancelling does nothing. A marked row
        /// only gets a warning, since its quantity comes from DataMatrix codes; any other row opens
        /// the quantity dialog. The row is focused in both cases.
        /// </summary>
        private void OrdinaryBarcodeFounded(List<DocumentItem> itemsWithBarcode, string barcode)
        {
            DocumentItem focused;
            if (itemsWithBarcode.Count == 1)
            {
                focused = itemsWithBarcode[0];
            }
            else
            {
                focused = ChooseItemWhenMultiplyExternalBarcodesOrGTINSDetected(itemsWithBarcode, string.Format("ВШК - {0}", barcode));
            }
            if (focused != null)
            {
                if (focused.IS_KIZ)
                {
                    if (IsDeleting())
                    {
                        Alert("Сканируйте DataMatrix-код", "Для удаления маркированного товара сканируйте DataMatrix-код", ScannedBarcodeType.Warning);
                    }
                    else
                    {
                        Alert("Сканируйте DataMatrix-код", "Для маркированного товара сканируйте DataMatrix-код", ScannedBarcodeType.Warning);
                    }
                }
                else
                {
                    if (EnterQuantity(focused))
                    {
                        xMG.GridViewItems.RefreshData();
                    }
                }
                SetFocusedRow(focused);

            }
        }

        /// <summary>
        /// In delete mode this only warns. Otherwise, after a Yes, the user picks any row and the
        /// barcode is stored in the goods directory for it, then the quantity dialog opens. Save
        /// errors are shown as alerts rather than thrown.
        /// </summary>
        private void OrdinaryBarcodeNotFounded(string barcodeText)
        {
            if (IsDeleting())
            {
                Alert("Не найден внешний штрих-код", "Не найден внешний штрих-код для удаления", ScannedBarcodeType.Warning);
                return;
            }
            var res = MessageBox.Show(
                          "Внешний штрих-код не найден в справочнике номенклатуры. Добавить?",
                          "Внешний штрих-код не найден",
                          MessageBoxButtons.YesNo
                          , MessageBoxIcon.Question);
            if (res == DialogResult.Yes)
            {
                try
                {
                    DocumentItem focused = ChooseItemForAddExternalBarcodeAss(barcodeText);
                    if (focused != null)
                    {
                        string message = string.Format("Внешний штрих-код {0} для товара {1} {2} - сохранён", barcodeText, focused.GOODS_CODE, focused.GOODS_NAME);
                        Alert("Внешний штрих-код сохранён", message, ScannedBarcodeType.Ordinary);
                        if (EnterQuantity(focused))
                        {
                            xMG.GridViewItems.RefreshData();
                        }
                        SetFocusedRow(focused);
                    }
                }
                catch (Exception exc)
                {
                    Alert("Ошибка сохранения внешнего штрих-кода", exc.Message, ScannedBarcodeType.Warning);
                }
            }
        }

        /// <summary>
        /// Brings a row into view. A row with codes gets its master row expanded when the expand
        /// option is on, and its first detail view refreshed; a row without codes has its master
        /// row collapsed. Its group is expanded when the option is on or the group is not Full, so
        /// the Full group keeps whatever state the user left it in.
        /// </summary>
        private void SetFocusedRow(DocumentItem parent, KizItem parsed = null)
        {
            var parentRow = xMG.GetRowHandleByKeyAndValue(documentItemKey, parent.ID_ITEM_GLOBAL);
            if (parent.Kiz.Any())
            {
                if (NeedToExpand())
                {
                    xMG.GridViewItems.SetMasterRowExpanded(parentRow, true);
                }
                var detailView = xMG.GridViewItems.GetDetailView(parentRow, 0) as DevExpress.XtraGrid.Views.Grid.GridView;
                if (detailView != null)
                {
                    detailView.RefreshData();
                }
            }
            else
            {
                if (xMG.GridViewItems.GetMasterRowExpanded(parentRow))
                {
                    xMG.GridViewItems.SetMasterRowExpanded(parentRow, false);
                }
            }
            var isMasterRowExpanded = xMG.GridViewItems.GetMasterRowExpanded(parentRow);
            // Group rows use negative handles, and this takes the negated GroupIndex as the
            // handle: a GroupIndex with value 2 gives handle -2.
            int groupRow = -Convert.ToInt32(parent.GroupIndex);
            var groupRowHandle = xMG.GridViewItems.GetRow(groupRow);

            if (NeedToExpand())
            {
                xMG.GridViewItems.SetRowExpanded(groupRow, true);
            }
            else if (parent.GroupIndex != GoodsGroupIndexes.Full)
            {
                xMG.GridViewItems.SetRowExpanded(groupRow, true);
            }

            // With a parsed code and an expanded master row, focus goes to that code's line in the
            // detail view, found by GTIN_SGTIN.
            if (parsed != null)
            {
                if (isMasterRowExpanded)
                {
                    xMG.FocusRowByKeyAndValue(documentItemKey, parent.ID_ITEM_GLOBAL);
                    xMG.FocusRowInDetailView(gtinSgtinKey, parsed.GTIN_SGTIN);
                    return;
                }
            }
            // If the group stays collapsed, the group row itself gets focus.
            if (xMG.GridViewItems.GetRowExpanded(groupRow))
            {
                xMG.FocusRowByKeyAndValue(documentItemKey, parent.ID_ITEM_GLOBAL);
            }
            else
            {
                xMG.GridViewItems.FocusedRowHandle = groupRow;
            }
        }

        /// <summary>
        /// First looks for a marked row that already holds this exact code. If none has it: delete
        /// mode warns, a completed document only shows the completion message, and otherwise a row
        /// is found by GTIN and the code is added. If a row has it: delete mode removes the code,
        /// and add mode only focuses it, so a repeated scan adds no duplicate.
        /// </summary>
        private void ProcessDataMatrixBarcode(KizItem parsed)
        {
            var dmrkInvoice = kizZzed.AsParallel()
                .Where(w => w.Kiz.FirstOrDefault(f => string.Compare(f.GTIN_SGTIN, parsed.GTIN_SGTIN) == 0) != null)
                .FirstOrDefault();
            if (dmrkInvoice == null)
            {
                if (IsDeleting())
                {
                    Alert("Не найден DataMatrix-код", "Не найден DataMatrix-код для удаления", ScannedBarcodeType.Warning);
                    return;
                }
                if (DeterminationOfCompletion())
                {
                    ShowCompletedMessage();
                    return;
                }
                DocumentItem focused = null;
                // Server lookup with Item1 as goods id and Item2 as GTIN. Matched rows get their
                // Gtins replaced by this list, and the local goodsIds hides the field of the same
                // name.
                List<Tuple<long, string>> gtinsDictionary = barcodeBL.GetGoodsIdsByGtin(parsed.GTIN);
                var joined = ds
                    .Join(gtinsDictionary,
                    s => s.IdGoods,
                    d => d.Item1,
                    (s, d) => new { Item = s, Gtin = d.Item2 });
                var res = joined
                    .GroupBy(u => u.Item)
                    .ToDictionary(g => g.Key,
                            g => g.Select(s => s.Gtin)
                                .ToList());
                List<long> goodsIds = new List<long>();
                res.ForEach(fa => {
                    fa.Key.Gtins.Clear();
                    fa.Key.Gtins.AddRange(fa.Value);
                    if (fa.Key.RefreshGtins())
                    {
                        xMG.GridViewItems.RefreshData();
                    }
                    goodsIds.Add(fa.Key.IdGoods);
                });

                // Candidates come only from marked rows.
                var gtinInvoices = kizZzed.Where(w => CompareGtin(parsed.GTIN, goodsIds, w)).ToList();
                if (gtinInvoices.Any())
                {
                    // A row can take more codes while Kiz.Count < QUANTITY: with QUANTITY 5, four
                    // codes leave it open and five make it full.
                    var gtinInvoicesNotFull = gtinInvoices
                        .AsParallel()
                        .Where(w => w.Kiz.Count < w.QUANTITY)
                        .ToList();
                    // When no row is open, the alert is shown and focused stays null, so nothing
                    // is added.
                    if (gtinInvoicesNotFull.Count == 0)
                    {
                        AlertGoodsIsFullScanned("GTIN", parsed.GTIN);
                    }
                    if (gtinInvoicesNotFull.Count == 1)
                    {
                        focused = gtinInvoicesNotFull[0];
                    }
                    else if (gtinInvoicesNotFull.Count > 1)
                    {
                        focused = ChooseItemWhenMultiplyExternalBarcodesOrGTINSDetected(gtinInvoicesNotFull, string.Format("GTIN - {0}", parsed.GTIN));
                    }
                }
                else
                {
                    // No row matches the GTIN, so the user may tie it to a row for this session.
                    focused = ManualAssociateKiz(parsed);
                }
                if (focused != null)
                {
                    var oldGroup = focused.GroupIndex;
                    // The code is linked to the chosen row's document and item ids before it is
                    // stored.
                    parsed.ID_DOCUMENT = focused.ID_DOCUMENT_GLOBAL;
                    parsed.ID_DOCUMENT_ITEM = focused.ID_ITEM_GLOBAL;
                    // existedGtin is true when the GTIN was not yet in the row's runtime list; it
                    // is added so later scans with the same GTIN match through CompareGtin.
                    bool existedGtin = !focused.GtinsRunTime.Contains(parsed.GTIN);
                    if (existedGtin)
                    {
                        focused.GtinsRunTime.Add(parsed.GTIN);
                        if (focused.RefreshGtins())
                        {
                            xMG.GridViewItems.RefreshData();
                        }
                    }
                    focused.Kiz.Add(parsed);
                    // The grid is refreshed when adding the code moved the row to another group or
                    // a GTIN was added.
                    if (oldGroup != focused.GroupIndex || existedGtin)
                    {
                        xMG.GridViewItems.RefreshData();
                    }
                    SetFocusedRow(focused, parsed);
                    if (DeterminationOfCompletion())
                    {
                        ShowCompletedMessage();
                    }
                }
            }
            else
            {
                if (IsDeleting())
                {
                    var oldIndex = dmrkInvoice.GroupIndex;
                    // First cannot fail here, because dmrkInvoice was found by this same code.
                    var toRemove = dmrkInvoice.Kiz.First(f => string.Compare(f.GTIN_SGTIN, parsed.GTIN_SGTIN) == 0);
                    dmrkInvoice.Kiz.Remove(toRemove);
                    if (oldIndex != dmrkInvoice.GroupIndex)
                    {
                        xMG.GridViewItems.RefreshData();
                    }
                    SetFocusedRow(dmrkInvoice);
                    return;
                }
                SetFocusedRow(dmrkInvoice, parsed);
                if (DeterminationOfCompletion())
                {
                    ShowCompletedMessage();
                }
            }
        }

        /// <summary>
        /// Returns the row chosen after a Yes, or null on No, cancel or error. Nothing is saved to
        /// the server; the caller adds the GTIN to the row's runtime list.
        /// </summary>
        private DocumentItem ManualAssociateKiz(KizItem parsed)
        {
            var res = MessageBox.Show(
                              string.Format("GTIN {0} не найден. Привязать его к строке накладной?", parsed.GTIN),
                              "GTIN не найден",
                              MessageBoxButtons.YesNo
                              , MessageBoxIcon.Question);
            if (res == DialogResult.Yes)
            {
                try
                {
                    DocumentItem focused = ChooseItemForAddGTIN(parsed.GTIN);
                    if (focused != null)
                    {
                        var message = string.Format("GTIN {0} для товара {1} {2} - привязан к строке накладной", parsed.GTIN, focused.GOODS_CODE, focused.GOODS_NAME);
                        Alert("GTIN сохранён", message, ScannedBarcodeType.DataMatrix);
                        return focused;
                    }
                    return null;
                }
                catch (Exception exc)
                {
                    Alert("Ошибка сохранения GTIN", exc.Message, ScannedBarcodeType.Warning);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Only data rows (handle zero or above) are returned; a group row or no focus gives null.
        /// </summary>
        private DocumentItem GetFocusedRow()
        {
            int focusedRowHandle = xMG.GridViewItems.FocusedRowHandle;
            if (focusedRowHandle != int.MinValue && focusedRowHandle >= 0)
            {
                DocumentItem focused = (DocumentItem)xMG.GridViewItems.GetRow(focusedRowHandle);
                return focused;
            }
            return null;
        }

        /// <summary>
        /// Shows the shared chooser with a copy of the candidates and returns null when the user
        /// cancels.
        /// </summary>
        private DocumentItem ChooseItemWhenMultiplyExternalBarcodesOrGTINSDetected(List<DocumentItem> filteredDs, string barcode)
        {
            DocumentItem result = null;
            messageFilter.Ignore = true;
            var docs = new List<DocumentItem>(filteredDs);
            formMany.Text = string.Format("Выберите товар из нескольких для {0}", barcode);
            formMany.Assign(docs);
            if (formMany.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                result = formMany.GetSelectedItem();
            }
            messageFilter.Ignore = false;
            return result;
        }

        /// <summary>
        /// The chooser lists every row. Quotes are doubled so the barcode fits inside the filter's
        /// string literal. If a record with this code and goods has DATE_DELETED set, it is passed
        /// to Delete with false; otherwise a new BAR_CODE is saved through barcodeBL2. Exceptions
        /// reach OrdinaryBarcodeNotFounded.
        /// </summary>
        private DocumentItem ChooseItemForAddExternalBarcodeAss(string barcode)
        {
            messageFilter.Ignore = true;
            DocumentItem result = null;
            formMany.Text = string.Format("Выберите товар, для которого добавить Внешний штрих-код {0} в справочнике номенклатуры", barcode);
            formMany.Assign(ds);
            if (formMany.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                result = formMany.GetSelectedItem();
                string safeBarcode = (barcode ?? string.Empty).Replace("'", "''");
                string expression = string.Format("CODE = '{0}' and DATE_DELETED is not null and ID_GOODS = {1}", safeBarcode, result.IdGoods);
                BAR_CODE bc = barcodeBL.List(expression, true).FirstOrDefault();
                if (bc != null)
                {
                    barcodeBL.Delete(bc.ID_BAR_CODE, false);
                }
                else
                {
                    bc = new BAR_CODE()
                    {
                        CODE = barcode,
                        ID_GOODS = result.IdGoods,
                        GOODS_NAME = result.GOODS_NAME
                    };
                    barcodeBL2.Save(bc);
                }
            }
            messageFilter.Ignore = false;
            return result;
        }

        /// <summary>
        /// Lists only marked rows and saves nothing.
        /// </summary>
        private DocumentItem ChooseItemForAddGTIN(string gtin)
        {
            DocumentItem result = null;
            formMany.Text = string.Format("Выберите товар, для которого GTIN {0} будет привязан на время сканирования", gtin);
            formMany.Assign(kizZzed);
            if (formMany.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                result = formMany.GetSelectedItem();
            }
            return result;
        }

        /// <summary>
        /// Sets KIZ_BYTES or KIZ only when KizParser recognizes a marking code; otherwise the item
        /// stays empty, which the caller treats as an ordinary barcode. Non-empty bytes take
        /// priority: if bytes are given but are not a code, the text is not tried.
        /// </summary>
        private KizItem ResolveKey(string chars, byte[] bytes)
        {
            KizItem item = new KizItem();
            if (bytes != null && bytes.Length > 0)
            {
                string str = Encoding.ASCII.GetString(bytes);
                if (KizParser.IsKiz(str))
                {
                    item.KIZ_BYTES = bytes;
                }
            }
            else if (KizParser.IsKiz(chars))
            {
                item.KIZ = chars;
            }
            return item;
        }

        /// <summary>
        /// A silent close skips the change monitor; otherwise the monitor gets the working copy,
        /// the form and the closing event arguments.
        /// </summary>
        private void RibbonFormKizSmartScan_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!silentSaveUndClose)
            {
                _mcf.EditingFormClosing(ds, false, (Form)sender, e);
            }
        }

        /// <summary>
        /// The change monitor builds the result from the working copy edited during scanning.
        /// </summary>
        public List<DocumentItem> GetResult()
        {
            List<DocumentItem> result = _mcf.GetResult(ds);
            return result;
        }

        /// <summary>
        /// Every alert shown is logged with date, time, caption and text. A PageDown sent through
        /// the list box's internal handler then scrolls the log to the end.
        /// </summary>
        private void alertControl_BeforeFormShow(object sender, AlertFormEventArgs e)
        {
            AlertFormCore formRef = e.AlertForm;
            string logRecord = string.Format("{0} {1} {2} {3}", DateTime.Now.ToShortDateString(),
                DateTime.Now.ToLongTimeString(), formRef.Info.Caption, formRef.Info.Text);
            listBoxControlLog.Items.Add(logRecord);

            scrollDownLoghandler.OnKeyDown(pageDownKeyArgs);
        }

        /// <summary>
        /// One line per log entry; an empty log leaves the clipboard untouched.
        /// </summary>
        private void simpleButtonCopyLogToClipBoard_Click(object sender, EventArgs e)
        {
            if (listBoxControlLog.ItemCount > 0)
            {
                StringBuilder output = new StringBuilder();
                foreach (var item in listBoxControlLog.Items)
                {
                    output.AppendLine(item.ToString());
                }
                Clipboard.SetText(output.ToString());
            }
        }

        /// <summary>
        /// Reloads scenarios each time the dropdown opens. The data source is replaced only when
        /// the server list has an id missing from the current list, so removals alone do not
        /// replace it. Every column except the display name is then hidden.
        /// </summary>
        private void repositoryItemLookUpEditLabelPrintScenario_QueryPopUp(object sender, CancelEventArgs e)
        {
            var scenBl = string.IsNullOrWhiteSpace(ConnectionString) ? new LABEL_PRINT_SCEN_BL() : new LABEL_PRINT_SCEN_BL(ConnectionString);
            var serviceDataSource = scenBl.List();
            var lookUp = (LookUpEdit)sender;
            if (lookUp.Properties.DataSource != null)
            {
                var tmpDs = (lookUp.Properties.DataSource as List<LABEL_PRINT_SCEN>);
                var outerJoined = serviceDataSource.AsQueryable()
                    .LeftOuterJoin(tmpDs.AsQueryable(),
                                   y => y.ID_LABEL_PRINT_SCEN,
                                   z => z.ID_LABEL_PRINT_SCEN,
                                   (x, y) => new { Item1 = x, Item2 = y })
                        .ToList();
                if (outerJoined.Any(a => a.Item2 == null))
                {
                    lookUp.Properties.DataSource = serviceDataSource;
                }
            }
            else
            {
                lookUp.Properties.DataSource = serviceDataSource;
            }
            foreach (LookUpColumnInfo item in lookUp.Properties.Columns)
            {
                if (string.Compare(item.FieldName, this.repositoryItemLookUpEditLabelPrintScenario.DisplayMember) != 0)
                {
                    item.Visible = false;
                }
            }
        }

        /// <summary>
        /// Unhooks the serial manager, the keyboard hook and the message filter, which outlive this
        /// form, and disposes the reused dialogs and the validator.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                formMany.Dispose();
                formQuantity.Dispose();
                bufferTextBox.Tag = null;
                bufferTextBox.Validating -= bufferTextBox_Validating;
                bufferTextBox.Dispose();
                SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
                barcodeValidator.Dispose();
                Application.RemoveMessageFilter(messageFilter);
                if (m_GlobalHook != null)
                {
                    m_GlobalHook.KeyDown -= m_GlobalHook_KeyDown;
                    m_GlobalHook.Dispose();
                }
                if (components != null)
                {
                    barEditItemLabelPrintSettings.EditValueChanged -= barEditItemLabelPrintSettings_EditValueChanged;
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The "Все" item has a null value and clears the filter. A box number builds an equality
        /// filter: with boxKey BOX and box 12 it reads BOX == '12'.
        /// </summary>
        private void barEditItemPallets_EditValueChanged(object sender, EventArgs e)
        {
            var val = ((DevExpress.XtraBars.BarEditItem)sender).EditValue;
            if (val == null)
            {
                xMG.GridViewItems.ActiveFilterString = string.Empty;
                return;
            }
            var toFind = val.ToString();
            xMG.GridViewItems.ActiveFilterString = string.Format("{0} == '{1}'", boxKey, toFind);
        }

        private void barEditItemLabelPrintSettings_EditValueChanged(object sender, EventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// Shared by the print-label and expand-rows toggles.
        /// </summary>
        private void barToggleSwitchItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// The document is complete when every row's FACT_QTY equals its QUANTITY and the codes on
        /// marked rows add up to their total QUANTITY: marked rows with QUANTITY 3 and 2 need 5
        /// codes.
        /// </summary>
        private bool DeterminationOfCompletion()
        {
            var isUndone = ds.AsParallel().Any(a => a.FACT_QTY != a.QUANTITY);
            if (isUndone)
            {
                return false;
            }
            var kizCount = kizZzed.SelectMany(s => s.Kiz).Count();
            var totalQty = kizZzed.Sum(s => s.QUANTITY);
            if (kizCount == totalQty)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Alerts take a third of the width of the screen the form is on: 640 pixels on a
        /// 1920-pixel screen.
        /// </summary>
        private void alertControl_GetDesiredAlertFormWidth(object sender, AlertFormWidthEventArgs e)
        {
            Screen scr = Screen.FromControl(this);
            e.Width = scr.Bounds.Width / 3;
        }

        private void barButtonItemExpandGroups_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xMG.GridViewItems.ExpandAllGroups();
        }

        private void barButtonItemCollapseGroups_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xMG.GridViewItems.CollapseAllGroups();
        }

        private void barButtonItemSaveAndClose_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SilentSaveAndClose();
        }

        /// <summary>
        /// The flag is set before Close so FormClosing skips the change monitor; the form closes
        /// with DialogResult OK.
        /// </summary>
        private void SilentSaveAndClose()
        {
            silentSaveUndClose = true;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Only the activation message is inspected; every message still goes on to the base
        /// WndProc.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_NCACTIVATE)
            {
                if (msg.WParam == IntPtr.Zero)
                {
                    this.RemoveHandlers();
                }
                else
                {
                    this.AssignHandlers();
                }
            }
            base.WndProc(ref msg);
        }

        private void barButtonItemSearch_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xMG.GridViewItems.ShowFindPanel();
        }

        /// <summary>
        /// With the expand option on, all rows are expanded at first show. Otherwise a one-time
        /// draw handler toggles the Full group.
        /// </summary>
        private void RibbonFormKizSmartScan_Shown(object sender, EventArgs e)
        {
            if (NeedToExpand())
            {
                xMG.ExpandAllRows(true);
            }
            else
            {
                xMG.GridViewItems.CustomDrawGroupRow += GridViewItems_CustomDrawGroupRow;
            }

        }

        /// <summary>
        /// When the Full group row is first drawn, its expanded state is inverted once. The handler
        /// then unsubscribes itself, and the flag blocks any repeat.
        /// </summary>
        private void GridViewItems_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            if (!this.isFullGroupRunTimeCollapsed)
            {
                int rowHandle = e.RowHandle;
                if (rowHandle != int.MinValue)
                {
                    var view = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
                    GoodsGroupIndexes groupValue = (GoodsGroupIndexes)view.GetGroupRowValue(rowHandle);
                    if (groupValue == GoodsGroupIndexes.Full)
                    {
                        isFullGroupRunTimeCollapsed = true;
                        view.CustomDrawGroupRow -= GridViewItems_CustomDrawGroupRow;
                        bool isRunTimeExpanded = view.GetRowExpanded(rowHandle);
                        view.SetRowExpanded(rowHandle, !isRunTimeExpanded);
                    }
                }
            }
        }

        private void barButtonItemLabelPrinting_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            PrintLabels();
        }

        /// <summary>
        /// Runs the invoice label action with the grid controller set in Assign.
        /// </summary>
        private void PrintLabels()
        {
            IPluginGridActionPrint print = new InvoiceLabelPrintAction();
            BasePluginGridActionPrint.Execute(print, gridController, string.Empty, false);
        }

        private void barButtonItemEditSeries_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ChangeSeries();
        }

        /// <summary>
        /// Opens the series editor for the focused data row, using the data service created in
        /// Load; on OK only that row is refreshed.
        /// </summary>
        private void ChangeSeries()
        {
            var current = GetFocusedRow();
            if (current != null)
            {
                SeriesController sc = new SeriesController(bl, current.ID_DOCUMENT_GLOBAL, false, current.IdGoods);
                var diaRes = sc.EditDialog(current);
                if (diaRes == DialogResult.OK)
                {
                    xMG.GridViewItems.RefreshRow(xMG.GridViewItems.FocusedRowHandle);
                }
            }
        }

        private void splitContainerControl_SplitGroupPanelCollapsed(object sender, DevExpress.XtraEditors.SplitGroupPanelCollapsedEventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// The numeric value of barcodeType indexes imageCollectionForAlert, so the enum's order
        /// must match the image order set in the designer.
        /// </summary>
        private void Alert(string caption, string text, ScannedBarcodeType barcodeType)
        {
            alertControl.Show(this, caption, text, imageCollectionForAlert.Images[Convert.ToInt16(barcodeType)]);
        }

        /// <summary>
        /// Modal message using the document caption passed to Assign.
        /// </summary>
        private void ShowCompletedMessage()
        {
            MessageBox.Show(string.Format("Документ {0} заполнен", documentName), "Документ заполнен", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// prefix names the kind of code in the message, "ШК" or "GTIN".
        /// </summary>
        private void AlertGoodsIsFullScanned(string prefix, string gtinOrBarcode)
        {
            Alert("Переполнение", string.Format("Товар с {0} = {1} полностью укомплектован", prefix, gtinOrBarcode), ScannedBarcodeType.Completed);
        }
    }
}
