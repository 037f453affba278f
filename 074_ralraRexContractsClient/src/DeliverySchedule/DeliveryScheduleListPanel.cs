/*
 * Shows a contract's delivery schedule as a banded grid with one row per leaf goods item, one
 * group of bands per delivery period and totals at the right. RefreshData(IGridController,
 * DataRow) is the entry point from the host grid: it loads the contract with its goods and its
 * deliveries, fills the contractor lookup, rebuilds the bands and columns in InitGrid, then builds
 * the rows and the grand total in CalcTotal. Period cells are unbound; each period column carries
 * its delivery in Tag, and the CustomUnboundColumnData handler looks up the row's goods in that
 * delivery. Changing the contractor filter, closing the edit dialog or a successful Excel import
 * all end in a full reload. The fields _idContracts, _contracts, _list and _goods are shared state
 * that is cleared and refilled on every reload.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Interfaces;
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using DevExpress.Data;

namespace ralraRex.Contracts.Client.DeliverySchedule
{
    public partial class DeliveryScheduleListPanel : UserControl, IPluginGridPanel
    {
        /// <summary>
        /// Contract currently shown, reused when the contractor filter changes and after editing or
        /// importing.
        /// </summary>
        private Guid _idContracts;
        private CONTRACTS_BL _contrBl = new CONTRACTS_BL();
        private CONTRACTS_DELIVERY_BL _bl = new CONTRACTS_DELIVERY_BL();
        /// <summary>
        /// Contract with its goods; null until the first load, and Edit and Import do nothing while
        /// it is null.
        /// </summary>
        private ralraRex.Contracts.BusinessObjects.CONTRACTS_WITH_GOODS _contracts = null;
        /// <summary>
        /// Deliveries of the contract; InitGrid sorts it in place by DATE_FROM, and the same list
        /// is handed to the edit form.
        /// </summary>
        private List<ralraRex.Contracts.BusinessObjects.CONTRACTS_DELIVERY> _list = null;
        /// <summary>
        /// Rows bound to the grid; emptied at the start of every reload and refilled by CalcTotal.
        /// </summary>
        private List<GoodsInfo> _goods = new List<GoodsInfo>();

        public DeliveryScheduleListPanel()
        {
            InitializeComponent();
            // The lookup shows Value and stores Key, matching the KeyValuePair<Guid, string> list
            // that RefreshData builds from the deliveries.
            repContractor.DisplayMember = "Value";
            repContractor.ValueMember = "Key";
            repContractor.Columns.Add(new LookUpColumnInfo(repContractor.DisplayMember));
            repContractor.ShowFooter = false;
            repContractor.ShowHeader = false;
            repContractor.ShowLines = false;
            repContractor.NullText = string.Empty;
            btnEdit.ItemClick += Edit_ItemClick;
            btnImportExcel.ItemClick += ImportExcel_ItemClick;

            // AutoPopulateColumns is off because InitGrid builds every column itself; with
            // ColumnAutoWidth off and horizontal scrolling on, many period bands can extend past
            // the panel width.
            view.OptionsBehavior.ReadOnly = true;
            view.OptionsBehavior.AutoPopulateColumns = false;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsView.ColumnAutoWidth = false;
            view.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            // Quantity and sum cells of the period columns are filled only by this handler.
            view.CustomUnboundColumnData += ViewDeliverySchedule_CustomUnboundColumnData;

            // SetFilterContractor detaches this handler while it sets the value, so a programmatic
            // change does not trigger a second reload.
            this.beContractor.EditValueChanged += Contractor_EditValueChanged;
        }

        #region IPluginGridPanel

        public Control Control
        {
            // The plugin host embeds the panel itself.
            get { return this; }
        }

        #endregion

        /// <summary>
        /// Открытие формы импорта поставок из Excel
        /// </summary>
        private void ImportExcel_ItemClick(object sender, EventArgs e)
        {
            if (this._contracts == null)
                return;

            using (var form = new DeliveryScheduleImportForm())
            {
                // The dialog is given the contract's contractor; the contractor actually used for
                // the import is read back from the form.
                if (form.ShowDialog(this._contracts.ID_CONTRACTOR) == DialogResult.OK)
                {
                    try
                    {
                        var import = new ContractsDeliveryImport();
                        var deliveries = import.FromXlsx(form.FileName);
                        // Existing deliveries of the contract, or an empty list if none are
                        // returned, form the base for validation.
                        var existDeliveries = new CONTRACTS_DELIVERY_BL().List(this._idContracts, false) ?? new List<CONTRACTS_DELIVERY>();
                        var error = string.Empty;
                        // Each imported delivery gets a new global ID plus the chosen contractor
                        // and the current contract, and each of its items is linked to it and
                        // matched to contract goods by name.
                        foreach(var item in deliveries)
                        {
                            item.ID_CONTRACTS_DELIVERY_GLOBAL = Guid.NewGuid();
                            item.ID_CONTRACTOR = form.ContractorId;
                            item.ID_CONTRACTOR_GLOBAL = form.ContractorGuid;
                            item.ID_CONTRACTS_GLOBAL = this._idContracts;
                            foreach (var deliverItem in item.Items)
                            {
                                deliverItem.ID_CONTRACTS_DELIVERY_GLOBAL = item.ID_CONTRACTS_DELIVERY_GLOBAL;
                                deliverItem.ID_GOODS = this.FindGoods(deliverItem.GOODS_NAME);
                            }
                            // Each delivery is checked against the existing ones and those
                            // imported before it from the same file, then added, so later rows in
                            // the file are validated against earlier ones.
                            error += DeliveryScheduleValidation.Validate(existDeliveries, item);
                            existDeliveries.Add(item);
                        }
                        // Items whose name matched no contract goods carry ID_GOODS 0; each
                        // distinct missing name adds one message.
                        var notFoundGoods = deliveries.SelectMany(x => x.Items)
                            .Where(item => item.ID_GOODS == 0)
                            .Select(x => x.GOODS_NAME)
                            .Distinct();
                        error = notFoundGoods.Aggregate(error, (current, notFoundGoodsItem) => current + string.Format("Не найден товар {0} в договоре.", notFoundGoodsItem));
                        // Nothing is saved unless validation and goods matching produced no
                        // message at all; otherwise the collected text is shown.
                        if (string.IsNullOrWhiteSpace(error))
                        {
                            new CONTRACTS_DELIVERY_BL().Save(deliveries);
                            this.RefreshData(this._contracts.ID_CONTRACTS_GLOBAL);
                        }
                        else
                            System.Windows.Forms.MessageBox.Show(error, "Ошибка импорта", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from reading the file, validating or saving are shown as a
                        // message box instead of propagating.
                        System.Windows.Forms.MessageBox.Show(ex.Message, "Ошибка импорта", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ID_GOODS of the first contract goods with exactly this name, or 0 when none
        /// matches; the import uses 0 as its "not found" marker.
        /// </summary>
        private long FindGoods(string goodName)
        {
            var goods = this._contracts.Goods.Where(g => g.GOODS_NAME == goodName);
            if (goods.Count() > 0)
                return goods.First().ID_GOODS;
            return 0;
        }

        private void Contractor_EditValueChanged(object sender, EventArgs e)
        {
            // A full reload; InitGrid and CalcTotal both read the new filter value from
            // beContractor.
            this.RefreshData(this._idContracts);
        }

        private void SetFilterContractor(Guid idContractor)
        {
            this.beContractor.EditValueChanged -= this.Contractor_EditValueChanged;
            // Called from RefreshData on first load; if the handler stayed attached, setting the
            // value would re-enter RefreshData.
            this.beContractor.EditValue = idContractor;
            this.beContractor.EditValueChanged += this.Contractor_EditValueChanged;
        }

        /// <summary>
        /// Редактирование графика поставок
        /// </summary>
        private void Edit_ItemClick(object sender, EventArgs e)
        {
            if (this._contracts != null)
            {
                // A null delivery list is replaced by an empty one so the form always receives a
                // list.
                using (var form = new DeliveryScheduleForm(this._contracts, this._list ?? new List<CONTRACTS_DELIVERY>()))
                {
                    form.ShowDialog();
                    // The panel reloads after the dialog closes, whatever its result.
                    this.RefreshData(this._idContracts);
                }
            }
        }

        /// <summary>
        /// Загрузить данные для графика поставок
        /// </summary>
        /// <param name="idContracts">ID договора</param>
        /// <param name="firstLoad">Первая загрузка данных</param>
        private void RefreshData(Guid idContracts, bool firstLoad = false)
        {
            // State and UI are cleared first, so a failure while loading leaves an empty panel
            // rather than stale data.
            this._idContracts = Guid.Empty;
            this._contracts = null;
            this._list = null;
            this._goods.Clear();
            this.gridDeliverySchedule.DataSource = null;
            this.lbTotal.Caption = string.Empty;

            this._idContracts = idContracts;
            this._contracts = this._contrBl.LoadWithGoods(this._idContracts);
            this._list = this._bl.List(this._idContracts, true);

            // Distinct contractors that appear in the deliveries become the filter lookup; for a
            // repeated contractor the first name seen is kept.
            var tmpDict = new Dictionary<Guid, string>();
            foreach(var item in this._list)
            {
                if (!tmpDict.ContainsKey(item.ID_CONTRACTOR_GLOBAL))
                    tmpDict.Add(item.ID_CONTRACTOR_GLOBAL, item.CONTRACTOR_NAME);
            }
            this.repContractor.DataSource = tmpDict.ToList();
            // Only the first load for a contract resets the filter to the contract's own
            // contractor; later reloads keep the user's choice.
            if (firstLoad)
                this.SetFilterContractor(this._contracts.ID_CONTRACTOR_GLOBAL);
            // Columns are rebuilt before CalcTotal binds _goods as the data source.
            this.InitGrid();
            // CalcTotal gets the filtered contractor, so row totals and the grand total match the
            // period columns.
            this.CalcTotal(this.beContractor.EditValue as Guid?);
        }

        /// <summary>
        /// Загрузить данные для графика поставок
        /// </summary>
        /// <param name="grid">Контроллер грида с данными</param>
        /// <param name="row">Текущая строка с данными</param>
        public void RefreshData(IGridController grid, DataRow row)
        {
            // A null row leaves the panel showing its previous content.
            if (row != null)
            {
                var idContracts = grid.RowGuid(row);
                // firstLoad is true here, so switching to another contract resets the contractor
                // filter.
                this.RefreshData(idContracts, true);
                // Edit and import are disabled when IsContractLgota returns true for the row and
                // enabled again otherwise, because the same panel is reused as the host selection
                // moves.
                if (new ContractsController().IsContractLgota(row))
                {
                    btnEdit.Enabled = false;
                    btnImportExcel.Enabled = false;
                }
                else
                {
                    btnEdit.Enabled = true;
                    btnImportExcel.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Проставить расчитываемые данные в грид
        /// </summary>
        private void ViewDeliverySchedule_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            // Every period column has Name "quantity" or "sum" while its FieldName is unique, so
            // Name selects the kind of value.
            if (e.Column.Name == "quantity" || e.Column.Name == "sum")
            {
                var item = e.Row as GoodsInfo;
                if (item != null)
                {
                    // The column's Tag holds its delivery; the first item for the row's goods
                    // gives quantity, or quantity × price for the sum column, e.g. 5 × 12.50 =
                    // 62.50; with no matching item the cell stays empty.
                    var delivery = e.Column.Tag as CONTRACTS_DELIVERY;
                    var items = delivery.Items.Where(i => i.ID_GOODS == item.ID_GOODS);
                    if (items.Count() > 0)
                    {
                        var foundItem = items.First();
                        e.Value = e.Column.Name == "quantity" ? foundItem.QUANTITY : foundItem.QUANTITY * item.PRICE;
                    }
                }
            }
        }

        /// <summary>
        /// Формирование строк с товарами для отображения в гриде
        /// </summary>
        private void CalcTotal(Guid? idContractor = null)
        {
            foreach (var goodsItem in this._contracts.Goods)
            {
                // Goods that are parents of other goods (some item's ID_PARENT points to them) get
                // no row; only leaf goods are shown.
                if (!this._contracts.Goods.Any(g => g.ID_PARENT == goodsItem.ID_CONTRACTS_GOODS_GLOBAL))
                {
                    // Contract quantity is cast to int, so any fractional part is dropped in the
                    // "Общее кол-во по договору" column.
                    var item = new GoodsInfo()
                    {
                        ID_GOODS = goodsItem.ID_GOODS,
                        GOODS_NAME = goodsItem.GOODS_NAME,
                        PRICE = goodsItem.PRICE,
                        QUANTITY = (int)goodsItem.QUANTITY
                    };
                    // With no filter every delivery counts; otherwise only the chosen
                    // contractor's, so the totals match the period columns InitGrid shows. E.g.
                    // quantities 3 and 4 at price 10 give TOTAL_QUANTITY 7 and TOTAL_SUM 70.
                    foreach (var contractItem in this._list)
                    {
                        if (!idContractor.HasValue || (contractItem.ID_CONTRACTOR_GLOBAL == idContractor.Value))
                        {
                            item.TOTAL_QUANTITY += contractItem.Items.Sum(i => i.ID_GOODS == item.ID_GOODS ? i.QUANTITY : 0);
                            item.TOTAL_SUM += contractItem.Items.Sum(i => i.ID_GOODS == item.ID_GOODS ? ((decimal)i.QUANTITY) * item.PRICE : new decimal(0));
                        }
                    }
                    this._goods.Add(item);
                }
            }
            this.gridDeliverySchedule.DataSource = this._goods;
            // Grand total is the sum of the row totals, shown with two decimals in the current
            // culture's format.
            this.lbTotal.Caption = this._goods.Sum(g => g.TOTAL_SUM).ToString("N2");
        }

        /// <summary>
        /// Orders deliveries by DATE_FROM ascending, earliest first.
        /// </summary>
        private int ContractsDeliveryComparison(CONTRACTS_DELIVERY right, CONTRACTS_DELIVERY left)
        {
            return right.DATE_FROM.CompareTo(left.DATE_FROM);
        }

        /// <summary>
        /// Формирование грида
        /// </summary>
        private void InitGrid()
        {
            // Bands and columns are rebuilt from scratch on every reload because the set of
            // periods changes with the contract and the filter.
            this.view.Bands.Clear();
            this.view.Columns.Clear();

            #region Общее кол-во по договору

            var bcColGoodsName = new BandedGridColumn
            {
                Caption = "Наименование",
                FieldName = "GOODS_NAME",
                VisibleIndex = 0,
                Width = 300,
                MinWidth = 200
            };
            var bandGoodsName = new GridBand
            {
                VisibleIndex = 0
            };
            bandGoodsName.Columns.Add(bcColGoodsName);

            var bcColQuantity = new BandedGridColumn
            {
                Caption = "Общее кол-во по договору",
                FieldName = "QUANTITY",
                VisibleIndex = 1,
                MaxWidth = 70
            };
            bcColQuantity.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            bcColQuantity.DisplayFormat.FormatString = "N0";
            var bandQuantity = new GridBand
            {
                VisibleIndex = 1
            };
            bandQuantity.Columns.Add(bcColQuantity);

            this.view.Bands.Add(bandGoodsName);
            this.view.Bands.Add(bandQuantity);
            this.view.Columns.Add(bcColGoodsName);
            this.view.Columns.Add(bcColQuantity);

            #endregion

            // Sorting places the period bands in date order from left to right.
            this._list.Sort(ContractsDeliveryComparison);
            for (int i = 0; i < _list.Count; i++)
            {
                // A null filter shows every period; otherwise only periods of the selected
                // contractor get columns.
                if ((this.beContractor.EditValue == null) || (((Guid)this.beContractor.EditValue) == this._list[i].ID_CONTRACTOR_GLOBAL))
                {
                    // New bands and columns are positioned just after the last ones added so far.
                    var lastCol = this.view.Columns.Last();
                    var lastBand = this.view.Bands.Last();

                    #region Период поставки

                    // Three stacked bands: the period name above the start date above the end
                    // date, with the two period columns in the innermost band.
                    var parentBand = new GridBand
                    {
                        Caption = this._list[i].NAME,
                        VisibleIndex = lastBand.VisibleIndex + 1
                    };
                    var bandFrom = new GridBand
                    {
                        Caption = this._list[i].DATE_FROM.ToString("dd.MM.yyyy"),
                        VisibleIndex = lastBand.VisibleIndex + 2
                    };
                    var bandTo = new GridBand
                    {
                        Caption = this._list[i].DATE_TO.ToString("dd.MM.yyyy"),
                        VisibleIndex = lastBand.VisibleIndex + 3
                    };
                    this.view.Bands.AddRange(new GridBand[] { parentBand, bandFrom, bandTo });
                    parentBand.Children.Add(bandFrom);
                    bandFrom.Children.Add(bandTo);
                    // FieldName gets the loop index (for i = 2: "quantity2" and "sum2"), so each
                    // unbound column has a distinct field while sharing its Name.
                    var bcPeriodQuantity = new BandedGridColumn
                    {
                        Caption = "К-во",
                        VisibleIndex = lastCol.VisibleIndex + 1,
                        UnboundType = DevExpress.Data.UnboundColumnType.Integer,
                        MaxWidth = 40,
                        OwnerBand = bandTo,
                        Name = "quantity",
                        FieldName = "quantity" + i.ToString(),
                        Tag = this._list[i]
                    };
                    var bcPeriodSum = new BandedGridColumn
                    {
                        Caption = "Сумма",
                        VisibleIndex = lastCol.VisibleIndex + 2,
                        UnboundType = DevExpress.Data.UnboundColumnType.Decimal,
                        MaxWidth = 70,
                        OwnerBand = bandTo,
                        Name = "sum",
                        FieldName = "sum" + i.ToString(),
                        Tag = this._list[i]
                    };
                    bcPeriodSum.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    bcPeriodSum.DisplayFormat.FormatString = "N2";
                    bandTo.Columns.Add(bcPeriodQuantity);
                    bandTo.Columns.Add(bcPeriodSum);
                    this.view.Columns.Add(bcPeriodQuantity);
                    this.view.Columns.Add(bcPeriodSum);

                    #endregion
                }
            }

            #region Итого

            // The delivery-sum total column and band are appended after the last period column and
            // band.
            var bcTotalSum = new BandedGridColumn
            {
                Caption = "всего",
                VisibleIndex = this.view.Columns.Last().VisibleIndex + 1,
                UnboundType = DevExpress.Data.UnboundColumnType.Decimal,
                MaxWidth = 70,
                FieldName = "TOTAL_SUM"
            };
            bcTotalSum.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            bcTotalSum.DisplayFormat.FormatString = "N2";
            var bandTotal = new GridBand
            {
                Caption = "Сумма по поставкам",
                VisibleIndex = this.view.Bands.Last().VisibleIndex + 1
            };
            bandTotal.Columns.Add(bcTotalSum);
            this.view.Columns.Add(bcTotalSum);
            this.view.Bands.Add(bandTotal);

            // The delivery-quantity total goes in its own band after the sum total.
            var bcTotalQuantity = new BandedGridColumn
            {
                Caption = "по поставкам",
                VisibleIndex = bcTotalSum.VisibleIndex + 1,
                UnboundType = DevExpress.Data.UnboundColumnType.Integer,
                MaxWidth = 70,
                FieldName = "TOTAL_QUANTITY"
            };
            var bandTotalQuantity = new GridBand
            {
                Caption = "Общее кол-во",
                VisibleIndex = bandTotal.VisibleIndex + 1
            };
            bandTotalQuantity.Columns.Add(bcTotalQuantity);
            this.view.Columns.Add(bcTotalQuantity);
            this.view.Bands.Add(bandTotalQuantity);
            #endregion
        }

    }
}
