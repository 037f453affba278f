/*
 * Toolbar control that hands out the next document to assemble. An assembler scans or types their
 * barcode, the employee is looked up, the data manager returns a document by priority for that
 * employee, and AssemblyPrinter prints it. A second box holds an e-shop order barcode, which the
 * host reads as a filter value through GetValues. While the parent form is active and enabled, the
 * control listens to the shared serial-port scanner and writes each scan into whichever box last
 * had focus. The host must call Initialize before any scan or click, since both call RefreshForm
 * on the stored plugin form.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ralraRex.Assembler.Data.DataManagers;
using ralraRex.Assembler.Interfaces;
using ralraRex.Assembler.Interfaces.DataManagers;
using ralraRex.Assembler.Interfaces.Models;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.SerialPortStuff;

namespace ralraRex.Assembler.Controls
{
	public partial class AssemblyControl : UserControl, IPluginComponent, IDataSourceFilterValues
	{
		private readonly IAssemblerDataManager _dataManager;
		private IPluginForm _plugin;

		/// <summary>
		/// The box that receives scanner input. Only the GotFocus handlers set it.
		/// </summary>
		private TextBox lastFocused;
		/// <summary>
		/// Used to marshal scans onto the UI thread; it is non-null only while the listener is
		/// attached.
		/// </summary>
		private OnDataReceived _dataReceivedDelegate;

        public Control Control => this;
	    
        public MetaComponent MetaComponent { get; private set; }

		
		public AssemblyControl()
		{
			InitializeComponent();
			_dataManager = new AssemblerDataManager(new DataService_BL().ConnectionString);

			ctxtBarcodeAssembler.GotFocus += ctxtBarcodeAssembler_GotFocus;
			ctxtBarcodePmpEshopOrder.GotFocus += ctxtBarcodePmpEshopOrder_GotFocus;
		}

		private void ctxtBarcodeAssembler_GotFocus(object sender, EventArgs e)
		{
			lastFocused = ctxtBarcodeAssembler;
		}

		private void ctxtBarcodePmpEshopOrder_GotFocus(object sender, EventArgs e)
		{
			lastFocused = ctxtBarcodePmpEshopOrder;
		}

		/// <summary>
		/// Called on every Activated and EnabledChanged event; a handler already attached is
		/// removed first, so repeated calls leave it attached only once.
		/// </summary>
		private void InitializeSerialPortListener()
		{
			SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
			SerialPortManager.Instance.DataReceived += SerialPortListenerOnDataReceived;
			// Stored so that the serial-port thread can Invoke it through lastFocused.
			_dataReceivedDelegate = OnSerialPortListenerOnDataReceived;
		}

		private void DeinitializeSerialPortListener()
		{
			SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
			_dataReceivedDelegate = null;
		}

		private void OnSerialPortListenerOnDataReceived(byte[] barcodes)
		{

			// Bytes are decoded with the system default code page.
			string scanned = Encoding.Default.GetString(barcodes);
			// Setting Text raises TextChanged. For the assembler box, a scan ending in \r is
			// stripped and submitted by that handler, so the check below submits only scans
			// without \r and each scan is submitted once.
			lastFocused.Text = scanned;
			_plugin.RefreshForm();

			// если это был сканер сборщиков
			if (ctxtBarcodeAssembler.Name == lastFocused.Name && !Regex.IsMatch(scanned, @"\r$"))
				bAssembly_Click(this, new EventArgs());
				
		}

		private void SerialPortListenerOnDataReceived(object sender, SerialPortListenerDataReceivedEventArgs e)
		{
			// Serial-port events can arrive off the UI thread; Invoke runs the handler
			// synchronously on the textbox's thread.
			if (lastFocused.InvokeRequired)
			{
				lastFocused.Invoke(_dataReceivedDelegate, e.Bytes);
			}
			else
			{
				OnSerialPortListenerOnDataReceived(e.Bytes);
			}
		}

		private void bAssembly_Click(object sender, EventArgs e)
		{
			if (!ValidateBarcode())
				return;

			// Guid.Empty means no employee has that barcode.
			Guid idEmployee = _dataManager.GetIdEmployee(ctxtBarcodeAssembler.Text);
			if (idEmployee == Guid.Empty)
			{
				MessageBoxEx.ShowInfo("Сотрудника с данным штрихкодом не существует.");
				return;
			}

			IDocumentForAssembly document;
			// When no document is available, nothing is printed and the barcode stays in the box.
			if (!_dataManager.TryAssemblyDocumentByPriority(idEmployee, out document))
			{
				MessageBoxEx.ShowInfo("Нет доступного документа для сборки.");
				return;
			}

			AssemblyPrinter printer = new AssemblyPrinter(_dataManager);
			printer.Print(document);

		    // Cleared only after a document was handed out, ready for the next assembler.
		    ctxtBarcodeAssembler.Text = String.Empty;

		    _plugin.RefreshForm();
		}

		private bool ValidateBarcode()
		{
			if (String.IsNullOrEmpty(ctxtBarcodeAssembler.Text))
			{
				MessageBoxEx.ShowInfo("Пожалуйста, заполните штрихкод.");
				return false;
			}

			return true;
		}

		private void ctxtBarcodeAssembler_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Enter submits the barcode; the key is marked handled so the textbox does not
				// receive it.
				bAssembly_Click(sender, e);

				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		private void AssemblyControl_Load(object sender, EventArgs e)
		{
			// Focus starts in the assembler box, so the first scan or typing goes there.
			ActiveControl = ctxtBarcodeAssembler;
			var parentForm = FindForm();
			// Activated and EnabledChanged attach the scanner listener; Deactivate and disabling
			// the form detach it.
			parentForm.Activated += form_Activated;
			parentForm.Deactivate += form_Deactivate;
			parentForm.EnabledChanged += form_EnabledChanged;
		}

		void form_EnabledChanged(object sender, EventArgs e)
		{
			var parentForm = FindForm();
			if (parentForm.Enabled)
				InitializeSerialPortListener();
			else
				DeinitializeSerialPortListener();

		}

		void form_Activated(object sender, EventArgs e)
		{
			InitializeSerialPortListener();
		}

		void form_Deactivate(object sender, EventArgs e)
		{
			DeinitializeSerialPortListener();
		}

		private void ctxtBarcodePmpEshopOrder_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Enter only refreshes the form; the barcode typed here is supplied through
				// GetValues.
				_plugin.RefreshForm();

				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		public ArrayList GetValues(MetaFilter metaFilter)
		{
			// Always returns one value, which is an empty string when the box is empty.
			return new ArrayList(new object[] { ctxtBarcodePmpEshopOrder.Text });
		}

		public void RefreshData()
		{
		}

		public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
		{
			MetaComponent = metaComponent;
			_plugin = pluginForm;
		}

		public void EditParameters(MetaComponent metaComponent)
		{
		}

		public bool UseMinDate
		{
			get { return false; }
		}

		delegate void OnDataReceived(byte[] barcodes);

	    private void ctxtBarcodeAssembler_TextChanged(object sender, EventArgs e)
	    {
	        // Matches a carriage return at the very end of the text.
	        Regex lfRegEx = new Regex(@"\r$");
	        MatchCollection lfMatches = lfRegEx.Matches(ctxtBarcodeAssembler.Text);

	        if (lfMatches.Count > 0)
	        {
	            // Detached while Text is rewritten so the assignment does not re-enter this
	            // handler.
	            ctxtBarcodeAssembler.TextChanged -= this.ctxtBarcodeAssembler_TextChanged;
                ctxtBarcodeAssembler.Text = ctxtBarcodeAssembler.Text.Replace("\r", String.Empty);
                ctxtBarcodeAssembler.TextChanged += this.ctxtBarcodeAssembler_TextChanged;

	            // A synthetic Enter then submits through the same path as a key press. For
	            // example, "12345\r" becomes "12345" and bAssembly_Click runs once.
	            this.ctxtBarcodeAssembler_KeyDown(sender, new KeyEventArgs(Keys.Enter));
	        }
	    }
	}
}
