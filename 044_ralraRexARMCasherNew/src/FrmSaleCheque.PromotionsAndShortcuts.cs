/*
 * Manages the sale form's side panels and keyboard hint strip. PaintBannersGoodsDay fills
 * flowLayoutPanelGoodsDay with goods-of-the-day tiles and swaps it in place of
 * tableLayoutPanelCheque; ClearBannerGoodsDay disposes the tiles and swaps the two panels back. A
 * click on a tile raises ChequeAddRequestEvent when the lot search for that goods returns exactly
 * one stock row. PromotionList holds one Promotion per cheque item, matched by
 * ID_CHEQUE_ITEM_GLOBAL; the add, delete, clear and lost-profit methods all read or change it, and
 * the promotion column is column 1 of tableLayoutPanelCheque. CreateShortcuts fills stpMain from
 * configuration flags and hooks grid formatting handlers, and a second call would add them all
 * again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.ContractorGroupsCaches;
using ralraRex.ARMBusinessLogic.Interfaces;
using ralraRex.ARMCommon.Config;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Форма работы с продажами
    /// CASHER-34029: AFS.Новый интерфейс
    /// </summary>
    public partial class FrmSaleCheque : BaseFocusedForm, IKeysInterceptorForm
    {
        #region "Event handlers"

        /// <summary>
        /// Отображение товаров дня (банеров)
        /// </summary>
        /// <param name="bannerList">Список банеров</param>
        private void PaintBannersGoodsDay(List<BANNER_GOODS_DAY> bannerList)
        {
            // Each banner gets exactly one tile: a photo tile when a market-event product with the
            // same ID_GOODS exists, otherwise a logo tile. Tiles are appended to whatever
            // flowLayoutPanelGoodsDay already holds, so ClearBannerGoodsDay is what empties it
            // between showings.
            foreach (var bgd in bannerList)
            {
                // A new MarketEventProductCache wrapper is built and queried for every banner, and
                // FirstOrDefault takes the first product whose ID_GOODS matches, so with
                // duplicates only that first product's photo is used.
                var marketEventProduct = new ralraRex.ARMBusinessLogic.Caches.MarketEventProduct.MarketEventProductCache(cacheManager)
                    .GetCache().Where(x => x.ID_GOODS == bgd.ID_GOODS).FirstOrDefault();
                if (marketEventProduct != null)
                {
                    var control = new BannerGoodsDayPhoto();
                    // The photo is written onto the banner object itself before Object2Control, so
                    // the control reads it from the banner; the caller's BANNER_GOODS_DAY instance
                    // keeps this photo afterwards.
                    bgd.PHOTO = marketEventProduct.PHOTO;
                    // The same handler serves both clickable tile types; it reads the banner back
                    // through IBannerGoodsDay on the sender.
                    control.ClickEvent += bgdControl_ClickEvent;
                    control.Object2Control(bgd);
                    flowLayoutPanelGoodsDay.Controls.Add(control);
                }
                else
                {
                    // No matching product, so this tile type is filled from the banner alone and
                    // no photo is set on it.
                    var control = new BannerGoodsDayPhotoLogo();
                    control.ClickEvent += bgdControl_ClickEvent;
                    control.Object2Control(bgd);
                    flowLayoutPanelGoodsDay.Controls.Add(control);
                }
            }

            // Pads the panel with inert logo tiles up to 12 in total. Example: 5 banners give 7
            // fillers (i = 5..11); with 12 or more banners the loop does not run and every banner
            // is still shown. Fillers are not subscribed to ClickEvent.
            for (int i = bannerList.Count; i < 12; i++)
            {
                var control = new BannerGoodsDayLogo();
                flowLayoutPanelGoodsDay.Controls.Add(control);
            }


            // The banner panel replaces the cheque table rather than sitting beside it;
            // ClearBannerGoodsDay restores the opposite visibility.
            tableLayoutPanelCheque.Visible = false;
            flowLayoutPanelGoodsDay.Visible = true;
        }

        /// <summary>
        /// Turns a tile click into a request to add that goods to the cheque.
        /// OnLotSearchingGoodsDayRequest is asked for the stock of the banner's ID_GOODS, and
        /// nothing happens unless that search gives exactly one row and someone is subscribed.
        /// </summary>
        private void bgdControl_ClickEvent(object sender, EventArgs e)
        {
            // The sender is cast with as, so this relies on the handler being attached only to
            // tiles that implement IBannerGoodsDay, as PaintBannersGoodsDay does.
            var bgdw = sender as IBannerGoodsDay;
            var bgd = bgdw.BANNER_GOODS_DAY;
            var stockDetailList = OnLotSearchingGoodsDayRequest(bgd.ID_GOODS, false, false, true);
            // With zero rows or several candidate lots the click is ignored, so the form never has
            // to pick between lots here; Count() runs over the whole result before First() takes
            // the single row.
            if (stockDetailList != null && stockDetailList.Count() == 1 && ChequeAddRequestEvent != null)
            {
                ChequeAddRequestEvent(sender, new BannerClickedEventArgs(stockDetailList.First()));
            }
        }

        /// <summary>
        /// Убрать товары дня
        /// </summary>
        public void ClearBannerGoodsDay()
        {
            // Takes a snapshot before clearing: disposing a child control removes it from its
            // parent's Controls, so disposing while enumerating the live collection would change
            // it mid-loop.
            var tiles = flowLayoutPanelGoodsDay.Controls.Cast<Control>().ToArray();
            flowLayoutPanelGoodsDay.Controls.Clear();
            foreach (var tile in tiles)
            {
                // Controls.Clear only detaches the tiles, so each one is disposed here to release
                // its window handle and the click subscription it carries.
                tile.Dispose();
            }
            // Restores the layout that PaintBannersGoodsDay swapped: banner panel hidden, cheque
            // table shown.
            flowLayoutPanelGoodsDay.Visible = false;
            tableLayoutPanelCheque.Visible = true;
        }

	/// <summary>
	/// Registers a promotion for a cheque item and returns it, or returns null when there is
	/// nothing new to add. Null comes back for a null item, an item without goods ids, or an item
	/// whose ID_CHEQUE_ITEM_GLOBAL already has an entry, so callers can treat a non-null result as
	/// a newly tracked promotion.
	/// </summary>
	public Promotion AddPromotion(CHEQUE_ITEM chequeItem)
	{
            if (chequeItem == null)
            {
                return null;
            }

            // Both the numeric and the global goods id must be set; a zero ID_GOODS or an empty
            // Guid means there is no goods to build a promotion for.
            if (chequeItem.ID_GOODS == 0 || chequeItem.ID_GOODS_GLOBAL == Guid.Empty)
            {
                return null;
            }

            // Checking before creation keeps Promotion.CreatePromotion from running for items
            // already present in PromotionList.
            var idChequeItemGlobal = chequeItem.ID_CHEQUE_ITEM_GLOBAL;
            var exists = PromotionList.Find(x => x.ID_CHEQUE_ITEM_GLOBAL == idChequeItemGlobal);
            if (exists != null)
            {
                return null;
            }

            // The list is searched again by the created promotion's own ID_CHEQUE_ITEM_GLOBAL, so
            // the key stored in the list is the one the promotion carries.
            var promotion = Promotion.CreatePromotion(chequeItem);
            var finded = PromotionList.Find(x => x.ID_CHEQUE_ITEM_GLOBAL == promotion.ID_CHEQUE_ITEM_GLOBAL);
            if (finded == null)
            {
                PromotionList.Add(promotion);
                return promotion;
            }

            return null;
	}

        /// <summary>
        /// Empties the list but leaves the promotion column at its current width;
        /// ClearPromotionControl does both.
        /// </summary>
        public void PromotionListClear()
        {
            PromotionList.Clear();
        }

        /// <summary>
        /// Called when a cheque row is selected. A promotion with Exists set opens the column,
        /// otherwise the column collapses; the selection event is raised for both cases, but a null
        /// promotion only collapses the column and raises nothing.
        /// </summary>
        public void PromotionChequeItemSelected(Promotion promotion)
        {
            if (promotion != null)
            {
                if (promotion.Exists)
                {
                    ShowPromotionControl(promotion);
                }
                else
                {
                    HidePromotionControl();
                }
                // Subscribers receive the promotion even when Exists is false, so they must check
                // Exists themselves.
                if (PromotionChequeItemSelectedEvent != null)
                {
                    var eventArgs = new PromotionChequeItemSelectedEventArgs(promotion);
                    PromotionChequeItemSelectedEvent(this, eventArgs);
                }
            }
            else
            {
                // A row without a promotion must not leave the previous row's promotion column
                // open.
                HidePromotionControl();
            }
        }

        /// <summary>
        /// Opens column 1 of tableLayoutPanelCheque to 360 pixels only when that width is a small
        /// enough share of the form and UCPromotion.IsDisplayBanners accepts the promotion at the
        /// table's height; if either check fails the column keeps its current width.
        /// </summary>
        public void ShowPromotionControl(Promotion promotion)
        {
            // The share of the form width a 360-pixel column would take, in percent. Example:
            // Width 1200 gives 30 and passes the 35 limit; Width 1000 gives 36 and fails, so the
            // column opens only on forms about 1029 pixels wide or more. A zero width gives
            // positive infinity in double arithmetic and fails as well.
            var koeff = ((360d) / this.Width) * 100d;
            if (koeff <= 35 && UCPromotion.IsDisplayBanners(promotion, tableLayoutPanelCheque.Height, 360f))
            {
                // 360 here must match the 360 used in the share and in the IsDisplayBanners call
                // above.
                tableLayoutPanelCheque.ColumnStyles[1].Width = 360f;
            }
        }

        public void HidePromotionControl()
        {
        		// Width 0 collapses the promotion column without removing its contents, so
        		// ShowPromotionControl can reopen it later.
        		tableLayoutPanelCheque.ColumnStyles[1].Width = 0f;
        }

        /// <summary>
        /// Drops the promotion tracked for the given cheque item, matched by ID_CHEQUE_ITEM_GLOBAL;
        /// when none matches the list is left unchanged.
        /// </summary>
        public void DeletePromotionControl(ARMCasher.BusinessObjects.CHEQUE_ITEM chequeItem, decimal quantity)
        {
            var p = PromotionList.Find(x => x.ID_CHEQUE_ITEM_GLOBAL == chequeItem.ID_CHEQUE_ITEM_GLOBAL);
            if(p != null)
                PromotionList.Remove(p);
        }

        public void ClearPromotionControl()
        {
            // Null is checked here, as in DisplaySkipProfitPromotion, and the column is collapsed
            // whether or not a list was there.
            if (PromotionList != null)
            {
                PromotionList.Clear();
            }

            HidePromotionControl();
        }

        /// <summary>
        /// Отобразить упущенную выгоду.
        /// </summary>
        /// <param name="cheque">Данные о чеке.</param>
        public void DisplaySkipProfitPromotion(ARMCasher.BusinessObjects.CHEQUE cheque)
        {
            // Without a list there is nothing to add up and no message is shown.
            if (PromotionList == null)
            {
                return;
            }

            // Cheques whose ID_TABLE_DATA_DOCUMENT_BASE is 2, 8 or 45 get no lost-profit message
            // at all.
            if (cheque.ID_TABLE_DATA_DOCUMENT_BASE == 2
                || cheque.ID_TABLE_DATA_DOCUMENT_BASE == 8
                || cheque.ID_TABLE_DATA_DOCUMENT_BASE == 45
                )
            {
                return;
            }

            // Adds up the lost profit over tracked promotions whose cheque item is still in the
            // cheque; promotions for items no longer present, and items with no
            // PROFIT_CHEQUE_ITEM, add nothing.
            var skipProfit = 0m;
            foreach (var p in PromotionList)
            {
                var cheuqeItem = cheque.CHEQUE_ITEMS.Find(x => x.ID_CHEQUE_ITEM_GLOBAL == p.ID_CHEQUE_ITEM_GLOBAL);
                if (cheuqeItem != null)
                {
                    if (cheuqeItem.PROFIT_CHEQUE_ITEM != null)
                    {
                        // Each item's own profit object computes its share from the item, its
                        // promotion and the item's current QUANTITY.
                        skipProfit += cheuqeItem.PROFIT_CHEQUE_ITEM.GetSkipProfit(cheuqeItem, p, cheuqeItem.QUANTITY);
                    }
                }
            }

            // A positive total is always shown when SKIP_PROFIT_CHECK_TYPE is 1; under any other
            // setting it must reach at least 1. Example: 0.5 is shown only with type 1, while 1.25
            // is shown with either setting, and 0 or less is never shown.
            if (skipProfit > 0 && 
                (new ContractorAttributesCache(cacheManager).GetCache().SKIP_PROFIT_CHECK_TYPE == 1
                || skipProfit >= 1))
            {
                // The total is formatted with two decimal places in the current culture.
                UtilsArm.ShowMessageInformationOK(string.Format("Ваша упущенная выгода составила {0:F2} баллов", skipProfit));
            }
        }
        #endregion

        /// <summary>
        /// Создает быстрые клавиши.
        /// </summary>
        protected void CreateShortcuts()
        {
            // CASHER-4821: Форма "Продажа": Заполнение горячих клавиш для элеменов с шорткатами.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None,
                                                                                    Keys.F2,
                                                                                    new Tuple<string, string>
                                                                                        ("Подбор товара",
                                                                                         AppConfigurator.IsGardeliaLic ? "Подбор товара" : "Подб.тов."),
                                                                                    Style));
            // Each item pairs a modifier (Keys.None for a bare function key) with a key and a
            // caption. Captions given as a Tuple carry a full text and a short one; most short
            // texts are further abbreviated unless IsGardeliaLic is set, so both licence layouts
            // are covered by one call.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None,
                                                                                    Keys.F3,
                                                                                    new Tuple<string, string>
                                                                                        ("Разукомплектация",
                                                                                         AppConfigurator.IsGardeliaLic ? "Разукомплектация" : "Разукомпл."),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None,
                                                                                    Keys.F4,
                                                                                    new Tuple<string, string>
                                                                                        ("Электронный чек",
                                                                                         AppConfigurator.IsGardeliaLic ? "Эл. чек" : "Эл.чек"),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None,
                                                                                    Keys.F5,
                                                                                    new Tuple<string, string>
                                                                                        ("Количество",
                                                                                         "Кол-во"),
                                                                                    Style));
            // Short captions such as "Возврат" are given as a single string rather than a
            // full/short pair.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None,
                                                                                    Keys.F6,
                                                                                    "Возврат",
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None,
                                                                                    Keys.F7,
                                                                                    "Акции",
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None,
                                                                                    Keys.F8,
                                                                                    "Удалить",
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None,
                                                                                    Keys.F9,
                                                                                    "Чек",
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None,
                                                                                    Keys.F11,
                                                                                    new Tuple<string, string>
                                                                                        ("Наличные",
                                                                                         AppConfigurator.IsGardeliaLic ? "Наличные" : "Нал."),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None,
                                                                                    Keys.F12,
                                                                                    new Tuple<string, string>
                                                                                        ("Смена пользователя",
                                                                                         AppConfigurator.IsGardeliaLic ? "Смена пользователя" : "См.польз."),
                                                                                    Style));


            
            // The Shift+F1 to Shift+F8 group is always added, independent of configuration flags.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift,
                                                                                    Keys.F1,
                                                                                    new Tuple<string, string>
                                                                                    ("Внесение",
                                                                                     AppConfigurator.IsGardeliaLic ? "Внесение" : "Внес."),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift,
                                                                                    Keys.F2,
                                                                                    new Tuple<string, string>
                                                                                    ("Изъятие",
                                                                                     AppConfigurator.IsGardeliaLic ? "Изъятие" : "Изъят."),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift,
                                                                                    Keys.F3,
                                                                                    new Tuple<string, string>
                                                                                    ("Денежный ящик",
                                                                                     AppConfigurator.IsGardeliaLic ? "Ден. ящ." : "Ден.ящ."),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift,
                                                                                    Keys.F4,
                                                                                    new Tuple<string, string>
                                                                                        ("Синхронизация",
                                                                                         "Синх."),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift,
                                                                                    Keys.F5,
                                                                                    new Tuple<string, string>
                                                                                    ("Отложенный чек",
                                                                                     AppConfigurator.IsGardeliaLic ? "Отл. чек" : "Отл.чек"),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift,
                                                                                    Keys.F6,
                                                                                    new Tuple<string, string>
                                                                                    ("Заказы интернет магазин",
                                                                                     AppConfigurator.IsGardeliaLic ? "Заказы инт.маг." : "Зак.инт.маг."),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift,
                                                                                    Keys.F7,
                                                                                    new Tuple<string, string>
                                                                                    ("Удаление скидок",
                                                                                     AppConfigurator.IsGardeliaLic ? "Удал.скидок" : "Уд.скид."),
                                                                                    Style));
            // Verbatim strings with doubled quotes put literal quote marks around "Ввод КИЗ" in
            // both captions.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift,
                                                                                    Keys.F8,
                                                                                    new Tuple<string, string>
                                                                                    (@"Отменить ""Ввод КИЗ""",
                                                                                     @"Отм.""Ввод КИЗ"""),
                                                                                    Style));

            // The card report, card day closing and acquiring payment hints on Shift+F9 to
            // Shift+F11 appear when any one of the three acquiring flags is on.
            if (AppConfigurator.EnableAcquiringSber || AppConfigurator.EnableAcquiringMKB || AppConfigurator.EnableAcquiringIngenico)
            {
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift,
                                                                                        Keys.F9,
                                                                                        new Tuple<string, string>
                                                                                            ("Текущий  отчет по картам",
                                                                                             AppConfigurator.IsGardeliaLic ? "Тек. отчет по картам" : "Тек.отчет по карт."),
                                                                                        Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift,
                                                                                        Keys.F10,
                                                                                        new Tuple<string, string>
                                                                                            ("Закрытие дня по картам",
                                                                                             AppConfigurator.IsGardeliaLic ? "Закр. дня по картам" : "Закр.дня по карт."),
                                                                                        Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Shift,
                                                                                        Keys.F11,
                                                                                        new Tuple<string, string>
                                                                                            ("Оплата эквайринг",
                                                                                             AppConfigurator.IsGardeliaLic ? "Оплата эквайринг" : "Эквайр."),
                                                                                        Style));
            }

            #pragma warning disable 0618
            // Подсказка о браке
            if (GoodsDefectConfig.IsNeedCheck)
            {
                // The goods-defect hint is kept in shortcutGoodsDefect rather than added
                // anonymously, so it stays reachable after this method; it starts hidden.
                shortcutGoodsDefect = new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                      Keys.B,
                                                                                      new Tuple<string, string>
                                                                                            ("Информация о браке",
                                                                                             "Инф. о браке"),
                                                                                      Style);
                stpMain.Items.Add(shortcutGoodsDefect);
                // Visible is set after the item is in stpMain, so the panel holds the item from
                // the start but does not show it.
                shortcutGoodsDefect.Visible = false;

                grdChequeItems.DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(WarnGoodsDefectCellFormatting);
            }
            #pragma warning restore 0618

            // Ctrl+L, Ctrl+G and Alt+L depend on two flags: with both on, Ctrl+L covers
            // categorical groups and loto together; with only categorical groups it covers groups
            // alone; with neither flag none of the three hints is added.
            if (AppConfigurator.WorkWithCategoricalGroups && AppConfigurator.EnableLotoCard)
            {
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                        Keys.L,
                                                                                        new Tuple<string, string>
                                                                                            ("Категорийные группы и ЛОТО",
                                                                                             "КГР/ЛОТО"),
                                                                                        Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                        Keys.G,
                                                                                        new Tuple<string, string>
                                                                                        ("Справочник категорийных групп",
                                                                                         "Спр.КГР"),
                                                                                        Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Alt,
                                                                                        Keys.L,
                                                                                        "Бонусы кассиру",
                                                                                        Style));
            }
            else if (AppConfigurator.WorkWithCategoricalGroups)
            {
                // Same keys as the branch above, only the Ctrl+L caption drops the loto part.
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                        Keys.L,
                                                                                        new Tuple<string, string>
                                                                                            ("Категорийные группы",
                                                                                             "КГР"),
                                                                                        Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                        Keys.G,
                                                                                        new Tuple<string, string>
                                                                                        ("Справочник категорийных групп",
                                                                                         "Спр.КГР"),
                                                                                        Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Alt,
                                                                                        Keys.L,
                                                                                        "Бонусы кассиру",
                                                                                        Style));
            }
            else if (AppConfigurator.EnableLotoCard)
            {
                // With only loto cards on, the LOTO key moves to Shift+L under the Gardelia licence
                // and stays on Ctrl+L otherwise.
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(
                                    AppConfigurator.IsGardeliaLic ? Keys.Shift : Keys.Control,
                                    Keys.L,
                                    "ЛОТО",
                                    Style));
            }

            // Ctrl+F4 (current settlement state) is always added; only its short caption depends
            // on IsGardeliaLic.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.F4,
                                                                                    new Tuple<string, string>
                                                                                        ("Текущее состояние расчетов",
                                                                                         AppConfigurator.IsGardeliaLic ? "Текущее состояние расчётов" : "Тек.сост.расч."),
                                                                                    Style));
            // The advance receipt hints on Ctrl+F5 and Ctrl+F6 are shown only without the Gardelia
            // licence.
            if (!AppConfigurator.IsGardeliaLic)
            {
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                        Keys.F5,
                                                                                        new Tuple<string, string>
                                                                                            ("Авансовый чек",
                                                                                             "Аванс.чек"),
                                                                                        Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                        Keys.F6,
                                                                                        new Tuple<string, string>
                                                                                           ("Применить авансовый чек",
                                                                                            "Применить аванс. чек"),
                                                                                        Style));
            }

            // Ctrl+F7 to Ctrl+F11 (discount cards, clearing the cheque, reserving, X report, extra
            // payments) are added under every configuration.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.F7,
                                                                                    new Tuple<string, string>
                                                                                        ("Дисконтные карты",
                                                                                         AppConfigurator.IsGardeliaLic ? "Диск. карты" : "Дис.карты"),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.F8,
                                                                                    new Tuple<string, string>
                                                                                        ("Очистка чека",
                                                                                         AppConfigurator.IsGardeliaLic ? "Очистка чека" : "Оч.чека"),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.F9,
                                                                                    new Tuple<string, string>
                                                                                        ("Зарезервировать",
                                                                                         AppConfigurator.IsGardeliaLic ? "Зарезервировать" : "Зарзрв."),
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.F10,
                                                                                    "X отчет",
                                                                                    Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.F11,
                                                                                    new Tuple<string, string>
                                                                                        ("Добавочные платежи",
                                                                                         AppConfigurator.IsGardeliaLic ? "Добавить платежи" : "Доб.пл."),
                                                                                    Style));

            // Under the Gardelia licence the electronic prescription is on Ctrl+F; otherwise it is
            // on Ctrl+E, next to the preferential prescription on Ctrl+R and cancelling on Ctrl+Z.
            // Ctrl+U has a different caption in each branch.
            if (AppConfigurator.IsGardeliaLic)
            {
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.I,
                                                                                    new Tuple<string, string>
                                                                                        ("Активация карты",
                                                                                         AppConfigurator.IsGardeliaLic ? "Активация карты" : "Акт.карты"),
                                                                                    Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.U,
                                                                                    new Tuple<string, string>
                                                                                        ("Замена/восстановление карты",
                                                                                         "Замена/восстановление карты"),
                                                                                    Style));
                // Ctrl+F12 is likewise added only in this branch.
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.F12,
                                                                                    "Заработок",
                                                                                    Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.F,
                                                                                    new Tuple<string, string>
                                                                                        ("Электронный рецепт",
                                                                                         "Эл.рец."),
                                                                                    Style));
            }
            else
            {
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.U,
                                                                                    new Tuple<string, string>
                                                                                        ("Выдача/Замена/Восстановление карты",
                                                                                         "Выд./Зам.карты"),
                                                                                    Style));

                // Ctrl+R for the preferential prescription exists only when IsGardeliaLic is off.
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.R,
                                                                                    new Tuple<string, string>
                                                                                        ("Льготный рецепт",
                                                                                         AppConfigurator.IsGardeliaLic ? "Льготный рецепт" : "Льг.рец."),
                                                                                    Style));

                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.E,
                                                                                    new Tuple<string, string>
                                                                                        ("Электронный рецепт",
                                                                                         "Эл.рец."),
                                                                                    Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Control,
                                                                                    Keys.Z,
                                                                                    new Tuple<string, string>
                                                                                        ("Отмена электронного рецепта",
                                                                                         "Отм.эл.рец."),
                                                                                    Style));
            }

            // Alt+F2 and Alt+F3 (the prescription list) are shown only when EnableCALROREX is set.
            if (AppConfigurator.EnableCALROREX)
            {
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Alt,
                                                                        Keys.F2,
                                                                        "ДЛС",
                                                                        Style));
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Alt,
                                                    Keys.F3,
                                                    "Список рецептов",
                                                    Style));
            }

            // Alt+F5 (cheque list) and Alt+F6 (failed cheques) are always added.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Alt,
                                                                            Keys.F5,
                                                                            "Список чеков",
                                                                            Style));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Alt,
                                                                                    Keys.F6,
                                                                                    "Сбойные чеки",
                                                                                    Style));
            // The voice-search hint is gated by AppConfigManager, not by AppConfigurator like the
            // other flags in this method.
            if (AppConfigManager.EnableVoiceSearch)
            {
                stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Alt,
                                                                                    Keys.F7,
                                                                                    "Голосовой поиск",
                                                                                    Style));
            }
            // Alt+F8 for confirming an electronic prescription is added under every configuration,
            // unlike the other prescription keys above.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Alt,
                                                                                    Keys.F8,
                                                                                    new Tuple<string, string>
                                                                                        ("Подтвердить электронный рецепт",
                                                                                         "Подт.эл.рец."),
                                                                                    Style));
            // This cell formatter is attached on every call, with no flag, in addition to the
            // defect formatter when that one is enabled; both run on the same CellFormatting
            // event.
            grdChequeItems.DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(RetailRecipeStateCellFormatting); 
            // Alt+F10 (Z report) is the last hint added by this method.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.Alt,
                                                                                    Keys.F10,
                                                                                    "Z отчет",
                                                                                    Style)); 

        }

        /// <summary>
        /// Sets the user label from SecurityContextEx.USER_NAME on the UI thread, so it can be
        /// called from a worker thread.
        /// </summary>
        public void UpdateCurrentUser()
        {
                // Invoke runs the lambda synchronously on the form's thread and needs the form's
                // window handle to exist.
                this.Invoke(new Action(() =>
                {
                    labelCurrentUser.Text = SecurityContextEx.USER_NAME;
                }));
        }

        /// <summary>
        /// Event-handler form of the bonus update, so it can be subscribed to an EventHandler
        /// event.
        /// </summary>
        public void UpdateBonusCurrentUser(object sender, EventArgs e)
        {
            // Passes the current DBUtils.IsOnline value to the overload of the same name that
            // takes that flag.
            UpdateBonusCurrentUser(DBUtils.IsOnline);
        }
    }
}
