/*
 * Shows the goods list read through ScalesBL in a read-only grid and offers toolbar commands to
 * add, delete, assign a scales code, refresh and upload the goods to scales. The grid's DataSource
 * is the shared state: GoodsList, the selection properties, validation and upload all read it, and
 * ReloadData replaces it. An upload runs on the UI thread: it reloads and validates the list, then
 * for each scale connects the Shtrih driver, sets barcode format and prefix, sends every goods
 * item, clears unused hot keys and disconnects. If at least one scale finished, barcodes are
 * written back to the database. InitLoading and FinishLoading toggle the buttons that
 * AddToolbarControls created, so toolbar creation must happen before Load, or the foreach over a
 * null actions throws.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Scales.BL;
using ralraRex.Scales.Driver;
using ralraRex.Scales.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Scales.UI
{
    /// <summary>
    /// Элемент управления для вывода списка товаров на остатках
    /// </summary>
    public partial class ScalesGoodsControl : CaptionPanelControl
    {
        /// <summary>
        /// Created during field initialization, so it uses whatever
        /// MultiServerBL.ServerConnectionString holds when the control is constructed.
        /// </summary>
        private ScalesBL bl = new ScalesBL(MultiServerBL.ServerConnectionString);

        public ScalesGoodsControl()
        {
            InitializeComponent();
            // Only the designer columns, bound by DataPropertyName, are shown; without this,
            // assigning a SortableBindingList in ReloadData would add extra columns for the other
            // ScalesGoods properties.
            dataGridViewGoods.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Получить список весов
        /// </summary>
        internal Func<IEnumerable<Model.Scales>> GetScales { get; set; }

        /// <summary>
        /// Запрошено ли прерывание загрузки
        /// </summary>
        private bool interruptRequested = false;

        /// <summary>
        /// Список действий при загрузке данных в весы (для блокировок)
        /// </summary>
        IEnumerable<ToolStripItem> actions = null;

        /// <summary>
        /// Кнопка для прерывания загрузки
        /// </summary>
        ToolStripItem toolStripInterrupLoading = null;

        /// <summary>
        /// Добавить кнопки на панель инструментов
        /// </summary>
        /// <param name="toolStrip"></param>
        protected override void AddToolbarControls(ToolStrip toolStrip)
        {
            // Clearing first means repeated calls rebuild the toolbar instead of appending
            // duplicate buttons.
            toolStrip.Items.Clear();
            // Collects every button that must be disabled while an upload runs; InitLoading and
            // FinishLoading iterate this list.
            var actionItems = new List<ToolStripItem>();
            ToolStripItem si = toolStrip.Items.Add("Добавить", imageList.Images["add"], AddScalesGoods);
            si.ToolTipText = "Добавление новых товаров в список. Добавить можно только весовой товар";
            actionItems.Add(si);
            si = toolStrip.Items.Add("Удалить", imageList.Images["delete"], DeleteScalesGoods);
            si.ToolTipText = "Удалить товар из списка. На весах информация будет удалена только после загрузки данных";
            actionItems.Add(si);
            toolStrip.Items.Add(new ToolStripSeparator());
            si = toolStrip.Items.Add("Код на весах", imageList.Images["set_code"], SetScalesGoodsCode);
            si.ToolTipText = "Задать код товара на весах";
            actionItems.Add(si);
            toolStrip.Items.Add(new ToolStripSeparator());
            si = toolStrip.Items.Add("Обновить список", imageList.Images["refresh"], RefreshScalesGoods);
            si.ToolTipText = "Обновить список товаров из БД";
            actionItems.Add(si);
            toolStrip.Items.Add(new ToolStripSeparator());
            si = toolStrip.Items.Add("Загрузить товары в весы", imageList.Images["send_data"], LoadScalesGoods);
            si.ToolTipText = "Загрузка информации о товарах в весы";
            actionItems.Add(si);
            toolStrip.Items.Add(new ToolStripSeparator());
            // The stop button is kept out of actionItems because its enabled state is the reverse
            // of the others: on only during an upload.
            toolStripInterrupLoading = toolStrip.Items.Add("Остановить загрузку", imageList.Images["stop"], ScalesStopLoading);
            toolStripInterrupLoading.ToolTipText = "Остановить загрузку данных в весы. Информация в приложении и на весах после остановки может отличаться!";
            actions = actionItems;
        }

        private void ScalesStopLoading(object sender, EventArgs e)
        {
            // Only Yes raises the flag; No, Cancel or the default second button let the upload
            // continue.
            if (MessageBox.Show(this, "Прервать загрузку товаров в весы?", "Загрузка товаров в весы", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
            OnLogMessage("Прерывание загрузки товаров в весы...");
            // Read by CheckInterrupted before the next goods item or hot key, so the current
            // driver call finishes first. This click is only processed mid-upload because
            // CheckInterrupted pumps messages.
            interruptRequested = true;
        }

        /// <summary>
        /// Добавление товаров для загрузки в весы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddScalesGoods(object sender, EventArgs e)
        {
            // Opens a goods picker; its Selected event delivers the chosen rows back to this
            // control.
            PluginFormView pfv = AppManager.GetPluginView("GOODS2");
            pfv.Pinnable = true;
            pfv.Selected += (s, args) =>
            {
                IGridController grid = pfv.Grid(0);
                // Deferred query: Any and the foreach each enumerate the grid's selected rows and
                // map them to row GUIDs.
                var goods = from row in grid.SelectedRows() select grid.RowGuid(row);
                if (goods.Any())
                {
                    try
                    {
                        foreach (var goodsGuid in goods)
                        {
                            // The loop stops at the first failure and ReloadData is skipped, so
                            // goods already added may not appear until the next refresh.
                            bl.AddScalesGoods(goodsGuid);
                        }
                        ReloadData();
                    }
                    catch (Exception ex)
                    {
                        ShowError("Добавление товара", String.Format("Ошибка при добавлении товара: {0}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace));
                    }
                }
            };
            pfv.Show(ESelectMode.Multiple);
        }

        /// <summary>
        /// Задать код товара на весах
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetScalesGoodsCode(object sender, EventArgs e)
        {
            // During an upload the toolbar button is disabled, but a grid double-click still
            // reaches this method, so the stop button's state serves as the "upload in progress"
            // guard.
            if (toolStripInterrupLoading.Enabled) return;
            var row = SelectedScalesGoods;
            if (row != null)
            {
                // A null result means no code was chosen and nothing changes.
                int? scalesCode = ScalesGoodsCodeForm.SetScalesGoodsCode(row);
                if (scalesCode.HasValue)
                {
                    var goodsList = GoodsList;
                    if (goodsList != null)
                    {
                        // Checks against the list shown in the grid, excluding the goods itself.
                        // Example: setting code 5 on goods A while goods B already has 5 shows a
                        // warning and stops; re-entering A's own code passes.
                        var conflictGoods = goodsList.FirstOrDefault(g => g.ScalesCode.HasValue && g.IdGoods != row.IdGoods && g.ScalesCode.Value == scalesCode);
                        if (conflictGoods != null)
                        {
                            ShowExclamation("Код товара на весах", String.Format("Код '{0}' уже присвоен товару {1}.", scalesCode.Value, conflictGoods));
                            return;
                        }
                    }
                    try
                    {
                        bl.SetScalesGoodsCode(row.IdGoodsGUID, scalesCode.Value);
                        // The bound object is updated locally and its row repainted, avoiding a
                        // full ReloadData after the database call succeeds.
                        row.ScalesCode = scalesCode;
                        RefreshCurrentRow();
                    }
                    catch (Exception ex)
                    {
                        ShowError("Код товара на весах", String.Format("Ошибка при установке кода товара на весах: {0}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace));
                    }
                }
            }
        }

        /// <summary>
        /// Удаление товара из списка для загрузки в весы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteScalesGoods(object sender, EventArgs e)
        {
            if (MessageBox.Show("Удалить выбранные товары?", "Удаление товаров", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Works on the multi-row selection, unlike SetScalesGoodsCode which uses the
                // current row; null means nothing is selected.
                var goodsList = SelectedScalesGoodsList;

                if (goodsList != null && goodsList.Any())
                {
                    try
                    {
                        foreach (ScalesGoods scalesGoods in goodsList)
                        {
                            // As with adding, a failure stops the loop and skips the reload,
                            // leaving earlier deletions already sent.
                            bl.DeleteScalesGoods(scalesGoods.IdGoodsGUID);
                        }
                        ReloadData();
                    }
                    catch (Exception ex)
                    {
                        ShowError("Удаление товаров", String.Format("Ошибка при удалении товара: {0}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace));
                    }
                }
            }
        }

        /// <summary>
        /// Обновить список
        /// </summary>
        private void RefreshScalesGoods(object sender, EventArgs e)
        {
            ReloadData();
        }

        /// <summary>
        /// Подготовка к загрузке данных
        /// </summary>
        private void InitLoading()
        {
            // Resetting the flag keeps a stop requested during a previous upload from aborting
            // this one.
            interruptRequested = false;
            toolStripInterrupLoading.Enabled = true;
            foreach (var action in actions)
            {
                action.Enabled = false;
            }
        }

        /// <summary>
        /// Проверить было ли прерывание процесса загрузки
        /// </summary>
        /// <returns></returns>
        private bool CheckInterrupted()
        {
            // The upload runs on the UI thread, so pending messages, including a click on the stop
            // button, are processed only here. Other handlers could also run re-entrantly, which
            // is why InitLoading disables the action buttons.
            Application.DoEvents();
            return interruptRequested;
        }

        /// <summary>
        /// Действия после окончания загрузки в весы
        /// </summary>
        private void FinishLoading()
        {
            toolStripInterrupLoading.Enabled = false;
            foreach (var action in actions)
            {
                action.Enabled = true;
            }
        }

        /// <summary>
        /// Загрузить товары в весы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadScalesGoods(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Загрузить данные о товарах в весы?", "Загрузка товаров в весы", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                // Buttons are locked before anything else; the finally block calls FinishLoading
                // on every exit, including the early returns and an exception.
                InitLoading();
                // Validation and upload use fresh database data rather than the grid's possibly
                // stale list.
                ReloadData();
                if (!ValidateGoodsList()) return;
                OnLogMessage("**************************************************");
                // GetScales must be assigned by the owner; if it is null, this call throws and the
                // upload ends through the finally block.
                var scales = GetScales();
                var scalesGoods = GetScalesGoods();
                if (scales == null || !scales.Any())
                {
                    OnLogMessage("Не заполнен список весов. Загрузка завершена.");
                    return;
                }
                // Only logged: the upload continues so every hot key on each scale gets cleared.
                if (scalesGoods == null || !scalesGoods.Any())
                {
                    OnLogMessage("Нет товаров для загрузки в весы");
                }
                ShtrihScalesDriver shtrihDrv = CreateScalesDriver();
                // CreateScalesDriver has already logged why the driver is unavailable.
                if (shtrihDrv == null) return; //нет драйвера весов
                // Set only when a scale completes both the goods loop and the hot-key loop without
                // an exception escaping; errors on single goods items are caught inside and do not
                // prevent it.
                bool scalesWasLoaded = false; //загружены ли весы
                foreach (var scale in scales)
                {
                    try
                    {
                        OnLogMessage(String.Format("Подключение к весам '{0}'", scale));
                        // One driver instance is reused for all scales; the finally block
                        // disconnects after each one, even when connecting or configuring failed,
                        // and a failing scale does not stop the next.
                        shtrihDrv.Connect(scale.IPAddress.ToString(), scale.Pwd);
                        OnLogMessage("Настройка весов (префикс и формат ШК)");
                        shtrihDrv.SetBarCodeFormat();
                        shtrihDrv.SetBarCodePrefix(ScalesUtils.BC_PREFIX);
                        if (scalesGoods != null)
                        {
                            foreach (var goods in scalesGoods)
                            {
                                // Returning here leaves the whole method, so the barcode update
                                // below is skipped; the disconnect and FinishLoading still run.
                                if (CheckInterrupted())
                                {
                                    OnLogMessage("Загрузка товара в весы была прервана пользователем");
                                    return;
                                }
                                try
                                {
                                    OnLogMessage(String.Format("Загрузка товара [Наименование={0}; Цена={1}; Код={2}]", goods.ScalesName, goods.PriceMax, goods.ScalesCode));
                                    // A failure on one goods item is logged and the loop moves to
                                    // the next item.
                                    shtrihDrv.SetGoodsInfo(goods.ScalesCode.Value, goods.ScalesName, goods.PriceMax.Value);
                                }
                                catch (Exception ex)
                                {
                                    OnLogMessage(String.Format("Ошибка при загрузке товара в весы: {0}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace));
                                }
                            }
                        }
                        OnLogMessage("Очищаем незадействованные клавиши быстрого доступа");
                        // Hot keys are numbered from 1 to MAX_HOT_KEY_COUNT; keys whose number
                        // matches an uploaded ScalesCode are skipped. Example: with goods on codes
                        // 2 and 5, keys 1, 3, 4 and 6 onward are cleared.
                        for (int i = 1; i <= ScalesUtils.MAX_HOT_KEY_COUNT; i++)
                        {
                            if (CheckInterrupted())
                            {
                                OnLogMessage("Загрузка товара в весы была прервана пользователем");
                                return;
                            }
                            // scalesGoods is a deferred filter over the grid list, so this Any
                            // re-runs that filter for each key.
                            if (scalesGoods != null && scalesGoods.Any(g => g.ScalesCode.Value == i)) continue;
                            OnLogMessage(String.Format("Клавиша №{0}", i));
                            shtrihDrv.ClearHotKey(i);
                        }
                        if (!scalesWasLoaded)
                        {
                            scalesWasLoaded = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        OnLogMessage(String.Format("Ошибка во время работы с весами: {0}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace));
                    }
                    finally
                    {
                        OnLogMessage("Отключение от весов");
                        shtrihDrv.Disconnect();
                    }
                }
                //обновление ШК в БД
                if (scalesWasLoaded)
                {
                    if (scalesGoods != null)
                    {
                        foreach (var scalesGood in scalesGoods)
                        {
                            // The barcode is derived from the scales code alone and written for
                            // every uploaded goods item once any scale succeeded.
                            string barcode = ScalesUtils.GetZeroBarcode(scalesGood.ScalesCode.Value);
                            OnLogMessage(String.Format("Обновление ШК {0} для товара {1}", barcode, scalesGood));
                            bl.SetScalesGoodsBarcode(scalesGood.IdGoods, barcode);
                        }
                    }
                }
                else
                {
                    OnLogMessage("ШК товаров не обновляем - ни в одни из весов не удалось полностью загрузить товары");
                }
                OnLogMessage("Загрузка завершена");
            }
            finally
            {
                FinishLoading();
            }
        }

        /// <summary>
        /// Returns null on any failure after logging it; a TypeInitializationException gets its own
        /// message about the driver installation.
        /// </summary>
        private ShtrihScalesDriver CreateScalesDriver()
        {
            try
            {
                return new ShtrihScalesDriver();
            }
            catch (TypeInitializationException)
            {
                OnLogMessage("Не удалось установить связь с весами - на компьютере не установлен драйвер весов или версия установленного драйвера неправильная (требуемая версия 4.5).");
            }
            catch (Exception ex)
            {
                OnLogMessage(String.Format("Ошибка при обращении к весам: {0}", ex.ToString()));
            }
            return null;
        }

        /// <summary>
        /// Получить список товаров для загрузки в весы
        /// </summary>
        /// <returns></returns>
        private IEnumerable<ScalesGoods> GetScalesGoods()
        {
            var goodsList = GoodsList;
            if (goodsList != null)
            {
                // Only goods with a scales code and exactly one retail price are uploaded; goods
                // with no code or an empty PriceCount are left out without a warning.
                return goodsList.Where(g => g.ScalesCode.HasValue && g.PriceCount.HasValue && g.PriceCount.Value == 1);
            }
            return null;
        }

        /// <summary>
        /// Проверить список товаров на ошибки перед загрузкой
        /// </summary>
        /// <returns></returns>
        private bool ValidateGoodsList()
        {
            var goodsList = GoodsList;
            if (goodsList != null)
            {
                // More than one retail price blocks the whole upload; the message lists each such
                // goods item with its Price.
                var wrongGoods = goodsList.Where(g => g.PriceCount.HasValue && g.PriceCount.Value > 1);
                if (wrongGoods.Any())
                {
                    ShowExclamation("Загрузка товаров в весы", String.Format("На остатках есть товары с разной розничной ценой. Для загрузки весов розничная цена должна быть одна.{0}{1}",
                        Environment.NewLine, String.Join(Environment.NewLine, wrongGoods.Select(g => String.Format("{0} {1}", g, g.Price)))));
                    return false;
                }
                // Groups coded goods by code and keeps groups larger than one. Example: A and B
                // both on code 7 give group 7 with count 2, reported as "7" followed by A and B on
                // separate lines.
                var goodsWithConflictCodes = goodsList.Where(g => g.ScalesCode.HasValue)
                                                      .GroupBy(g => g.ScalesCode.Value)
                                                      .Where(g => g.Count() > 1);
                if (goodsWithConflictCodes.Any())
                {
                    ShowExclamation("Загрузка товаров в весы", String.Format("В списке есть товары с одинаковым кодом. Для загрузки весов коды товаров должны быть уникальными.{0}{1}",
                        Environment.NewLine, String.Join(Environment.NewLine, goodsWithConflictCodes.Select(g => String.Format("{0}{1}{2}{1}", g.Key, Environment.NewLine, String.Join(Environment.NewLine, g.Select(sg => sg.ToString())))))));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Список товаров в БД
        /// </summary>
        private IEnumerable<ScalesGoods> GoodsList
        {
            get
            {
                // The as cast yields null when no source has been set or it is not an
                // IEnumerable<ScalesGoods>; callers check for null.
                return dataGridViewGoods.DataSource as IEnumerable<ScalesGoods>;
            }
        }

        /// <summary>
        /// Список выбранных товаров в БД
        /// </summary>
        private IEnumerable<ScalesGoods> SelectedScalesGoodsList
        {
            get
            {
                // Each selected row is converted through DataBoundItem to its ScalesGoods; null is
                // returned rather than an empty list when no row is selected.
                DataGridViewSelectedRowCollection rows = dataGridViewGoods.SelectedRows;
                if (rows.Count > 0)
                {
                    var result = new List<ScalesGoods>();
                    for (int i = 0; i < rows.Count; i++)
                    {
                        result.Add(rows[i].DataBoundItem as ScalesGoods);
                    }
                    return result;
                }
                return null;
            }
        }

        private ScalesGoods SelectedScalesGoods
        {
            get
            {
                // Uses the current row, not the selection, so it returns one item even when
                // several rows are selected.
                var row = dataGridViewGoods.CurrentRow;
                if (row != null)
                {
                    return row.DataBoundItem as ScalesGoods;
                }
                return null;
            }
        }

        public void ReloadData()
        {
            // A new sortable list wraps the database result on each call; GoodsList and both
            // selection properties then read from it.
            dataGridViewGoods.DataSource = new SortableBindingList<ScalesGoods>(bl.GetScalesGoods());
        }

        /// <summary>
        /// Обновить текущую строку грида
        /// </summary>
        private void RefreshCurrentRow()
        {
            var row = dataGridViewGoods.CurrentRow;
            if (row != null)
            {
                // Repaints the row so the ScalesCode changed on the bound object shows without
                // rebinding the grid.
                dataGridViewGoods.InvalidateRow(row.Index);
            }
        }

        private void ScalesGoodsControl_Load(object sender, EventArgs e)
        {
            // Starts with the stop button disabled and the action buttons enabled; relies on the
            // toolbar items having been created already.
            FinishLoading();
        }

        private void dataGridViewGoods_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-click reuses the code-setting handler, including its guard against running
            // during an upload.
            SetScalesGoodsCode(sender, EventArgs.Empty);
        }
    }
}
