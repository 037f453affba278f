/*
 * Lets the user build and edit a DbfMapper, which pairs invoice field names with column names of a
 * DBF file, and saves it as an XML template. Init is the single refresh path: it reads only the
 * column names from a temporary copy of the DBF through ODBC or OLE DB, stores them in _columns,
 * and calls Object2Control to push the mapper's state into the field-select controls.
 * Control2Object copies the controls back into the mapper, and Save writes it to XML. The load,
 * save, refresh and file-selection handlers all end by calling Init again. The fields _mapper,
 * _dbfFile, _mapperFile and _columns are the state shared between these steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using ralraRex.Dictionary.Client;
using ralraRex.Kiz.Extensions;

namespace GenericDBFLoader
{
	/// <summary>
	/// Описание формы для маппинга
	/// </summary>
	public partial class DbfMapperForm : Form, IXmlMapperForm
	{
		/// <summary>
		/// Описание формы для маппинга
		/// </summary>
		public DbfMapperForm()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Инициализация формы
		/// </summary>
		public void Init(DbfMapper mapper, string fileName)
		{
			_mapper = mapper;
			DataSet ds = new DataSet();
			_dbfFile = fileName;
			if (File.Exists(fileName))
			{
				// The DBF is read through a temporary copy. The copy is given a .dbf extension
				// because its file name becomes the table name in the query below.
				string tmpFile = Path.ChangeExtension(Path.GetTempFileName(), "dbf");
				File.Copy(fileName, tmpFile, true);
				try
				{
					try
					{
						string connectionString = mapper.GetConnectionString(tmpFile);
						if (mapper.Provider == "ODBC")
						{
							// The query "WHERE 0=1" matches no rows, so Fill creates a table that
							// has the file's columns but no data. Only the column list is wanted.
							OdbcCommand cmd =
								new OdbcCommand(string.Format("SELECT * FROM [{0}] WHERE 0=1", Path.GetFileName(tmpFile))) { Connection
																																		  =
																																			  new OdbcConnection
																																				  (
																																				  mapper.
																																					  GetConnectionString
																																					  (
																																					  tmpFile)) };
							OdbcDataAdapter da = new OdbcDataAdapter(cmd);
							da.Fill(ds);
						}
						else if (mapper.Provider == "OLEDB")
						{
							OleDbCommand cmd =
								new OleDbCommand(string.Format("SELECT * FROM [{0}] WHERE 0=1", Path.GetFileName(tmpFile))) {
																																   Connection
																																	   =
																																	   new
																																	   OleDbConnection
																																	   (
																																	   mapper.
																																		   GetConnectionString
																																		   (
																																		   tmpFile))
																															   };
							OleDbDataAdapter da = new OleDbDataAdapter(cmd);
							da.Fill(ds);
						}
					}
					catch (Exception e)
					{
						// Read errors are shown to the user and then swallowed. In that case ds
						// has no tables, and the else branch below leaves only the empty choice.
						MessageBox.Show(e.Message);
					}
				}
				finally
				{
					// The temporary copy is deleted whether or not the read succeeded.
					File.Delete(tmpFile);
				}
				if (ds.Tables.Count > 0)
				{
					// Slot 0 holds an empty string so that a control can be set to "no column".
					// For example, DBF columns num, Date and SUM give ["", "NUM", "DATE", "SUM"]:
					// the length is 4 and the loop runs i = 0..2.
					_columns = new string[ds.Tables[0].Columns.Count + 1];
					_columns[0] = string.Empty;
					for (int i = 0; i < _columns.Length - 1; i++)
					{
						_columns[i + 1] = ds.Tables[0].Columns[i].ColumnName.ToUpper();
					}
				}
				else
				{
					_columns = new string[] { string.Empty };
				}
			}
			// Object2Control runs even when the DBF path does not exist. In that case _columns
			// keeps whatever the previous read left, or stays null on the first call.
			Object2Control();
		}

		/// <summary>
		/// Loads the mapper from an XML template only when the file exists and its extension is
		/// exactly ".xml", a case-sensitive comparison. Otherwise a default DbfMapper is used and
		/// _mapperFile is left unchanged.
		/// </summary>
		public void Init(string mapperFileName, string fileName)
		{
			DbfMapper mapper = new DbfMapper();
			if (File.Exists(mapperFileName))
			{
				FileInfo fi = new FileInfo(mapperFileName);
				if (fi.Extension == ".xml")
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(mapperFileName);
					if (string.IsNullOrEmpty(fileName))
					{
						// When no DBF path is given, the path returned by mapper.Load is used
						// instead. That is how a template brings its own data file with it.
						fileName = mapper.Load(doc);
					}
					else
					{
						mapper.Load(doc);
					}
					_mapperFile = mapperFileName;
				}
			}
			Init(mapper, fileName);
		}

		private void Object2Control()
		{
			// The title is rebuilt from the base text on every refresh, so the template path is
			// not appended twice.
			Text = @"Настройка импорта ПН в формате DBF";
			if (File.Exists(_mapperFile))
			{
				Text = string.Format("{0} ({1})", Text, _mapperFile);
			}
			tbbFileName.Text = _dbfFile;
			cbEncoding.Items.Clear();
			cbEncoding.Items.AddRange(new object[]
										{
											new EncodingEnumClass(EncodingEnum.DOS),
											new EncodingEnumClass(EncodingEnum.Win),
											new EncodingEnumClass(EncodingEnum.Default)
										});
			cbEncoding.SelectedItem = _mapper.Encoding;

			// The handler is detached while the selection is set from the mapper. This keeps a
			// refresh from running cbProvider_SelectedIndexChanged; that handler runs only for
			// changes made by the user.
			cbProvider.SelectedIndexChanged -= cbProvider_SelectedIndexChanged;
			cbProvider.SelectedItem = _mapper.Provider;
			cbProvider.SelectedIndexChanged += cbProvider_SelectedIndexChanged;
			tbConnectionString.Text = _mapper.GetConnectionString();

			// _columns is null until some DBF file has been read. In that case every control gets
			// an empty column list.
			var columns = _columns == null
							  ? new List<string>()
							  : new List<string>(_columns);
			// Each control receives the mapper's GetValue through this delegate, so it can look up
			// the DBF column currently mapped to its invoice field.
			GetDbfFieldDelegate getDbfField = new GetDbfFieldDelegate(_mapper.GetValue);
			fscDocNumber.Init("DOC_NUMBER", columns, getDbfField);
			fscDocDate.Init("DOC_DATE", columns, getDbfField);
			fscFactura.Init("FACTURA", columns, getDbfField);
			fscFactura_Date.Init("FACTURA_DATE", columns, getDbfField);
			fscDocSum.Init("DOC_SUM", columns, getDbfField);
			fscDocSumVat.Init("DOC_SUM_VAT", columns, getDbfField);
			fscDocVatSum.Init("DOC_VAT_SUM", columns, getDbfField);
			fscPayerCode.Init("PAYER_CODE", columns, getDbfField);
			fscPayer.Init("PAYER_NAME", columns, getDbfField);
			fscRecipientCode.Init("RECIPIENT_CODE", columns, getDbfField);
			fscRecipient.Init("RECIPIENT_NAME", columns, getDbfField);
			fscSupplierCode.Init("SUPPLER_CODE", columns, getDbfField);
			fscSupplier.Init("SUPPLER_NAME", columns, getDbfField);
			fscGoodsCode.Init("GOODS_CODE", columns, getDbfField);
			fscGoods.Init("GOODS_NAME", columns, getDbfField);
			fscProducer.Init("PRODUCER", columns, getDbfField);
			fscCountry.Init("COUNTRY", columns, getDbfField);
			fscQty.Init("QUANTITY", columns, getDbfField);
			fscProducerPrice.Init("PRODUCER_PRICE", columns, getDbfField);
			fscSupplierPrice.Init("SUPPLIER_PRICE", columns, getDbfField);
			fscSupplierPriceVat.Init("SUPPLIER_PRICE_VAT", columns, getDbfField);
			fscSupplierAdpriceImported.Init("SUPPLIER_ADPRICE", columns, getDbfField);
			fscPayDate.Init("PAY_DATE", columns, getDbfField);
			fscSupplierVat.Init("SUPPLIER_VAT", columns, getDbfField);
			fscSupplierSum.Init("SUPPLIER_SUM", columns, getDbfField);
			fscSupplierSumVat.Init("SUPPLIER_SUM_VAT", columns, getDbfField);
			fscSupplierVatSum.Init("SUPPLIER_VAT_SUM", columns, getDbfField);
			fscBarcode.Init("BARCODE", columns, getDbfField);
			fscCdNumber.Init("CD_NUMBER", columns, getDbfField);
			fscSeriesNumber.Init("SERIA_NUMBER", columns, getDbfField);
			fscDateProduction.Init("DATE_PRODUCTION", columns, getDbfField);
			fscBestBefore.Init("BEST_BEFORE", columns, getDbfField);
			fscCertNumber.Init("CERT_NUMBER", columns, getDbfField);
			fscCertOrgan.Init("CERT_ORGAN", columns, getDbfField);
			fscCertDate.Init("CERT_DATE", columns, getDbfField);
			fscCertEndDate.Init("CERT_END_DATE", columns, getDbfField);
			fscImportant.Init("IMPORTANT", columns, getDbfField);
			// tbZHV holds the mapper's ImportantSymbol, which goes with the IMPORTANT field set
			// just above.
			tbZHV.Text = _mapper.ImportantSymbol;
			fscRegisterPrice.Init("REGISTER_PRICE", columns, getDbfField);
			fscRegCertName.Init("REG_CERT_NAME", columns, getDbfField);
			fscRegCertDate.Init("REG_CERT_DATE", columns, getDbfField);
			fscRegCertOrgan.Init("REG_CERT_ORGAN", columns, getDbfField);
			fscBox.Init("BOX", columns, getDbfField);
			fscMCode.Init("MCODE", columns, getDbfField);
			fscLotNum.Init("LOT_NUM", columns, getDbfField);
			fscGovernmentContract.Init("GK", columns, getDbfField);
			fscRetailPriceVat.Init("RETAIL_PRICE_VAT", columns, getDbfField);
			fscDenominator.Init("DENOMINATOR", columns, getDbfField);
			fscCost.Init("COST", columns, getDbfField);
			fscAuctionOrderId.Init("ID_AUCTION_ORDER", columns, getDbfField);
			fscSupplierMarginPrice.Init(GenericDbfReader.FIELD_SUPPLIER_MARGINS_PRICE, columns, getDbfField);
			fscSupplierMarginPercent.Init(GenericDbfReader.FIELD_SUPPLIER_MARGINS_PERCENT, columns, getDbfField);
			fscSupplierMarginSum.Init(GenericDbfReader.FIELD_SUPPLIER_MARGINS_SUM, columns, getDbfField);

			fscOrderNumber.Init(@"ORDER_NUMBER", columns, getDbfField);
			fscBuyerFIO.Init(@"BUYER_FIO", columns, getDbfField);
			fscBuyerPhone.Init(@"BUYER_PHONE", columns, getDbfField);
			fscMarkIsKiz.Init(@"IS_KIZ", columns, getDbfField);
			fscMarkGTIN.Init(@"GTIN", columns, getDbfField);
			fscMarkKizCode.Init(@"KIZ_CODE", columns, getDbfField);
			fscMarkKizCodeSup.Init(@"KIZ_CODE_SUP", columns, getDbfField);
			fscMarkKizAcceptionType.Init(@"KIZ_ACCEPTION_TYPE", columns, getDbfField);
			fscProducerReleaseDate.Init(@"PRODUCER_RELEASE_DATE", columns, getDbfField);
			fscMarkDateEnterCirculation.Init(@"DATE_ENTER_CIRCULATION", columns, getDbfField);
		}

		/// <summary>
		/// Loading a template keeps the DBF path that is open now. The path stored in the template
		/// is used only when _dbfFile is empty.
		/// </summary>
		private void bLoad_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "xml files|*.xml";
				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				Init(dialog.FileName, _dbfFile);
			}
		}

		/// <summary>
		/// Save(true) always asks for a target file. After a successful save, Init re-reads the DBF
		/// and redraws the form from the saved mapper.
		/// </summary>
		private void bSave_Click(object sender, EventArgs e)
		{
			if (Save(true))
			{
				Init(_mapper, _dbfFile);
			}
		}

		/// <summary>
		/// The steps run in this order: copy the controls into the mapper, validate, pick a path,
		/// back up the old file, write. If the user cancels the dialog, the mapper has already
		/// taken the control values but nothing has been written.
		/// </summary>
		private bool Save(bool newFile)
		{
			Control2Object();
			if (!ValidateObject())
			{
				return false;
			}
			// A dialog is shown when newFile is true or when the current template path does not
			// exist. The latter includes the empty path of a form that was never loaded or saved.
			if (!File.Exists(_mapperFile) || newFile)
			{
				using (SaveFileDialog dialog = new SaveFileDialog())
				{
					dialog.Filter = "xml files|*.xml";
					if (dialog.ShowDialog() != DialogResult.OK)
						return false;
					_mapperFile = dialog.FileName;
				}
			}
			// The DBF path is passed to the mapper's Save so that it is written into the template.
			XmlDocument doc = _mapper.Save(_dbfFile);
			if (File.Exists(_mapperFile))
			{
				// The previous template is copied to a single .bak file, which each save
				// overwrites.
				File.Copy(_mapperFile, _mapperFile + ".bak", true);
			}
			doc.Save(_mapperFile);
			return true;
		}

		/// <summary>
		/// Validation always succeeds, so Save stops early only when the user cancels the file
		/// dialog.
		/// </summary>
		private bool ValidateObject()
		{
			return true;
		}

		/// <summary>
		/// Copies every control's choice into the mapper. The provider and connection string are
		/// not copied here, because their own handlers already write them into _mapper as soon as
		/// they change.
		/// </summary>
		private void Control2Object()
		{
			// This expects cbEncoding to have a selection. Object2Control sets one from
			// _mapper.Encoding.
			_mapper.Encoding = ((EncodingEnumClass)cbEncoding.SelectedItem).Encoding;

			_mapper.SetValue(fscDocNumber.InvoiceField, fscDocNumber.DbfField);
			_mapper.SetValue(fscDocDate.InvoiceField, fscDocDate.DbfField);
			_mapper.SetValue(fscFactura.InvoiceField, fscFactura.DbfField);
			_mapper.SetValue(fscFactura_Date.InvoiceField, fscFactura_Date.DbfField);
			_mapper.SetValue(fscDocSum.InvoiceField, fscDocSum.DbfField);
			_mapper.SetValue(fscDocSumVat.InvoiceField, fscDocSumVat.DbfField);
			_mapper.SetValue(fscDocVatSum.InvoiceField, fscDocVatSum.DbfField);
			_mapper.SetValue(fscPayerCode.InvoiceField, fscPayerCode.DbfField);
			_mapper.SetValue(fscPayer.InvoiceField, fscPayer.DbfField);
			_mapper.SetValue(fscRecipientCode.InvoiceField, fscRecipientCode.DbfField);
			_mapper.SetValue(fscRecipient.InvoiceField, fscRecipient.DbfField);
			_mapper.SetValue(fscSupplierCode.InvoiceField, fscSupplierCode.DbfField);
			_mapper.SetValue(fscSupplier.InvoiceField, fscSupplier.DbfField);
			_mapper.SetValue(fscGoodsCode.InvoiceField, fscGoodsCode.DbfField);
			_mapper.SetValue(fscGoods.InvoiceField, fscGoods.DbfField);
			_mapper.SetValue(fscProducer.InvoiceField, fscProducer.DbfField);
			_mapper.SetValue(fscCountry.InvoiceField, fscCountry.DbfField);
			_mapper.SetValue(fscQty.InvoiceField, fscQty.DbfField);
			_mapper.SetValue(fscProducerPrice.InvoiceField, fscProducerPrice.DbfField);
			_mapper.SetValue(fscSupplierPrice.InvoiceField, fscSupplierPrice.DbfField);
			_mapper.SetValue(fscSupplierPriceVat.InvoiceField, fscSupplierPriceVat.DbfField);
			_mapper.SetValue(fscSupplierVat.InvoiceField, fscSupplierVat.DbfField);
			_mapper.SetValue(fscSupplierSum.InvoiceField, fscSupplierSum.DbfField);
			_mapper.SetValue(fscSupplierSumVat.InvoiceField, fscSupplierSumVat.DbfField);
			_mapper.SetValue(fscSupplierVatSum.InvoiceField, fscSupplierVatSum.DbfField);
			_mapper.SetValue(fscBarcode.InvoiceField, fscBarcode.DbfField);
			_mapper.SetValue(fscCdNumber.InvoiceField, fscCdNumber.DbfField);
			_mapper.SetValue(fscSeriesNumber.InvoiceField, fscSeriesNumber.DbfField);
			_mapper.SetValue(fscDateProduction.InvoiceField, fscDateProduction.DbfField);
			_mapper.SetValue(fscBestBefore.InvoiceField, fscBestBefore.DbfField);
			_mapper.SetValue(fscCertNumber.InvoiceField, fscCertNumber.DbfField);
			_mapper.SetValue(fscCertOrgan.InvoiceField, fscCertOrgan.DbfField);
			_mapper.SetValue(fscCertDate.InvoiceField, fscCertDate.DbfField);
			_mapper.SetValue(fscCertEndDate.InvoiceField, fscCertEndDate.DbfField);
			_mapper.SetValue(fscImportant.InvoiceField, fscImportant.DbfField);
			// ImportantSymbol comes from the free-text box, not from a DBF column.
			_mapper.ImportantSymbol = tbZHV.Text;
			_mapper.SetValue(fscRegisterPrice.InvoiceField, fscRegisterPrice.DbfField);
			_mapper.SetValue(fscRegCertName.InvoiceField, fscRegCertName.DbfField);
			_mapper.SetValue(fscRegCertDate.InvoiceField, fscRegCertDate.DbfField);
			_mapper.SetValue(fscRegCertOrgan.InvoiceField, fscRegCertOrgan.DbfField);
			_mapper.SetValue(fscSupplierAdpriceImported.InvoiceField, fscSupplierAdpriceImported.DbfField);
			_mapper.SetValue(fscBox.InvoiceField, fscBox.DbfField);
			_mapper.SetValue(fscMCode.InvoiceField, fscMCode.DbfField);
			_mapper.SetValue(fscLotNum.InvoiceField, fscLotNum.DbfField);
			_mapper.SetValue(fscGovernmentContract.InvoiceField, fscGovernmentContract.DbfField);
			_mapper.SetValue(fscRetailPriceVat.InvoiceField, fscRetailPriceVat.DbfField);
			_mapper.SetValue(fscPayDate.InvoiceField, fscPayDate.DbfField);
			_mapper.SetValue(fscSupplierMarginPrice.InvoiceField, fscSupplierMarginPrice.DbfField);
			_mapper.SetValue(fscSupplierMarginPercent.InvoiceField, fscSupplierMarginPercent.DbfField);
			_mapper.SetValue(fscSupplierMarginSum.InvoiceField, fscSupplierMarginSum.DbfField);
			_mapper.SetValue(fscDenominator.InvoiceField, fscDenominator.DbfField);
			_mapper.SetValue(fscCost.InvoiceField, fscCost.DbfField);
			_mapper.SetValue(fscAuctionOrderId.InvoiceField, fscAuctionOrderId.DbfField);

			_mapper.SetValue(fscOrderNumber.InvoiceField, fscOrderNumber.DbfField);
			_mapper.SetValue(fscBuyerFIO.InvoiceField, fscBuyerFIO.DbfField);
			_mapper.SetValue(fscBuyerPhone.InvoiceField, fscBuyerPhone.DbfField);
			_mapper.SetValue(fscMarkIsKiz.InvoiceField, fscMarkIsKiz.DbfField);
			_mapper.SetValue(fscMarkGTIN.InvoiceField, fscMarkGTIN.DbfField);
			_mapper.SetValue(fscMarkKizCode.InvoiceField, fscMarkKizCode.DbfField);
			_mapper.SetValue(fscMarkKizCodeSup.InvoiceField, fscMarkKizCodeSup.DbfField);
			_mapper.SetValue(fscMarkKizAcceptionType.InvoiceField, fscMarkKizAcceptionType.DbfField);
			_mapper.SetValue(fscProducerReleaseDate.InvoiceField, fscProducerReleaseDate.DbfField);
			_mapper.SetValue(fscMarkDateEnterCirculation.InvoiceField, fscMarkDateEnterCirculation.DbfField);
		}

		/// <summary>
		/// Setting DialogResult closes a modal form and reports Cancel without saving.
		/// </summary>
		private void bCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Save(false) asks for a path only when no existing template file is known. The form
		/// closes with OK only after a successful write, so it stays open when the user cancels the
		/// dialog.
		/// </summary>
		private void bOk_Click(object sender, EventArgs e)
		{
			if (Save(false))
			{
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// The designer sets KeyPreview, so Escape reaches this handler even while a child control
		/// has focus.
		/// </summary>
		private void DbfMapperForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Picking a DBF keeps the current mapper and only re-reads the column list for the new
		/// file.
		/// </summary>
		private void tbbFileName_ButtonClick(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Файлы dbf|*.dbf|Все файлы|*.*";
				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				Init(_mapper, dialog.FileName);
			}
		}

		/// <summary>
		/// Enter applies a typed path, but only if the file exists; otherwise the old columns stay.
		/// Marking the key handled stops the default Enter processing before focus moves to the
		/// next control.
		/// </summary>
		private void tbbFileName_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				e.Handled = true;
				if (File.Exists(tbbFileName.Text))
				{
					Init(_mapper, tbbFileName.Text);
				}
				SelectNextControl((Control)sender, true, true, true, true);
			}
		}

		/// <summary>
		/// Enter moves focus to the next control, as in the file, provider and connection-string
		/// boxes.
		/// </summary>
		private void cbEncoding_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				e.Handled = true;
				SelectNextControl((Control)sender, true, true, true, true);
			}
		}

		#region IXmlMapperForm Members
		/// <summary>
		/// Shows the form modally and returns its result. Callers read TemplateFile afterwards to
		/// find the saved template.
		/// </summary>
		DialogResult IXmlMapperForm.ShowForm()
		{
			return ShowDialog();
		}

		void IXmlMapperForm.InitializeForm(string templateFile)
		{
			// Passing an empty DBF path makes Init take the data file path stored in the template.
			Init(templateFile, string.Empty);
		}

		/// <summary>
		/// Returns the path of the template last loaded or saved, or an empty string if there is
		/// none.
		/// </summary>
		string IXmlMapperForm.TemplateFile
		{
			get { return MapperFile; }
		}
		#endregion

		public string MapperFile
		{
			get { return _mapperFile; }
		}

		private void cbProvider_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				e.Handled = true;
				SelectNextControl((Control)sender, true, true, true, true);
			}
		}

		private void tbConnectionString_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				e.Handled = true;
				SelectNextControl((Control)sender, true, true, true, true);
			}
		}

		/// <summary>
		/// Runs when focus leaves the box after validation. The mapper is updated only when the
		/// text differs from the mapper's current connection string, so leaving the box unchanged
		/// does not call SetConnectionString.
		/// </summary>
		private void tbConnectionString_Validated(object sender, EventArgs e)
		{
			if (tbConnectionString.Text != _mapper.GetConnectionString())
			{
				_mapper.SetConnectionString(tbConnectionString.Text);
			}
		}

		/// <summary>
		/// The null check covers events raised before _mapper is available. Changing the provider
		/// replaces the connection-string text with the mapper's string for the new provider, so
		/// any edits in the box are discarded.
		/// </summary>
		private void cbProvider_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_mapper != null)
			{
				_mapper.Provider = (string)cbProvider.SelectedItem;
				tbConnectionString.Text = _mapper.GetConnectionString();
			}
		}

		private void bRefresh_Click(object sender, EventArgs e)
		{
			// Uses the path in the text box rather than _dbfFile, so a path typed without pressing
			// Enter is read here.
			Init(_mapper, tbbFileName.Text);
		}

		/// <summary>
		/// _columns is null until a DBF file that exists has been read. After that it always starts
		/// with the empty "no column" entry.
		/// </summary>
		string _dbfFile = string.Empty;
		DbfMapper _mapper = new DbfMapper();
		string _mapperFile = string.Empty;
		string[] _columns;
	}
}
