/*
 * Lets a user match each line of an imported invoice to an item in the goods catalogue, then hand
 * the links back to the caller. The constructor clones the incoming links into a bindable list,
 * binds it to the upper grid and runs automatic matching straight away. For the focused row, the
 * lower grid lists ranked candidate goods, and labels compare the supplier's data with the linked
 * goods. Linking can be done one row at a time, in bulk, from menus, by double click or by
 * keyboard. Each change refreshes the button states, and OK stays disabled until every row has a
 * non-zero goods id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.Common;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Controls;
using ralraRex.Controls.NewControls.Forms;
using ralraRex.Dictionary.Client;
using ralraRex.Invoice.Client.Properties;
using ralraRex.Invoice.Import.DigitalInvoicesImport;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
	internal partial class ManualGoodsConcurForm : Form
	{
	    /// <summary>
	    /// Stays null until OnFormLoad, so the candidate search in gridGoods_FocusedRowChanged is
	    /// skipped for any focus change before the form loads.
	    /// </summary>
	    private GoodsComparer _goodsComparer;
		public ManualGoodsConcurForm(long idSupplier, IDigitalInvoice digitalInvoice, List<DigitalInvoiceItem2GoodsLink> concursion)
		{
			InitializeComponent();
			// Runs before _links is filled; because _links is a BindingList, the links added below
			// still show up in the bound grid.
			InitializeGrid();
			_idSupplier = idSupplier;

			// Shows the document number, then the word for "from", then the date in the current
			// culture's short format.
			txtDigitalInvoiceNumber.Text = String.Format("{0} от {1}", digitalInvoice.DocumentNumber, digitalInvoice.Date.ToShortDateString());
			txtSupplier.Text = digitalInvoice.Supplier;

			foreach (var link in concursion)
			{
				var newLink = (DigitalInvoiceItem2GoodsLink)link.Clone();
			    // AllowViewInFilter is 1 for a row with no goods object and 0 otherwise; the grid
			    // filter "[AllowViewInFilter]=1" uses it to show only unlinked rows.
			    newLink.AllowViewInFilter = newLink.Goods != null ? 0 : 1;
			    newLink.FilterEnabled = false;
				_links.Add(newLink);
			}
			// Automatic matching runs here, so its progress dialog appears before the form itself.
			// After that the checkbox is set from the registry: "True", or an empty value when
			// nothing is stored, turns it on, and any other value turns it off.
			AutoSelectGoods();

			// Получаем настройку запоминания использования/неиспользования производителя при поборе
		    if (Utils.RegistryLoad(ManualSelectUsedManufacturerSettingName) == "True" ||
		        Utils.RegistryLoad(ManualSelectUsedManufacturerSettingName) == String.Empty)
                checkManuf.Checked = true;
		    else checkManuf.Checked = false;

            
		    // The handler draws a frame around whichever grid is active; the Enter and Leave
		    // handlers call Refresh so the frame is redrawn.
		    Paint += FormPaint;
        }

	    /// <summary>
	    /// Holds the form's own clones of the links; the grid edits these and Concursion returns
	    /// them.
	    /// </summary>
	    private readonly BindingList<DigitalInvoiceItem2GoodsLink> _links = new BindingList<DigitalInvoiceItem2GoodsLink>();

		readonly long _idSupplier;

        /// <summary>
        /// Builds a new list on each call, so changing that list does not change _links, though it
        /// holds the same link objects.
        /// </summary>
        public List<DigitalInvoiceItem2GoodsLink> Concursion { get { return new List<DigitalInvoiceItem2GoodsLink>(_links); } }

        // Для раскрашивания фрейма - какой грид активный
        private void FormPaint(object sender, PaintEventArgs e)
		{
            // Each rectangle sits one pixel outside its grid, so the frame is drawn on the form
            // around the control and not hidden under it.
            Rectangle rectGoods = new Rectangle(gridGoods.Left - 1, gridGoods.Top - 1, gridGoods.Width + 1, gridGoods.Height + 1);
            Rectangle rectAprox = new Rectangle(grdAproxGoods.Left - 1, grdAproxGoods.Top - 1, grdAproxGoods.Width + 1, grdAproxGoods.Height + 1);

		    // Before the active grid is framed in blue, the other frame is painted over in the
		    // form's back colour to erase it; when neither grid is active nothing is drawn.
		    if (ActiveControl == gridGoods)
		    {
                e.Graphics.DrawRectangle(new Pen(BackColor), rectAprox);
                e.Graphics.DrawRectangle(new Pen(Color.Blue), rectGoods);
		    }
		    else
		    {
                if (ActiveControl == grdAproxGoods)
                {
                    e.Graphics.DrawRectangle(new Pen(BackColor), rectGoods);
                    e.Graphics.DrawRectangle(new Pen(Color.Blue), rectAprox);
                }
		    }
		             
    	}

		/// <summary>
		/// Builds a single band of columns: the supplier's fields on the left, then the catalogue
		/// fields. Only GoodsName gets a select editor, and AllowViewInFilter is added but hidden
		/// so the filter can refer to it.
		/// </summary>
		private void InitializeGrid()
		{
			gridGoods.BeginUpdate();
			GridBand gbInfo = gridGoods.AddGridBand("band0", 99);
			gridGoods.AddColumn(gbInfo, 0, 2, "Difference", "  ", false);
			gridGoods.AddColumn(gbInfo, 0, 8, "DIGoodsCode", "Код товара", false);
			gridGoods.AddColumn(gbInfo, 0, 18, "DIGoodsName", "Наименование товара", false);
			gridGoods.AddColumn(gbInfo, 0, 15, "DIManufacturerName", "Производитель", false);
			gridGoods.AddColumn(gbInfo, 0, 8, "DICountryName", "Страна", false);
			gridGoods.AddColumn(gbInfo, 0, 8, "GoodsCode", "Мнемокод товара", false);

			var column = gridGoods.AddColumn(gbInfo, 0, 18, "GoodsName", "Наименование товара", false);
			// OnGoodsSelect handles both the select and the clear action of this cell editor.
			gridGoods.AddSelectEditor(column, OnGoodsSelect, false);

			gridGoods.AddColumn(gbInfo, 0, 15, "ManufacturerName", "Производитель", false);
			gridGoods.AddColumn(gbInfo, 0, 8, "CountryName", "Страна", false);

			var columnFilter = gridGoods.AddColumn(gbInfo, 0, 8, "AllowViewInFilter", "Фильтр", false);
			columnFilter.Visible = false;

			// Keyboard shortcuts and button refresh depend on these view events; DataSource is set
			// only after both are attached.
			gridGoods.View.FocusedRowChanged += OnFocusedGoodsChanged;
			gridGoods.View.KeyDown += OnGridKeyDown;
			gridGoods.DataSource = _links;
			gridGoods.HideContexMenu();
			gridGoods.View.OptionsCustomization.AllowColumnMoving = false;
			gridGoods.Grid.LookAndFeel.SetWindowsXPStyle();

			// The filter is set up but left disabled, so all rows show until the user turns it on.
			gridGoods.View.ActiveFilterString = "[AllowViewInFilter]=1";
			gridGoods.View.ActiveFilterEnabled = false;

			gridGoods.EndUpdate();
            // Subscribed after EndUpdate, so these handlers only run for later filter changes and
            // drawing.
            gridGoods.View.CustomDrawFilterPanel += CustomDrawFilterPanel;
		    gridGoods.View.ColumnFilterChanged += ColFilterChanged;
		}

        // Панель фильтра называет отбор словами, а не выражением "[AllowViewInFilter]=1"
        private void CustomDrawFilterPanel(object sender, CustomDrawObjectEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);
            TextRenderer.DrawText(e.Graphics, gridGoods.View.ActiveFilterEnabled ? "Показаны только несвязанные позиции" : "Показаны все позиции",
                Font, e.Bounds, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            // Setting Handled stops the grid from drawing its default filter panel over this text.
            e.Handled = true;
        }

        // Обновление признаков фильтра при его назначении для грида
	    private void ColFilterChanged(object sender, EventArgs e)
		{
			// Each flag is recomputed from whether a goods object is set, so rows linked since the
			// last filter change now fall in or out of the filter.
			foreach(var item in _links)
            {
                item.FilterEnabled = gridGoods.View.ActiveFilterEnabled;
                item.AllowViewInFilter = item.Goods != null ? 0 : 1;
            }
		}

	    /// <summary>
	    /// Walks the view's rows, not _links, so rows hidden by an active filter are skipped. Only
	    /// rows with a goods object are returned.
	    /// </summary>
	    private List<DigitalInvoiceItem2GoodsLink> GetAssignedLinks()
		{
			var result = new List<DigitalInvoiceItem2GoodsLink>();
			for (int rowIndex = 0; rowIndex < gridGoods.View.RowCount; rowIndex++)
			{
				var item = gridGoods.View.GetRow(rowIndex) as DigitalInvoiceItem2GoodsLink;
				if (item != null && item.Goods != null)
					result.Add(item);
			}
			return result;
		}

		private DigitalInvoiceItem2GoodsLink GetSelectedLink()
		{
			// When no row is focused, GetRow yields null; callers test for null where they need
			// to.
			var index = gridGoods.View.FocusedRowHandle;
			return (DigitalInvoiceItem2GoodsLink)gridGoods.View.GetRow(index);
		}

		private void UpdateLinkButtonsStatus()
		{
			var link = GetSelectedLink();
			// For example, a focused row with IdGoods 0 disables clear, delete and save but
			// enables auto-select. Auto-create is enabled too, but only if the setting allows it.
			btnClearLink.Enabled = link != null && link.IdGoods != 0;
			btnDeleteLink.Enabled = btnSaveLink.Enabled = link != null && link.IdGoods != 0 && CustomGoodsConcur.CanModifySupplierCode;
			btnAutoSelectItem.Enabled = link == null || link.IdGoods == 0;
			btnAutoCreateItem.Enabled = (link == null || link.IdGoods == 0) && CustomGoodsConcur.AutoCreateGoodsEnabled;            
		}

		private void UpdateStatusStripInfo()
		{
			var link = GetSelectedLink();
			if (link != null)
				tsslInfo.Text = link.DIGoodsName;
		}

		private void UpdateGenerateButtons()
		{
		    // Stops at the first row with IdGoods 0: the bulk buttons stay available and OK is
		    // disabled. With no such row, and also when _links is empty, the opposite applies.
		    foreach (var item in _links)
		    {
                // Если нашлась связка без кода - блокируем кнопки генерации
		        if (item.IdGoods == 0)
		        {
		            btnAutoCreatedGoods.Enabled = CustomGoodsConcur.AutoCreateGoodsEnabled;
		            btnAutoSelect.Enabled = true;
		            btnOk.Enabled = false;
		            return;
		        }
		    }

            btnAutoCreatedGoods.Enabled = false;
            btnAutoSelect.Enabled = false;
            btnOk.Enabled = true;
		}

		/// <summary>
		/// Menu item for choosing among the candidates stored in link.AvailibleChoices by automatic
		/// matching. After the choice, the labels and buttons are refreshed; errors are shown, not
		/// thrown.
		/// </summary>
		private MenuItem CreateFromAvailibleChoicesMenuItem(ButtonEdit buttonEdit, DigitalInvoiceItem2GoodsLink link)
		{
			var result = new MenuItem("Выбрать из подобранных");
			result.Click += (param0, param1) =>
			{
				try
				{
					SelectFromAvailibleChoices(buttonEdit, link);
					UpdateGoodsInfo(link);
                    UpdateLinkButtonsStatus();
                    UpdateGenerateButtons();
                }
				catch (Exception ex)
				{
					Logger.ShowInfo(ex.Message);
				}
			};
			return result;
		}

		/// <summary>
		/// Same as the item above, but opens the full catalogue picker through SelectFromGoods.
		/// </summary>
		private MenuItem CreateSelectFromGoodsMenuItem(ButtonEdit buttonEdit, DigitalInvoiceItem2GoodsLink link)
		{
			var result = new MenuItem("Выбрать из номенклатуры");
			result.Click += (param0, param1) =>
			{
				try
				{
					SelectFromGoods(buttonEdit, link);
                    UpdateGoodsInfo(link);
                    UpdateLinkButtonsStatus();
                    UpdateGenerateButtons();
                }
				catch (Exception ex)
				{
					Logger.ShowInfo(ex.Message);
				}
			};
			return result;
		}

		/// <summary>
		/// Opens the catalogue picker pre-filtered by the first word of the supplier's goods name
		/// and manufacturer, unless checkManuf is off. The checkbox state is written to the
		/// registry here, each time the picker opens.
		/// </summary>
		private void SelectFromGoods(ButtonEdit buttonEdit, DigitalInvoiceItem2GoodsLink link)
		{
			using (var wrapper = new GoodsSelectWrapper())
			{
                // Костыль для передачи Наименование и Производителя, разделенных пробелом, фильтру Номенклатуры
                var separatorZeroPozition = link.DIGoodsName.IndexOf(' ');
                // Only the text before the first space is used; for example "Alpha 500 mg" becomes
                // "Alpha", and a name with no space is used whole.
                wrapper.Name = separatorZeroPozition == -1 ? link.DIGoodsName : link.DIGoodsName.Substring(0, separatorZeroPozition);
                var producer = link.DIManufacturerName.IndexOf(' ');
                wrapper.Producer = producer == -1 ? link.DIManufacturerName : link.DIManufacturerName.Substring(0, producer);
                if(checkManuf.Checked == false)
                {
                    wrapper.Producer = String.Empty;
                    // Для запоминания использования/неиспользования производителя при поборе
                    Utils.RegistrySave(ManualSelectUsedManufacturerSettingName, "False");
                }
                else Utils.RegistrySave(ManualSelectUsedManufacturerSettingName, "True");
                // Passing the current IdGoods lets the picker start from the existing link, if
                // there is one.
                wrapper.IdGoods = link.IdGoods;
                wrapper.PluginCaption = wrapper.PluginCaption + String.Format(" - [{0}]   Производитель - {1}", link.DIGoodsName, link.DIManufacturerName);
                if (wrapper.Show() == EChooseResult.Ok)
				{
					// The link changes only when the picker returns Ok; cancelling leaves it as it
					// was.
					link.SetGoodsLink(wrapper.IdGoods);
					buttonEdit.Text = link.GoodsName;
				}
			}
		}

		private void SelectFromAvailibleChoices(ButtonEdit buttonEdit, DigitalInvoiceItem2GoodsLink link)
		{
			using (var wrapper = new GoodsSelectWrapper())
			{
				// Limits the picker to the goods ids found by automatic matching.
				wrapper.IdGoodsFilter = link.AvailibleChoices;
				if (wrapper.Show() == EChooseResult.Ok)
				{
					link.SetGoodsLink(wrapper.IdGoods);
					buttonEdit.Text = link.GoodsName;
				}
			}
		}

		private void OnGoodsSelect(object rowItem, GridColumn gridColumn, ButtonEdit buttonEdit, ESelectItemAction selectItemAction)
		{
			try
			{
				var link = rowItem as DigitalInvoiceItem2GoodsLink;
				if (link == null) return;

				if (selectItemAction == ESelectItemAction.Select)
				{
					// With stored candidates the user chooses between them and the full catalogue
					// through a popup menu under the cell; with none, the catalogue picker opens
					// at once.
					if (link.AvailibleChoices.Count > 0)
					{
						var menuItem1 = CreateFromAvailibleChoicesMenuItem(buttonEdit, link);
						var menuItem2 = CreateSelectFromGoodsMenuItem(buttonEdit, link);
						var menu = new ContextMenu(new[] { menuItem1, menuItem2 });
						menu.Show(gridColumn.View.GridControl, new Point(buttonEdit.Location.X, buttonEdit.Location.Y + buttonEdit.Size.Height));
					}
					else SelectFromGoods(buttonEdit, link);
				}
				else if (selectItemAction == ESelectItemAction.Clear)
				{
					// Clearing from the cell only resets the in-memory link; the saved supplier
					// code is removed only by OnDeleteLink.
					link.ClearGoodsLink();
					buttonEdit.Text = link.GoodsName;
				}
				UpdateGoodsInfo(link);
				UpdateLinkButtonsStatus();
                UpdateGenerateButtons();
			}
			catch (Exception ex)
			{
				Logger.ShowInfo(ex.Message);
			}
		}

		private void OnFocusedGoodsChanged(object sender, FocusedRowChangedEventArgs e)
		{
			UpdateLinkButtonsStatus();
			UpdateStatusStripInfo();
		}

		private void OnClearLink(object sender, EventArgs e)
		{
			try
			{
				// Asks first, then clears only the in-memory link for the focused row. Focus goes
				// back to the goods grid whatever the outcome.
				var confirmLevelClearLink = Logger.Ask("Очистить указанную связь ?") == DialogResult.Yes ? ConfirmLevel.Yes : ConfirmLevel.No;
				if (confirmLevelClearLink == ConfirmLevel.Yes)
				{
					var link = GetSelectedLink();
					link.ClearGoodsLink();
					UpdateGoodsInfo(link);
					UpdateGenerateButtons();
					UpdateLinkButtonsStatus();
				}
			}
			catch (Exception ex)
			{
				Logger.ShowInfo(ex.Message);
			}
			finally
			{
				SetFocusInGrid();
			}
		}

		private void OnDeleteLink(object sender, EventArgs e)
		{
			try
			{
				var confirmLevelAreYouSureToDeleteThExistingLink = Logger.Ask("Удалить установленную связь?") == DialogResult.Yes ? ConfirmLevel.Yes : ConfirmLevel.No;
				if (confirmLevelAreYouSureToDeleteThExistingLink != ConfirmLevel.Yes) return;
				var link = GetSelectedLink();
				// Called before ClearGoodsLink, while link.IdGoods still holds the goods the
				// stored supplier code points to.
				SupplierCodesCreator.DeleteSupplierCode(_idSupplier, link.IdGoods, link.DIGoodsCode);
				link.ClearGoodsLink();
				UpdateGoodsInfo(link);
				UpdateLinkButtonsStatus();
                UpdateGenerateButtons();
            }
			catch (Exception ex)
			{
				Logger.ShowInfo(ex.Message);
				// After showing the message the exception is rethrown; the finally block still
				// returns focus to the grid.
				throw;
			}
			finally
			{
				SetFocusInGrid();
			}
		}

		private void OnSaveLink(object sender, EventArgs e)
		{
			try
			{
				// Saves a supplier code for every linked row the view shows, not only the focused
				// one.
				var assignedLinks = GetAssignedLinks();
				foreach (var link in assignedLinks)
					SupplierCodesCreator.SaveSupplierCode(_idSupplier, link.IdGoods, link.DIGoodsCode);
				Logger.ShowInfo("Связи успешно сохранены.");
			}
			catch (Exception ex)
			{
				Logger.ShowInfo(ex.Message);
			}
			finally
			{
				SetFocusInGrid();
			}
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// Column widths are written every time the form closes, before the cancel question, so
			// they are kept even if closing is then cancelled.
			var doc = new XmlDocument();
			var xml = Utils.AddNode(doc, "XML");
			var columnsNode = Utils.AddNode(xml, "COLUMNS");

			foreach (GridColumn column in gridGoods.View.Columns)
			{
				var columnNode = Utils.AddNode(columnsNode, "COLUMN");
				Utils.AddNode(columnNode, "NAME", column.FieldName);
				Utils.AddNode(columnNode, "WIDTH", (long)column.Width);
			}


			// The file name includes the form's Name; OnFormLoad reads from the same path.
			var fileName = Utils.AppDir(Path.Combine("Config", string.Format("{0}$GridGoodsSettings.xml", Name)));
			doc.Save(fileName);

			// OK sets DialogResult before closing; any other close, such as the Cancel button,
			// asks for confirmation, and answering No keeps the form open.
			if (DialogResult != DialogResult.OK)
			{
				var confirmLevelReallyWantCancellationOfTheInvoiceImport = Logger.Ask(string.Format("Вы действительно хотите отменить импорт электронной накладной {0}?", txtDigitalInvoiceNumber.Text)) == DialogResult.Yes ? ConfirmLevel.Yes : ConfirmLevel.No;
				if (confirmLevelReallyWantCancellationOfTheInvoiceImport == ConfirmLevel.No)
					e.Cancel = true;				
			}
		}

		private void OnAutoGenerateGoods(object sender, EventArgs e)
		{
			// Tries to create goods for each unlinked row in turn. If creating fails for a row,
			// that row gets automatic matching instead, and the loop goes on.
			using (var progress = new ProgressForm())
			{
			    progress.WaitingText = "Подождите пока идет создание.";
			    progress.CompleteText = "Создание завершено.";
			    progress.NotifyComplete = false;
			    progress.DoWork += (param0, param1) =>
			        {
			            foreach (var link in _links)
			            {
			                if (link.IdGoods == 0)
			                {
			                    try
			                    {
			                        GoodsCreator.GenerateGoods(link, _idSupplier);
			                    }
			                    catch
			                    {
			                        AssortGoods(new List<DigitalInvoiceItem2GoodsLink> {link});
			                    }
			                }
			            }
			        };
			    progress.ShowDialog();
			}
			UpdateLinkButtonsStatus();
		    UpdateGenerateButtons();
		}

		private void OnAutoSelectGoods(object sender, EventArgs e)
		{
			AutoSelectGoods();
		}

	    private void AutoSelectGoods()
	    {
	        try
	        {
	            using (var progress = new ProgressForm())
	            {
	                progress.WaitingText = "Подождите пока идет автоподбор.";
	                progress.CompleteText = "Автоподбор завершен.";
	                progress.NotifyComplete = false;
	                progress.DoWork += (param0, param1) =>
	                    {
	                        // Only rows with IdGoods 0 are collected, so links that already exist
	                        // are never touched by automatic matching.
	                        var emptyLinks = new List<DigitalInvoiceItem2GoodsLink>(_links.Count);
	                        foreach (var link in _links)
	                        {
	                            if (link.IdGoods == 0)
	                                emptyLinks.Add(link);
	                        }
	                        AssortGoods(emptyLinks);
	                    };
	                progress.ShowDialog();
	            }
	            // RefreshData makes the grid show links that AssortGoods set on the bound objects.
	            gridGoods.View.RefreshData();
	            UpdateLinkButtonsStatus();
	            UpdateGenerateButtons();
	        }
	        catch (Exception ex)
	        {
	            Logger.ShowInfo(ex.Message);
	        }
	    }

	    private void AssortGoods(List<DigitalInvoiceItem2GoodsLink> emptyLinks)
	    {
	        // Assort maps each link to a list of goods ids. Exactly one id links the row directly;
	        // any other count is appended to AvailibleChoices, so no match adds nothing and leaves
	        // the row unlinked.
	        var concurInfo = GoodsAssorter.Assort(emptyLinks);
	        foreach (var link in concurInfo.Keys)
	        {
	            List<long> goods = concurInfo[link];
	            if (goods.Count == 1)
	                link.SetGoodsLink(goods[0]);
	            else
	            {
	                foreach (var good in goods)
	                {
	                    link.AvailibleChoices.Add(good);
	                }
	            }
	        }
	    }

	    private void OnFormLoad(object sender, EventArgs e)
		{
			// When the settings file is missing, the document stays empty and SelectNodes finds no
			// nodes, so default widths remain.
			var doc = new XmlDocument();
			var fileName = Utils.AppDir(Path.Combine("Config", string.Format("{0}$GridGoodsSettings.xml", Name)));
			if (File.Exists(fileName))
				doc.Load(fileName);

			var columnNodes = doc.SelectNodes("/XML/COLUMNS/COLUMN");

			foreach (XmlNode columnNode in columnNodes)
			{
				var columnName = Utils.GetString(columnNode, "NAME");
				var columnWidth = Utils.GetInt(columnNode, "WIDTH");
				// Entries with an empty name, an unknown column or a width of zero or less are
				// skipped.
				if (!string.IsNullOrEmpty(columnName))
				{
					var column = gridGoods.View.Columns[columnName];
					if (column != null && columnWidth > 0)
						column.Width = columnWidth;
				}
			}

			// Sets OK and the bulk buttons from the links as they stand after the constructor's
			// automatic matching.
			UpdateGenerateButtons();

            // The comparer is created only now, so the call to gridGoods_FocusedRowChanged below
            // is the first that fills the candidate grid.
            _goodsComparer = new GoodsComparer();
            // Double clicks on the inner grid view are handled as well, not only on the outer
            // control.
            grdAproxGoods.DataGridView.DoubleClick += grdAproxGoods_DoubleClick;

            gridGoods_FocusedRowChanged(null, null);
            UpdateLinkButtonsStatus();
		}

		private void OnOk(object sender, EventArgs e)
		{
			try
			{
				foreach (var link in _links)
				{
					// The setting is checked once per row; when it is off, nothing is saved, but
					// the dialog still closes with OK.
					if (CustomGoodsConcur.CanModifySupplierCode)
						SupplierCodesCreator.SaveSupplierCode(_idSupplier, link.IdGoods, link.DIGoodsCode);
				}
				// Setting DialogResult closes a modal form; if saving throws, this line is not
				// reached and the form stays open.
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Logger.ShowInfo(ex.Message);
			}
		}

		private void btnAutoSelectItem_Click(object sender, EventArgs e)
		{
			// The cursor is restored in finally, so it comes back even when automatic matching
			// fails.
			var cursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				AcAutoSelectItem();
			}
			catch (Exception ex)
			{
				Logger.ShowInfo(ex.Message);
			}
			finally
			{
				Cursor = cursor;
				SetFocusInGrid();
			}
            
		}

		private void SetFocusInGrid()
		{
			// Focus is moved only if the grid can take it.
			if (gridGoods.CanFocus)
				gridGoods.Focus();
		}

		private void AcAutoSelectItem()
		{
			using (var progress = new ProgressForm())
			{
				// Automatic matching for the focused row only; if that row is already linked,
				// nothing is collected and the work throws instead.
				var link = GetSelectedLink();
				progress.WaitingText = String.Format("Идёт автоподбор [{0}]", link.DIGoodsName);
				progress.CompleteText = "Автоподбор завершен.";
				progress.NotifyComplete = false;
				progress.DoWork += (param0, param1) =>
					{
						var emptyLinks = new List<DigitalInvoiceItem2GoodsLink>(_links.Count);
						if (link != null)
						{
							if (link.IdGoods == 0)
								emptyLinks.Add(link);
						}
						else throw new Exception("Текущая позиция уже связана. Автоподбор невозможен. Если необходимо выполнить автоподбор - удалите связку и повторите операцию.");
						if (emptyLinks.Count > 0)
							AssortGoods(emptyLinks);
						else throw new Exception("Коллекция несвязанных элементов пуста. Автоподбор невозможен.");
					};
				progress.ShowDialog();
				// Refreshes the comparison labels for the same row object that was matched.
				UpdateGoodsInfo(link);
			}
			gridGoods.View.RefreshData();
			UpdateLinkButtonsStatus();
			UpdateGenerateButtons();
		}

		private void AcAutoCreateItem()
		{
			using (var progress = new ProgressForm())
			{
				var link = GetSelectedLink();
				progress.WaitingText = String.Format("Идёт автосоздание [{0}]", link.DIGoodsName);
				progress.CompleteText = "Автосоздание завершено.";
				progress.NotifyComplete = false;
				progress.DoWork += (param0, param1) =>
					{
						// Like AcAutoSelectItem, but creates a new goods item for the row instead
						// of searching for matches.
						var emptyLinks = new List<DigitalInvoiceItem2GoodsLink>(_links.Count);
						if (link != null)
						{
							if (link.IdGoods == 0)
								emptyLinks.Add(link);
						}
						else throw new Exception("Текущая позиция уже связана. Автосоздание невозможно. Если необходимо выполнить автосоздание - удалите связку и повторите операцию.");
						if (emptyLinks.Count > 0)
							GoodsCreator.GenerateGoods(link, _idSupplier);
						else throw new Exception("Коллекция несвязанных элементов пуста. Автосоздание невозможно.");
					};
				progress.ShowDialog();
				UpdateGoodsInfo(link);
			}
			gridGoods.View.RefreshData();
			UpdateLinkButtonsStatus();
			UpdateGenerateButtons();
		}

		private void OnGridKeyDown(object sender, KeyEventArgs e)
		{
			var cursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				// Only plain Ctrl combinations are handled; with Shift or Alt added the keys pass
				// through.
				if (e.Control && !e.Shift && !e.Alt)
				{
					switch (e.KeyCode)
					{
						// Ctrl+Enter сформировать текущий товар
						case Keys.Return:
							// The shortcuts check the Enabled state of the matching buttons, so
							// the keyboard follows the same rules as UpdateLinkButtonsStatus.
							if (btnAutoCreateItem.Enabled)
							{
								AcAutoCreateItem();
								e.Handled = true;
							}
							break;
						// Ctrl+Space подобрать товар к текущему
						case Keys.Space:
							if (btnAutoSelectItem.Enabled)
							{
								AcAutoSelectItem();
								e.Handled = true;
							}
							break;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.ShowInfo(ex.Message);
			}
			finally
			{
				Cursor = cursor;
				SetFocusInGrid();
			}
		}

		private void btnAutoCreateItem_Click(object sender, EventArgs e)
		{
			var cursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				AcAutoCreateItem();
			}
			catch (Exception ex)
			{
				Logger.ShowInfo(ex.Message);
			}
			finally
			{
				Cursor = cursor;
				SetFocusInGrid();
			}
            
		}

        private void gridGoods_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // The current row is taken from the form's CurrencyManager for the bound list, not
            // from the view's focused row handle.
            var cr = gridGoods.BindingContext[gridGoods.DataSource] as CurrencyManager;
            if (cr == null) return;
            var link = cr.Current as DigitalInvoiceItem2GoodsLink;
            if (link == null) return;
            
            // Candidates are searched by the supplier's goods name, and the list is sorted with
            // the highest rating first.
            if(_goodsComparer != null)
            {
                string input = link.DIGoodsName;
                var goods_list = _goodsComparer.SearchGoodsList(input);
                grdAproxGoods.DataSource = goods_list;

                grdAproxGoods.Sort("Rating", ListSortDirection.Descending);
            }
                        
            UpdateGoodsInfo(link);
        }

	    private void UpdateGoodsInfo(DigitalInvoiceItem2GoodsLink link)
	    {
            chkTrustSupplierGoodsInfo.Checked = link.TrustSupplierGoodsInfo;

            // The supplier's flag lights its label only when it has a value and that value is
            // true; a missing value counts as false.
            lSupplierImportant.Enabled = link.DigitalInvoiceItem.Important.HasValue && link.DigitalInvoiceItem.Important.Value;
            lSupplierRegisterPrice.Text = String.Format("Цена гос реестра: {0}", link.DigitalInvoiceItem.RegisterPrice.HasValue ? String.Format("{0:n2}", link.DigitalInvoiceItem.RegisterPrice.Value) : "Не задана");

            lGoodsImportant.Enabled = link.Goods != null && link.Goods.IMPORTANT == 1;
            // With no linked goods the price reads as not set. Otherwise it uses two decimals, so
            // 123.4 shows as 123.40 with the current culture's separators.
            lGoodsRegisterPrice.Text = String.Format("Цена гос реестра: {0}", link.Goods == null ? "Не задана" : String.Format("{0:n2}", link.Goods.REGISTER_PRICE));
	    }

        private void grdAproxGoods_DoubleClick(object sender, EventArgs e)
        {
            // Links the current goods row to the candidate under the cursor. It returns quietly
            // when the candidate grid has no data source, there is no current row, or the
            // candidate is not a RATED_GOODS.
            if (grdAproxGoods.DataSource == null) return;
            var cr = gridGoods.BindingContext[gridGoods.DataSource] as CurrencyManager;
            if (cr == null) return;
            var link = cr.Current as DigitalInvoiceItem2GoodsLink;
            if (link == null) return;
            
            var goods = grdAproxGoods.BindingSource.Current as RATED_GOODS;
            if (goods == null) return;

            // Only the labels and the OK and bulk buttons are refreshed; the per-row buttons
            // update on the next focus change.
            link.SetGoodsLink(goods.ID_GOODS);
            UpdateGoodsInfo(link);
            UpdateGenerateButtons();
        }

        private void btnSetGoodsLink_Click(object sender, EventArgs e)
        {
            // The button, F2 and Enter in the candidate grid all share this path.
            grdAproxGoods_DoubleClick(null, null);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter in the candidate grid links the row, moves focus to the next goods row and
            // puts the candidate cursor on the first row, in the same column as before.
            if (keyData == Keys.Return)
                if(ActiveControl == grdAproxGoods)
                {
                    grdAproxGoods_DoubleClick(null, null);

                    // Переходим на следующий элемент таблицы соответствий
                    //  и возвращаемся в таблицу выбора соответствий
                    if (gridGoods.View.FocusedRowHandle < gridGoods.View.RowCount)
                    {
                        // The current column is kept so the cursor stays in that column after the
                        // move; with no current cell, column 0 is used.
                        int column = 0;
                        if (grdAproxGoods.DataGridView.CurrentCell != null)
                            column = grdAproxGoods.DataGridView.CurrentCell.ColumnIndex;

                        if (column < 0 || column > grdAproxGoods.DataGridView.ColumnCount)
                            column = 0;

                        gridGoods.View.FocusedRowHandle++;
                        if(grdAproxGoods.BindingSource.Count > 0)
                            grdAproxGoods.DataGridView.CurrentCell = grdAproxGoods.DataGridView.Rows[0].Cells[column];
                    }
                                        
                    // Returning true consumes Enter, so the candidate grid does not act on it as
                    // well.
                    return true;
                }

            // F2 links the chosen candidate whichever control has focus.
            if (keyData == Keys.F2)
            {
                grdAproxGoods_DoubleClick(null, null);
                return true;
            }

            // Ctrl+Down moves from the goods grid to the first cell of the candidate grid; Ctrl+Up
            // below moves back.
            if ((keyData & Keys.KeyCode) == Keys.Down &&
                (keyData & Keys.Modifiers) == Keys.Control)
			{
                if (ActiveControl == gridGoods)
			    {
			        ActiveControl = grdAproxGoods.DataGridView;
			        if (grdAproxGoods.BindingSource.Count > 0 )
			            grdAproxGoods.DataGridView.CurrentCell = grdAproxGoods.DataGridView.Rows[0].Cells[0];
			        return true;
			    }
            }
			
            if ((keyData & Keys.KeyCode) == Keys.Up &&
                (keyData & Keys.Modifiers) == Keys.Control)
            {
                if (ActiveControl == grdAproxGoods)
                {
                    ActiveControl = gridGoods;
                    gridGoods.Focus();
                    return true;
                }
            }
                        
            // Keys not handled above go through normal command-key handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Writes the checkbox to the current row. Because UpdateGoodsInfo sets Checked from a
        /// link, this also runs when the form sets the checkbox itself.
        /// </summary>
        private void chkTrustSupplierGoodsInfo_CheckedChanged(object sender, EventArgs e)
        {
            var cr = gridGoods.BindingContext[gridGoods.DataSource] as CurrencyManager;
            if (cr == null) return;
            var link = cr.Current as DigitalInvoiceItem2GoodsLink;
            if (link == null) return;

            link.TrustSupplierGoodsInfo = chkTrustSupplierGoodsInfo.Checked;
        }

        /// <summary>
        /// The repaint redraws the frame that marks the active grid; the other three Enter and
        /// Leave handlers do the same.
        /// </summary>
        private void gridGoods_Enter(object sender, EventArgs e)
        {
            Refresh();
        }

        private void grdAproxGoods_Enter(object sender, EventArgs e)
        {
            Refresh();
        }

        private void gridGoods_Leave(object sender, EventArgs e)
        {
            Refresh();
        }

        private void grdAproxGoods_Leave(object sender, EventArgs e)
        {
            Refresh();
        }

        // Для запоминания использования/неиспользования производителя при поборе
        private const string ManualSelectUsedManufacturerSettingName = "Использовать производителя при поборе";
    }
}
