/*
 * Edits a SYS_OPTION holding colors for invoice rows and for inventory-sheet highlighting, keeping
 * each color as a button's BackColor. Clicking a button opens a color dialog and repaints that
 * button if the dialog returns OK. Control2Object packs the five colors, as decimal ARGB integers,
 * and the checkbox state into XML. Object2Control reads them back, falling back to the colors
 * already on the buttons when VALUE cannot be loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
	public partial class UCSysOptionInvoiceRowColors : UserControl, ISysOptionEditor
	{
		public UCSysOptionInvoiceRowColors ()
		{
			InitializeComponent ();

			// These defaults stay in place until Object2Control overwrites them. They are also
			// what GenerateColors captures when VALUE fails to load.
			this.btnColorOrder.BackColor = Color.FromArgb ( 255, 128, 255, 0 );
			this.btnColorDelay.BackColor = Color.FromArgb ( 255, 242, 122, 122 );
			this.btnColorOfUncontrolledRowsByBarcode.BackColor = Color.FromArgb ( 255, 255, 160, 122 );
			this.btnColorInventoryExcess.BackColor = Color.PaleGreen;
			this.btnColorInventoryShortage.BackColor = Color.Pink;
		}

		public UserControl Control
		{
			get { return this; }
		}

		private class InvoiceRowColors
		{
			[XmlProperty ( "COLOR_ORDER" )]
			public string ColorOrder { get; set; }

			[XmlProperty ( "COLOR_DELAY" )]
			public string ColorDelay { get; set; }

			[XmlProperty ( "COLOR_OF_UNCONTROLLED_ROWS_BY_BARCODE" )]
			public string ColorOfUncontrolledRowsByBarcode { get; set; }

            [XmlProperty ( "COLOR_INVENTORY_EXCESS" )]
            public string ColorInventoryExcess { get; set; }

            [XmlProperty ( "COLOR_INVENTORY_SHORTAGE" )]
            public string ColorInventoryShortage { get; set; }

            [XmlProperty ( "USE_INVENTORY_COLORS" )]
            public bool UseInventoryColors { get; set; }
		}

		/// <summary>
		/// Returns the chosen color with alpha forced to 255, or null if the dialog is cancelled;
		/// the dialog is disposed in both cases.
		/// </summary>
		private static Color? GetColor ()
		{
			using (ColorDialog colorDialog = new ColorDialog ())
			{
				if ( colorDialog.ShowDialog ( ) == System.Windows.Forms.DialogResult.OK )
				{
					return Color.FromArgb ( 255, colorDialog.Color );
				}
				return null;
			}
		}

		private void btnColor_Click ( object sender, EventArgs e )
		{
			var color = GetColor ( );

			if ( !color.HasValue )
			{
				return;
			}

			var button = sender as Button;

			if ( button == null )
			{
				return;
			}

			button.BackColor = color.Value;
			// Visual styles are turned off so the chosen BackColor is actually drawn.
			button.UseVisualStyleBackColor = false;
		}

		public Exception ValidateValues ()
		{
			return null;
		}

		public void Control2Object ( SYS_OPTION item )
		{
			var data = GenerateColors ();
			item.VALUE = ObjectXmlSerializer.ToXml ( data ).InnerXml;
		}

		private InvoiceRowColors GenerateColors ()
		{
			// ToArgb packs alpha, red, green and blue into one int, so opaque colors come out
			// negative: the default order color (255, 128, 255, 0) is 0xFF80FF00, stored as
			// "-8323328".
			InvoiceRowColors result = new InvoiceRowColors
			{
				ColorOrder = this.btnColorOrder.BackColor.ToArgb ().ToString (),
				ColorDelay = this.btnColorDelay.BackColor.ToArgb ().ToString (),
				ColorOfUncontrolledRowsByBarcode = this.btnColorOfUncontrolledRowsByBarcode.BackColor.ToArgb ().ToString (),
				ColorInventoryExcess = this.btnColorInventoryExcess.BackColor.ToArgb().ToString(),
				ColorInventoryShortage = this.btnColorInventoryShortage.BackColor.ToArgb().ToString(),
                UseInventoryColors = this.checkBoxEnableInventoryColoring.Checked
            };

			return result;
		}

		public void Object2Control ( SYS_OPTION item )
		{
			System.Xml.XmlDocument xml = new System.Xml.XmlDocument ();
			InvoiceRowColors data;
			try
			{
				xml.LoadXml ( item.VALUE );
				data = ( InvoiceRowColors )ObjectXmlSerializer.FromXml ( xml, typeof ( InvoiceRowColors ) );
			}
			catch
			{
				// On any load or parse failure, the current button colors become the data, so the
				// display keeps what it shows.
				data = GenerateColors ();
			}

			// int.Parse restores the stored ARGB value, and FromArgb(255, ...) then forces full
			// opacity whatever alpha was saved.
			this.btnColorOrder.BackColor = Color.FromArgb ( 255, Color.FromArgb ( int.Parse ( data.ColorOrder ) ) );
			this.btnColorDelay.BackColor = Color.FromArgb ( 255, Color.FromArgb ( int.Parse ( data.ColorDelay ) ) );
			this.btnColorOfUncontrolledRowsByBarcode.BackColor = Color.FromArgb ( 255, Color.FromArgb ( int.Parse ( data.ColorOfUncontrolledRowsByBarcode ) ) );

            // The inventory colors are applied only when non-blank text is stored; otherwise the
            // buttons keep their current colors.
            if (!string.IsNullOrWhiteSpace(data.ColorInventoryExcess))
            {
                this.btnColorInventoryExcess.BackColor = Color.FromArgb(255, Color.FromArgb(int.Parse(data.ColorInventoryExcess)));
            }
            if (!string.IsNullOrWhiteSpace(data.ColorInventoryShortage))
			{
                this.btnColorInventoryShortage.BackColor = Color.FromArgb(255, Color.FromArgb(int.Parse(data.ColorInventoryShortage)));
            }

            this.checkBoxEnableInventoryColoring.Checked = data.UseInventoryColors;
		}
	}
}
