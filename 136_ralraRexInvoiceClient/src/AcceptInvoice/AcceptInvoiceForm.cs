/*
 * Runs acceptance of one box of goods. Entering a box number loads the act's rows through the
 * controller. Each scanned goods barcode selects its row and adds one to that row's in-process
 * quantity. The in-process quantity is then added to the accepted quantity, turned into a
 * pretension line through a dialog, or split off into a new row when the series changes. _item,
 * _position and _canProcess are shared by the scan code and the grid position handler, which keeps
 * the grid on a row while it still has a quantity in process. Two fixed barcodes trigger Accept
 * and Reject from the scanner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Reporting;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Server;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.LabelPrinting.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Invoice.Client.AcceptInvoice
{
    /// <summary>
    /// Форма приема ТП
    /// </summary>
    public partial class AcceptInvoiceForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// Штрихкод для нажатия кнопки Принять
        /// </summary>
        private const string _barCodeAccept = "2999999999991";
        /// <summary>
        /// Штрихкод для нажатия кнопки Не принять
        /// </summary>
        private const string _barCodeReject = "2899999999994";

        /// <summary>
        /// Контроллер формы
        /// </summary>
        private AcceptInvoiceController _acceptController;
        /// <summary>
        /// Акт приема Накладной
        /// </summary>
        private ACCEPT_INVOICE _acceptInvoice;
        /// <summary>
        /// Текущая строка
        /// </summary>
        private ACCEPT_INVOICE_ITEM _item;

        /// <summary>
        /// Обрабатывать сканирование
        /// </summary>
        private bool _canProcess = true;
        /// <summary>
        /// Нужно обновить источник данных в гриде
        /// </summary>
        private bool _needBindSourceRefresh;
        /// <summary>
        /// Предыдущая позиция в гриде
        /// </summary>
        private int _position = -1;

        /// <summary>
        /// Строки отображаемые в гриде
        /// </summary>
        private List<ACCEPT_INVOICE_ITEM> _visibleItems;

        /// <summary>
        /// Конструктор
        /// </summary>
        public AcceptInvoiceForm()
        {
            // Designer setup must come first, because the grids whose events are wired below are
            // created there.
            InitializeComponent();

            // Position changes drive the in-process guard and the detail panel, selection changes
            // apply the deferred currency refresh, and both grids block cell editing and open
            // read-only views on double click.
            gridAccept.BindingSource.PositionChanged += Accept_PositionChanged;
            gridAccept.DataGridView.SelectionChanged += Accept_SelectionChanged;
            gridAccept.GridCellBeginEdit += Accept_GridCellBeginEdit;
            gridAccept.DataGridView.CellFormatting += Accept_CellFormatting;
            gridAccept.DataGridView.CellDoubleClick += Accept_CellDoubleClick;

            gridPretension.DataGridView.CellBeginEdit += Pretension_CellBeginEdit;
            gridPretension.DataGridView.CellFormatting += Pretension_CellFormatting;
            gridPretension.DataGridView.CellDoubleClick += Pretension_CellDoubleClick;
        }

        /// <summary>
        /// Название документа
        /// </summary>
        public string DocumentType => @"Прием ТП";

        /// <summary>
        /// Возможность обработки товарной позиции
        /// </summary>
        private bool CanDoOperation
        {
            get
            {
                // Нет обрабатываемой позиции
                if(_item == null)
                {
                    // With no current row (empty box or nothing selected), Accept, Reject and a
                    // series change all stop here.
                    return false;
                }
                // Нет обрабатываемого количества
                if(_item.QTY_IN_PROCESS == 0)
                {
                    // Zero in process means nothing has been scanned or typed for this row yet, so
                    // there is nothing to accept, reject or split off.
                    return false;
                }
                // Акт приема - корректный?
                return ValidateObject(_acceptInvoice);
            }
        }

        /// <summary>
        /// Инициализация грида
        /// </summary>
        private void InitializeGrids()
        {
            gridAccept.BindingSource.PositionChanged += Accept_PositionChanged;
            gridAccept.DataGridView.SelectionChanged += Accept_SelectionChanged;
            gridAccept.GridCellBeginEdit += Accept_GridCellBeginEdit;
            gridAccept.DataGridView.CellFormatting += Accept_CellFormatting;
            gridAccept.DataGridView.CellDoubleClick += Accept_CellDoubleClick;

            gridPretension.DataGridView.CellBeginEdit += Pretension_CellBeginEdit;
            gridPretension.DataGridView.CellFormatting += Pretension_CellFormatting;
            gridPretension.DataGridView.CellDoubleClick += Pretension_CellDoubleClick;
        }

        /// <summary>
        /// Обновить данные в форме
        /// </summary>
        private void RefreshDetail()
        {
            // _item is taken from the grid's current row, and every action method works on it, so
            // it must be refreshed after each rebind or position change.
            _item = gridAccept.BindingSource.Current as ACCEPT_INVOICE_ITEM;

            // With no current row, the detail controls fall back to neutral values: zero, empty
            // text and DateTime.MinValue. nbQTYInProcess is left as it is here.
            nbQTYSupplier.Value = _item == null ? 0 : _item.QTY_SUPPLIER;
            nbQTYRejected.Value = _item == null ? 0 : _item.QTY_REJECT;

            txtRegCertName.Text = _item == null ? string.Empty : _item.REG_CERT_NAME;
            txtRegCertOrgan.Text = _item == null ? string.Empty : _item.REG_CERT_ORGAN;
            dtpRegCertDate.Value = _item == null ? DateTime.MinValue : _item.REG_CERT_DATE;

            cbSeries.Text = _item == null ? string.Empty : _item.SERIES_NUMBER;
            dtpBestBefore.Value = _item == null ? DateTime.MinValue : _item.BEST_BEFORE;

            // The series picker needs the goods and series ids of the row, so choosing a series
            // offers the series of this goods item.
            cbSeries.IdGoods = _item == null ? 0 : _item.ID_GOODS;
            cbSeries.IdSeries = _item == null ? 0 : _item.ID_SERIES;
        }

        /// <summary>
        /// Сброс грида
        /// </summary>
        /// <param name="current"> Нужно сбросить только текущую строку</param>
        private void GridReset(bool current)
        {
            // Passing true re-reads only the current item of each grid; passing false makes the
            // grid re-read the whole list, which is needed after rows or quantities change.
            if(current)
            {
                gridAccept.BindingSource.ResetCurrentItem();
                gridPretension.BindingSource.ResetCurrentItem();
            }
            else
            {
                gridAccept.BindingSource.ResetBindings(false);
                gridPretension.BindingSource.ResetBindings(false);
            }
            // Explicit repaint, so that the formatting handlers recolour rows whose quantities
            // changed.
            gridAccept.DataGridView.Refresh();
            gridPretension.DataGridView.Refresh();
        }

        /// <summary>
        /// Обработка сканирования штриза
        /// </summary>
        private void Process()
        {
            // Before a box is loaded no rows are shown, so a scan does nothing.
            if(_visibleItems == null)
            {
                return;
            }
            // Позиция с данным штрихкодом
            var items = _visibleItems.FindAll(tt => tt.BAR_CODE == txtBarCode.Text);
            // Matching is by exact text equality against the visible rows only, so with hiding of
            // accepted rows switched on, a barcode of a fully accepted row finds nothing.
            if(items.Count != 0)
            {
                // Сбрасываем выделеные
                foreach(DataGridViewRow row in gridAccept.DataGridView.Rows)
                {
                    // Old highlights are cleared first, so that only the rows of this scan stay
                    // marked.
                    row.Selected = false;
                }

                // Один элемент
                if(items.Count == 1)
                {
                    // Находим выделяемую строку
                    foreach(DataGridViewRow row in gridAccept.DataGridView.Rows)
                    {
                        // Reference comparison picks the single grid row bound to the found
                        // object.
                        row.Selected = (ACCEPT_INVOICE_ITEM)row.DataBoundItem == items[0];
                    }
                    // Разрешаем обработку
                    _canProcess = true;

                    // меняем позицию
                    gridAccept.BindingSource.Position = gridAccept.BindingSource.IndexOf(items[0]);

                    // _canProcess was set to true just above, but changing Position runs
                    // Accept_PositionChanged synchronously. That handler sets it to false when
                    // another row still has a quantity in process. For example, with 2 pieces in
                    // process on row A, scanning goods of row B leaves the grid on A and nothing
                    // is counted.
                    if(_canProcess)
                    {
                        // Увеличиваем кол-во
                        nbQTYInProcess.Value++;
                    }
                }
                else
                {
                    // Выделяем все найденые
                    foreach(DataGridViewRow row in gridAccept.DataGridView.Rows)
                    {
                        row.Selected = items.Contains((ACCEPT_INVOICE_ITEM)row.DataBoundItem);
                    }
                }
            }

            // Focus and full selection let the next scan overwrite the barcode instead of
            // appending to it. If several rows match, only highlighting happens and the operator
            // must pick the row.
            txtBarCode.Focus();
            txtBarCode.SelectAll();
        }

        /// <summary>
        /// Принять
        /// </summary>
        private void Accept()
        {
            // The barcode box is cleared first, so a control barcode that triggered this call is
            // not left to be looked up as goods.
            txtBarCode.Clear();
            if(!CanDoOperation)
            {
                return;
            }
            // The addition has to happen before ResetInProcess, because resetting the box writes
            // zero back into _item.QTY_IN_PROCESS through nbQTYInProcess_ValueChanged. Example:
            // accepted 5, in process 3 gives accepted 8.
            _item.QTY_ACCEPT += _item.QTY_IN_PROCESS;
            ResetInProcess();
            // Rebuilding the visible list hides the row when hiding of accepted rows is on and
            // QTY_ACCEPT is now above zero.
            ApplyFilter();
            txtBarCode.Focus();
        }

        /// <summary>
        /// Добавить претензию
        /// </summary>
        /// <param name="item"> Строка претензии</param>
        private void AddPretension(PRETENSION_INVOICE_ITEM item)
        {
            // Ищем существующую претензию
            var p = _acceptInvoice.PretensionItems.Find(
              tt => tt.ID_INVOICE_ITEM == item.ID_INVOICE_ITEM && tt.PRETENSION_TYPE == item.PRETENSION_TYPE);
            // One claim line is kept per invoice line and pretension type, so a repeated rejection
            // of the same kind adds to the existing line.
            if(p == null)
            {
                _acceptInvoice.PretensionItems.Add(item);
            }
            else
            {
                // On a merge, the quantity added is the current row's in-process quantity, not the
                // quantity of the line returned by the dialog.
                p.QTY_PRETENSION += _item.QTY_IN_PROCESS;
            }
            // The row's pretension total grows by the in-process quantity whether the claim line
            // was new or merged, and this must happen before the reset zeroes it.
            _item.QTY_PRETENSION += _item.QTY_IN_PROCESS;
            ResetInProcess();
        }

        /// <summary>
        /// Отказать
        /// </summary>
        private void Reject()
        {
            // Same entry checks as Accept: a current row, a nonzero in-process quantity and a
            // valid act with stores chosen.
            txtBarCode.Clear();
            if(!CanDoOperation)
            {
                return;
            }

            // Создаем претензию
            using(var form = new PretensionForm(new PRETENSION_INVOICE_ITEM
            {
                ID_INVOICE_ITEM = _item.ID_INVOICE_ITEM,
                BOX = _item.BOX,
                GOODS_NAME = _item.GOODS_NAME,
                PRODUCER_NAME = _item.PRODUCER_NAME,
                BAR_CODE = _item.BAR_CODE,
                QTY_SUPPLIER = _item.QTY_SUPPLIER,
                QTY_PRETENSION = _item.QTY_IN_PROCESS
            }, true))
            {
                // Выводим экранную форму
                if(form.ShowDialog(this) != DialogResult.OK)
                {
                    // On cancel, nothing is recorded and the in-process quantity stays, so the
                    // operator can still accept it or reject it again.
                    return;
                }

                // Добавляем претензию
                AddPretension(form.Pretension);

                // Перезаливаем претензии
                gridPretension.DataSource = _acceptInvoice.PretensionItems;
                // Сбрасываем грид
                GridReset(false);
                // Чистим детали
                RefreshDetail();
                // Передаем фокус
                txtBarCode.Focus();
            }
        }

        /// <summary>
        /// Сбросить обрабатываемое кол-во
        /// </summary>
        private void ResetInProcess()
        {
            // Zeroing the box also zeroes the current row's QTY_IN_PROCESS through its
            // ValueChanged handler, which unlocks leaving the row in Accept_PositionChanged.
            nbQTYInProcess.Value = 0;
        }

        /// <summary>
        /// Применить фильтрацию видимых элементов
        /// </summary>
        private void ApplyFilter()
        {
            // Скрывать принятые
            var showAccepted = chkShowAccepted.Checked;

            // Обнуляем последнюю позицию
            _position = -1;

            // Выбираем позиции видимые в гриде
            _visibleItems =
              _acceptInvoice.Items
              .FindAll(tt => showAccepted ? tt.QTY_ACCEPT == 0 : true);

            // Устнавливаем источник данных и сбрасываем грид
            gridAccept.DataSource = _visibleItems;
            // _position was set to -1 before the data source was replaced, so the position change
            // raised by the rebind has no previous row to guard. It also avoids indexing the new
            // list with an old position. A checked box keeps only rows with QTY_ACCEPT equal to
            // zero; otherwise all rows of the act are shown.
            GridReset(false);

            // Обновляем данные
            RefreshDetail();
        }

        /// <summary>
        /// Установить Кол-во поставщика в претензии
        /// </summary>
        /// <param name="p"> Строка претензии</param>
        private void SetQtySupplier(PRETENSION_INVOICE_ITEM p)
        {
            // Only pretension lines of the same invoice line get the reduced supplier quantity.
            // After a split from 10 with 4 in process, they get 6.
            if(p.ID_INVOICE_ITEM == _item.ID_INVOICE_ITEM)
            {
                p.QTY_SUPPLIER = _item.QTY_SUPPLIER;
            }
        }

        /// <summary>
        /// Сохранить объект
        /// </summary>
        protected override bool Save()
        {
            // When the base save fails, the function returns false and no print prompt is shown.
            if(!base.Save())
            {
                return false;
            }
            // Button2 makes No the default, so pressing Enter by accident does not start the
            // report.
            var result = MessageBox.Show(@"Выводить протокол приема товара?", @"Внимание", MessageBoxButtons.YesNo,
                                         MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if(result == DialogResult.Yes)
            {
                PrintReport();
            }

            // The save counts as successful whatever the answer to the print question.
            return true;
        }

        /// <summary>
        /// Печать протокола
        /// </summary>
        private void PrintReport()
        {
            // Создаем отчетную форму
            var form = new ReportFormNew();
            // The report gets its data from a stored procedure, which receives the whole in-memory
            // act serialized to XML. Unsaved state in the form is therefore what gets printed.
            form.Text = form.ReportFormName = "Протокол приема товарных позиций";
            form.ReportPath = Utils.AppDir("AcceptInvoiceProtocol.rdlc");
            // Выгрузка данных
            form.LoadData("USP_ACCEPT_INVOICE_PROTOCOL", ObjectXmlSerializer.ToXml(_acceptInvoice).InnerXml);
            // Назначение источников данных
            form.BindDataSource("AcceptInvoiceProtocolDS_T1", 0);
            // The three datasets of the report layout are bound to result tables 0, 1 and 2 in
            // that order.
            form.BindDataSource("AcceptInvoiceProtocolDS_T2", 1);
            form.BindDataSource("AcceptInvoiceProtocolDS_T3", 2);

            // Выводим экранную форму
            form.StartPosition = FormStartPosition.CenterScreen;
            // The report opens modeless, so the accept form stays usable while it is open.
            form.Show();
        }

        /// <summary>
        /// Проверка необходимости выбора склада
        /// </summary>
        private bool ValidateStore()
        {
            // Old error marks are removed first, so that a store chosen since the last check no
            // longer shows as missing.
            MainRrrorProvider.Clear();
            // An id of zero means no store is chosen. A store is required only when the act says
            // goods may move there. The main store is checked before the defect store, so at most
            // one error is shown at a time.
            if(_acceptInvoice.ID_STORE_MAIN == 0 && _acceptInvoice.CanMoveToMainStore)
            {
                MainRrrorProvider.SetError(storeContractorMain, @"Не указан Основной склад");
                return false;
            }
            if(_acceptInvoice.ID_STORE_DEFECT == 0 && _acceptInvoice.CanMoveToDefectStore)
            {
                MainRrrorProvider.SetError(storeContractorDefect, @"Не указан Склад брака");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Перенос данных из контрола в объект
        /// </summary>
        /// <param name="editObject">Объект</param>
        public void Control2Object(IBusinessObject editObject)
        {
        }

        /// <summary>
        /// Перенос данных из объекта в контрол
        /// </summary>
        /// <param name="editObject">Объект</param>
        public void Object2Control(IBusinessObject editObject)
        {
            // _controller is set by the base form. Both references must be set before any scan,
            // because CanDoOperation and the box loader use them.
            _acceptInvoice = (ACCEPT_INVOICE)editObject;
            _acceptController = (AcceptInvoiceController)_controller;
            // Focus starts in the box number field, so the first scan is taken as a box.
            ActiveControl = txtBox;
        }

        /// <summary>
        /// Метод изменения состояния формы
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            // Only the scan, quantity, series and action controls follow the edit state. The store
            // pickers are not changed here.
            txtBarCode.Enabled = canModify;
            txtBox.Enabled = canModify;

            chkShowAccepted.Enabled = canModify;
            nbQTYInProcess.Enabled = canModify;

            cbSeries.Enabled = canModify;

            btnAccept.Enabled = canModify;
            btnReject.Enabled = canModify;
            btnPrint.Enabled = canModify;
        }

        /// <summary>
        /// Проверить возможность сохранения объекта
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            // Проверка заполнения
            var haveError = _acceptController.Validate(editObject);
            // A false result from the controller check ends validation before the store check, so
            // store errors appear only once the rest is valid.
            if(!haveError)
            {
                return false;
            }
            if(!ValidateStore())
            {
                return false;
            }
            return true;
        }

        #region Грид акта приема

        /// <summary>
        /// Изменение позиции гриде акта приема
        /// </summary>
        private void Accept_PositionChanged(object sender, EventArgs e)
        {
            // Строка на предыдущей позиции
            var prev = _position != -1 ? (ACCEPT_INVOICE_ITEM)gridAccept.BindingSource[_position] : null;

            // Получаем новую позицию
            var newPosition = gridAccept.BindingSource.Position;

            // Разрешаем обработку
            _canProcess = true;

            // Проверка номенклатуры
            if(prev != null && newPosition != _position && prev.QTY_IN_PROCESS != 0)
            {
                // While the previous row still has a quantity in process, the grid is moved back
                // to it. That move raises this event again, and in the nested call the new
                // position equals _position, so the else branch runs and the value stays the same.
                gridAccept.BindingSource.Position = _position;

                // The message tells the operator that the picked goods differ from the goods being
                // counted.
                MessageBox.Show("Выбранная номенклатура не \nсоответствует обрабатываемой!",
                                "Внимание", MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // Выделяем старую строку
                foreach(DataGridViewRow row in gridAccept.DataGridView.Rows)
                {
                    row.Selected = (ACCEPT_INVOICE_ITEM)row.DataBoundItem == prev;
                }
                // Надо обновить строку в bindingSource
                _needBindSourceRefresh = true;
                // Запрет обработки
                _canProcess = false;
            }
            else
            {
                // Запоминаем новую позицию
                _position = newPosition;
            }

            // Обновляем детали
            RefreshDetail();
        }

        /// <summary>
        /// Изменение выбора грида
        /// </summary>
        private void Accept_SelectionChanged(object sender, EventArgs e)
        {
            // Обновление источника данных BindingSource
            if(_needBindSourceRefresh)
            {
                // Clearing the flag before refreshing keeps selection changes caused by the
                // refresh itself from refreshing again.
                _needBindSourceRefresh = false;
                // Deferred from Accept_PositionChanged, where the rows were re-highlighted during
                // a forced position change.
                gridAccept.BindingSource.CurrencyManager.Refresh();
            }
        }

        /// <summary>
        /// Редактирование строки грида - запрет
        /// </summary>
        private void Accept_GridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // All changes go through the detail panel and scanning, so direct cell edits are
            // always cancelled.
            e.Cancel = true;
        }

        /// <summary>
        /// Форматирование отображения
        /// </summary>
        private void Accept_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Только для строки 
            if(e.ColumnIndex < 0)
            {
                // A negative column index means a row header, which has no data cell to style.
                return;
            }

            // Грид
            var grid = (DataGridView)sender;

            // Форматирование статуса
            if(grid.Columns[e.ColumnIndex].Name == "STATUS")
            {
                // Красный жирный текст
                e.CellStyle.ForeColor = Color.Red;
                // Besides red, the status cell is bottom-centred and bold, using a new font built
                // from the cell's own family and size.
                e.CellStyle.Alignment = DataGridViewContentAlignment.BottomCenter;

                var f = e.CellStyle.Font;
                e.CellStyle.Font = new Font(f.FontFamily, f.Size, FontStyle.Bold);
            }

            // Форматирование непринятого количества
            if(grid.Columns[e.ColumnIndex].Name == "QTY_REJECT")
            {
                // The cast expects the QTY_REJECT column to hold a decimal value.
                var qty = (decimal)e.Value;
                if(qty == 0)
                {
                    // The light green colour is set on the row's default style, so it colours the
                    // whole row, not just this cell.
                    grid.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(192, 255, 192);
                }
            }

            // Текущая ячейка
            var currentCell = grid.CurrentCell;
            // Текущая ячейка не установлена
            if(currentCell == null)
            {
                // Without a current cell there is no selection colour to neutralise.
                return;
            }
            // Ячейка является ячейкой идентификации строки
            if(grid.RowTemplate.HeaderCell.ColumnIndex == e.ColumnIndex)
            {
                // The row header column is skipped by the current-cell colouring.
                return;
            }
            // Если данная ячейка является текущей и была выбрана
            if(currentCell.RowIndex == e.RowIndex && currentCell.ColumnIndex == e.ColumnIndex)
            {
                // Цвета выделения заменяем на обычные
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                // Copying the normal colours into the selection colours makes the current cell
                // look unselected, so only the full-row highlight from scanning is visible.
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
            }
        }

        /// <summary>
        /// Двойное нажатие
        /// </summary>
        private void Accept_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Needs a current row, because the invoice and line are looked up by its global ids.
            if(_item == null)
            {
                return;
            }

            // Ищем накладную
            var invoiceBusiness = new INVOICE_BL();
            // The whole invoice is loaded again from the business layer, and a missing invoice or
            // line ends silently with nothing shown.
            var invoice = invoiceBusiness.Load(_item.ID_INVOICE_GLOBAL);
            if(invoice == null)
            {
                return;
            }

            // Ищем строку в накладной
            var invoiceItem = invoice.Items.Find(tt => tt.ID_INVOICE_ITEM_GLOBAL == _item.ID_INVOICE_ITEM_GLOBAL);
            // Lines are matched by ID_INVOICE_ITEM_GLOBAL, so the opened form shows the invoice's
            // own data, not the act row's edited quantities.
            if(invoiceItem == null)
            {
                return;
            }

            // Создаем экранную форму
            var form = new InvoiceItemForm(invoice, (InvoiceForm.InvoiceItemNavigation)null, (InvoiceItemCalculator)null, (CONTRACTS_WITH_GOODS)null, false, true, false, false);
            // Инициализируем
            form.Init(invoiceItem, EEditMode.View, new RegisterPriceCache());
            // Выводим экранную форму
            form.ShowDialog(this);
        }
        #endregion

        #region Грид претензий

        /// <summary>
        /// Форматирование отображения
        /// </summary>
        private void Pretension_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Только для строки 
            if(e.ColumnIndex < 0)
            {
                // Row header cells are left as they are.
                return;
            }

            // Цвет текста
            var grid = (DataGridView)sender;
            // Every data cell of the pretension grid is drawn in red.
            e.CellStyle.ForeColor = Color.Red;

            // Текущая ячейка
            var currentCell = grid.CurrentCell;
            // Текущая ячейка не установлена
            if(currentCell == null)
            {
                return;
            }
            // Ячейка является ячейкой идентификации строки
            if(grid.RowTemplate.HeaderCell.ColumnIndex == e.ColumnIndex)
            {
                return;
            }
            // Если данная ячейка является текущей и была выбрана
            if(currentCell.RowIndex == e.RowIndex && currentCell.ColumnIndex == e.ColumnIndex)
            {
                // Цвета выделения заменяем на обычные
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                // The same trick as the accept grid: the current cell keeps its normal colours
                // when selected.
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
            }
        }

        /// <summary>
        /// Редактирование ячейки - запрет
        /// </summary>
        private void Pretension_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Pretension lines are created only through Reject, so the grid itself never allows
            // edits.
            e.Cancel = true;
        }

        /// <summary>
        /// Двойное нажатие
        /// </summary>
        private void Pretension_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Reads from the binding source's current item, which may differ from the clicked cell
            // when the click lands on a header.
            var item = gridPretension.BindingSource.Current as PRETENSION_INVOICE_ITEM;
            if(item == null)
            {
                return;
            }

            // Создаем экранную форму претензии
            var form = new PretensionForm(item, false);
            // Выводим экранную форму
            form.ShowDialog(this);
        }
        #endregion

        #region События


        /// <summary>
        /// Нажатие Enter на номере короба
        /// </summary>
        private void txtBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter always discards the act's current rows and pretensions, even when the box
            // number is unchanged, so pending in-memory work is lost on reload.
            if(e.KeyCode == Keys.Return)
            {
                // Чистим позиции
                _acceptInvoice.Items.Clear();
                // Чистим претензии
                _acceptInvoice.PretensionItems.Clear();

                // An empty box number leaves the act empty, and ApplyFilter then shows an empty
                // grid.
                if(txtBox.Text != string.Empty)
                {
                    // Загружаем строки
                    _acceptInvoice.Items.AddRange(_acceptController.LoadItems(txtBox.Text));
                }
                // Видимые элементы
                ApplyFilter();
            }
        }

        /// <summary>
        /// Нажатие Enter - в штрихкоде
        /// </summary>
        private void txtBarCode_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter acts, because scanners send it after the code, so typing alone does
            // nothing.
            if(e.KeyCode == Keys.Return)
            {
                // Кнопка Принять
                if(txtBarCode.Text == _barCodeAccept)
                {
                    // The control barcodes are checked before goods lookup, so they are never
                    // treated as goods.
                    Accept();
                    return;
                }
                // Кнопка Не принять
                if(txtBarCode.Text == _barCodeReject)
                {
                    Reject();
                    return;
                }
                // Обработка позиции
                Process();
            }
        }

        /// <summary>
        /// Кнопка Принять
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            // The button and the accept barcode run the same path.
            Accept();
        }

        /// <summary>
        /// Кнопка Не принять
        /// </summary>
        private void btnReject_Click(object sender, EventArgs e)
        {
            // The button and the reject barcode run the same path.
            Reject();
        }

        /// <summary>
        /// Keeps the current row's QTY_IN_PROCESS equal to the box. It runs both for manual edits
        /// and for the increments from Process and resets from ResetInProcess.
        /// </summary>
        private void nbQTYInProcess_ValueChanged(object sender, EventArgs e)
        {
            if(_item != null)
            {
                _item.QTY_IN_PROCESS = nbQTYInProcess.Value;
                // A full rebind is used so that the grid shows the new in-process quantity.
                GridReset(false);
            }
        }

        /// <summary>
        /// Событие смена вкладки
        /// </summary>
        private void tcMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is the pretension tab, where accepting, rejecting and label printing are
            // hidden because they act on the accept grid.
            if(tcMain.SelectedIndex == 1)
            {
                btnAccept.Visible = false;
                btnReject.Visible = false;
                btnPrint.Visible = false;
            }
            else
            {
                btnAccept.Visible = true;
                btnReject.Visible = true;
                btnPrint.Visible = true;
            }
        }

        #endregion

        private void AcceptInvoiceForm_Load(object sender, EventArgs e)
        {
            gridAccept.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Multi-select is needed so that Process can highlight all rows that share a scanned
            // barcode.
            gridAccept.DataGridView.MultiSelect = true;
            gridPretension.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        private void gridPretension_Load(object sender, EventArgs e)
        {
            // The grid's context menu is emptied, so no grid-level commands appear here.
            gridPretension.ContextMenuGrid.Items.Clear();
        }

        private void gridAccept_Load(object sender, EventArgs e)
        {
            gridAccept.ContextMenuGrid.Items.Clear();
        }


        /// <summary>
        /// The guard covers events raised before Object2Control has attached the act.
        /// </summary>
        private void storeContractorMain_ValueChanged(object sender, EventArgs e)
        {
            if(_acceptInvoice != null)
            {
                // Picking a store writes its id straight into the act and clears any missing-store
                // mark.
                _acceptInvoice.ID_STORE_MAIN = storeContractorMain.Store.Id;
                MainRrrorProvider.Clear();
            }
        }

        private void storeContractorDefect_ValueChanged(object sender, EventArgs e)
        {
            if(_acceptInvoice != null)
            {
                // Same as the main store, for the defect store id that ValidateStore checks.
                _acceptInvoice.ID_STORE_DEFECT = storeContractorDefect.Store.Id;
                MainRrrorProvider.Clear();
            }
        }

        private void AcceptInvoiceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void chkShowAccepted_CheckedChanged(object sender, EventArgs e)
        {
            // The in-process quantity is dropped first, because the row it belongs to may
            // disappear from the filtered list and the guard would otherwise block the rebind.
            ResetInProcess();
            ApplyFilter();
        }

        private void cbSeries_ValueChanged(object sender, EventArgs e)
        {
            // No series object means the text does not resolve to a series, so nothing happens.
            if(_item != null && cbSeries.Series != null)
            {
                // Нет обрабатываемой позиции
                if(!CanDoOperation)
                {
                    // A split requires the same conditions as Accept and Reject, including a valid
                    // act with stores chosen.
                    return;
                }

                var newSeries = cbSeries.Series;
                // A different series with a quantity in process splits the row. Example: supplier
                // 10, in process 4, new series S2. A new row gets supplier 4 and accepted 4 with
                // series S2, and the old row keeps supplier 6.
                if(_item.ID_SERIES != newSeries.ID_SERIES && _item.QTY_IN_PROCESS != 0)
                {
                    // Позиция
                    var item = (ACCEPT_INVOICE_ITEM)_item.Clone();
                    // Выдаем идентификатор строки
                    item.ID_INVOICE_ITEM_GLOBAL = Guid.NewGuid();
                    // The clone gets a new global line id and starts with nothing in process,
                    // moved or claimed. It keeps the rest of the original row's data.
                    item.QTY_IN_PROCESS = 0;
                    // Ставим серию
                    item.ID_SERIES = newSeries.ID_SERIES;
                    item.SERIES_NUMBER = newSeries.SERIES_NUMBER;
                    // Series number and best-before date come from the picked series, not from the
                    // old row.
                    item.BEST_BEFORE = newSeries.BEST_BEFORE;
                    // Больше ничего не движем
                    item.QTY_MOVED = 0;
                    // Кол-во поставщика новой строки - кол-во в обработке
                    item.QTY_SUPPLIER = _item.QTY_IN_PROCESS;
                    // Новая строка принимается в кол-ве в обработке
                    item.QTY_ACCEPT = _item.QTY_IN_PROCESS;
                    // The new row's quantities are read from _item.QTY_IN_PROCESS before
                    // ResetInProcess zeroes it.
                    item.QTY_PRETENSION = 0;

                    // Убавляем у старой
                    _item.QTY_SUPPLIER -= _item.QTY_IN_PROCESS;
                    // Чистим обработку
                    ResetInProcess();

                    // устанавливаем для претензии
                    _acceptInvoice.PretensionItems.ForEach(SetQtySupplier);

                    // Добавляем строку
                    _acceptInvoice.Items.Add(item);

                    // Возвращаем строки на место
                    ApplyFilter();
                    // переходим на новую строку
                    gridAccept.BindingSource.Position = gridAccept.BindingSource.IndexOf(item);
                }
                else
                {
                    // Same series or nothing in process: the picker text is put back to the row's
                    // series, so the display never disagrees with the data.
                    cbSeries.Text = _item.SERIES_NUMBER;
                }
            }
        }

        /// <summary>
        /// Печать штрихкодов
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Строки для печати
            var printItems = new List<LABEL_PRINT_LOT>();

            // Формируем строки
            foreach(var item in _acceptInvoice.Items)
            {
                // One label line is built per act row, including rows with nothing accepted, and
                // the label quantity is the accepted quantity.
                var printItem = new LABEL_PRINT_LOT
                {
                    ID_LOT_GLOBAL = item.ID_LOT_GLOBAL,
                    QUANTITY = item.QTY_ACCEPT
                };
                // Init gets false, which per the calling comment forbids adding extra lines in the
                // print form.
                printItems.Add(printItem);
            }

            // Создаем форму печати
            var form = new LabelPrintForm();
            // Назначаем обработчик заливки данных в строки
            form.LabelPrintItemFill += OnLabelPrintItemFill;
            // Устанавливаем формируемые строки и запрещаем доп.создание
            form.Init(printItems, false);
            // Выводим форму печати
            form.ShowDialog(this);
        }

        /// <summary>
        /// Runs as the print form fills each line, and marks a line selected only when its row has
        /// QTY_ACCEPT above zero.
        /// </summary>
        private void OnLabelPrintItemFill(object sender, LabelPrintItemFillEventArgs e)
        {
            // Ищем строку формируемой накладной
            var item = _acceptInvoice.Items.Find(tt => tt.ID_LOT_GLOBAL == e.Item.ID_LOT_GLOBAL);
            // The first act row with the same lot id decides the selection, and a line with no
            // match is left unchanged.
            if(item != null)
            {
                // Выделяем по принятому кол-ву
                e.Item.SELECTED = item.QTY_ACCEPT > 0;
            }
        }
    }
}
