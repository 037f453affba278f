/*
 * Supplies an order barcode as a data source filter value. The barcode comes either from the text
 * box when Enter is pressed or from a serial port scanner. Either way it is stored in Barcode,
 * which GetValues returns as the only filter value, and the hosting plugin form is then asked to
 * refresh. The scanner subscription follows the host form's activation: it is attached on
 * Activated and removed on Deactivate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client.PluginFilter;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.SerialPortStuff;
using ralraRex.MetaData.Server;


namespace ralraRex.EShop.Controls
{
    public partial class EshopOrderControl : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        List<IFilterItem> filterItemList = new List<IFilterItem>();
        /// <summary>
        /// Set by Initialize. RefreshPlugin depends on it, so Initialize must run before any
        /// barcode arrives.
        /// </summary>
        private IPluginForm _plugin;

        public Control Control { get { return this; } }

        public MetaComponent MetaComponent { get; private set; }

        [XmlProperty("BARCODE")]
        public string Barcode { get; set; }
        public EshopOrderControl()
        {
            InitializeComponent();
        }

        private void InitializeSerialPortListener()
        {
            SerialPortManager.Instance.DataReceived += SerialPortListenerOnDataReceived;
        }

        private void DeinitializeSerialPortListener()
        {
            SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
        }

        private void SerialPortListenerOnDataReceived(object sender, SerialPortListenerDataReceivedEventArgs e)
        {
            // The received bytes are decoded with the platform's default encoding and copied into
            // the text box before the refresh.
            Barcode = System.Text.Encoding.Default.GetString(e.Bytes);
            ctxtBarcodeEshopOrder.Text = Barcode;
            RefreshPlugin();
        }

        private void EshopOrderControl_Load(object sender, EventArgs e)
        {
            ActiveControl = ctxtBarcodeEshopOrder;
            // Assumes the control is already hosted on a form when it loads.
            var form = FindForm();
            form.Activated += form_Activated;
            form.Deactivate += form_Deactivate;
        }

        private void form_Activated(object sender, EventArgs e)
        {
            InitializeSerialPortListener();
        }

        private void form_Deactivate(object sender, EventArgs e)
        {
            DeinitializeSerialPortListener();
        }

        private void ctxtBarcodeEshopOrder_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.FillBarcodeFilter(ctxtBarcodeEshopOrder.Text);
                RefreshPlugin();
            }
        }

        private void FillBarcodeFilter(string barcode)
        {
            Barcode = barcode;
        }

        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // The list always holds exactly one element, which is null until a barcode has been
            // set.
            return new ArrayList() { Barcode };
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            if (pluginForm == null) throw new ArgumentNullException("pluginForm");
            _plugin = pluginForm;
            if (metaComponent == null) throw new ArgumentNullException("metaComponent");
            MetaComponent = metaComponent;
        }

        public void EditParameters(MetaComponent metaComponent) { }

        public void RefreshData()
        {

        }

        public void RefreshPlugin()
        {
            _plugin.RefreshForm();
        }
        public bool UseMinDate
        {
            get { return false; }
        }
    }
}
