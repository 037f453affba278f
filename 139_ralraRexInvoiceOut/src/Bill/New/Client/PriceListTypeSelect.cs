using System;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.PriceList.PriceListType.BusinessObjects;
using ralraRex.PriceList.PriceListType.Server;

namespace ralraRex.InvoiceOut.Bill.New.Client
{
    /// <summary>
    /// Прайс-листы типов.
    /// </summary>
    public class PriceListTypeSelect : MetaPluginDictionarySelectControl
    {
        // Бизнес логика прайс-листов типов.
        private PRICE_LIST_TYPE_BL bl;
        // Прайс-лист типа.
        private PRICE_LIST_TYPE priceListType;
        // Кэш цен лотов
        private Dictionary<string, LotPrice> lotPrice = new Dictionary<string, LotPrice>();
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        public PriceListTypeSelect()
        {
            // The designer creates the control without a database, so the business logic is built
            // only at run time; at design time bl stays null.
            if (!Utils.IsDesignMode(this))
            {
                bl = new PRICE_LIST_TYPE_BL();
            }
        }

        /// <summary>
        /// Мнемокод плагина выборки.
        /// </summary>
        public override string PluginMnemocode
        {
            get { return "PRICE_LIST_TYPE"; }
            set { }
        }

        /// <summary>
        /// Прайс-лист типа.
        /// </summary>
        public PRICE_LIST_TYPE PriceListType
        {
            get { return priceListType; }
        }

        /// <summary>
        /// Цена лота по прайс-листу типа.
        /// </summary>
        /// <param name="lot">ID лота.</param>
        /// <param name="priceDate">На дату цены.</param>
        /// <returns>Цена лота по прайс-листу типа.</returns>
        public LotPrice LotPrice(Guid lot, DateTime priceDate)
        {
            // No lookup is made for a dynamic price list, an empty lot, an unset date or when
            // nothing is selected; callers must handle null.
            if (Guid == Guid.Empty || priceListType == null || priceListType.IS_DYNAMIC || lot == Guid.Empty || priceDate == DateTime.MinValue)
            {
                return null;
            }

            // The key joins lot and date text, so the same lot on another date is cached
            // separately; the cache lives until the selected price list changes.
            var key = string.Format("{0}{1}", lot, priceDate);
            if (!lotPrice.ContainsKey(key))
            {
                var lp = bl.GetPrice(Guid, lot, priceDate);
                lotPrice.Add(key, lp);
            }

            return lotPrice[key];
        }

        /// <summary>
        /// Отмена выбора нового значения прайс-листа типа.
        /// </summary>
        /// <param name="value">Значение.</param>
        /// <returns>Отмена/не отмена.</returns>
        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            var currentPlt = priceListType;
            // The new price list is loaded before the base check so handlers run by the base can
            // already read PriceListType.
            priceListType = value == null || value.Guid == Guid.Empty ? null : bl.Load(value.Guid, false);

            var result = base.OnCancelValueChanging(value);
            // A cancelled change restores the previous price list so the property keeps matching
            // the displayed value.
            if (result)
            {
                priceListType = currentPlt;
            }

            if (!result)
            {
                // Only an accepted change clears the lot price cache, because cached prices belong
                // to the previous price list.
                lotPrice.Clear();
            }
            return result;
        }

        /// <summary>
        /// Событие перед открытием формы выборки плагина прайс-листа типа.
        /// </summary>
        public event EventHandler<PriceListTypeSelectBeforePluginShowCancelEventArgs> BeforePluginShow;

        /// <summary>
        /// Дополняем фильтр перед плагином.
        /// </summary>
        /// <returns>Результат выполнения метода.</returns>
        protected override bool OnBeforePluginShow()
        {
            // With no subscriber the plugin opens unfiltered.
            if (BeforePluginShow == null)
            {
                return true; // Продолжаем выполнять плагин без доп.фильтра.
            }

            var args = new PriceListTypeSelectBeforePluginShowCancelEventArgs();
            BeforePluginShow(this, args);
            if (args.Cancel)
            {
                return false;
            }

            // В плагин выборки добавляем фильтры перед его появлением.
            // Остаются только прайс-листы типов выбранного склада.
            if (args.IdStore > 0)
            {
                // The store ID is a long formatted as a number, so only digits reach the SQL text;
                // both parameters restrict to price lists linked to that store.
                PluginForm.Grid(0).SetParameterValue("@ADV_FILTER", string.Format(
                      "PLT.ID_PRICE_LIST_TYPE IN (SELECT ID_PRICE_LIST_TYPE FROM PRICE_LIST_TYPE_STORE PLTS WHERE PLTS.ID_STORE={0})"
                    , args.IdStore));
                PluginForm.Grid(0).SetParameterValue("@STORE_FILTER", string.Format(
                      "PLTS.ID_STORE={0}"
                    , args.IdStore));
            }

            return true;
        }
    }

    /// <summary>
    /// Аргументы события PriceListTypeSelect.BeforePluginShow.
    /// </summary>
    public class PriceListTypeSelectBeforePluginShowCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        private long _idStore;
        /// <summary>
        /// ID склада.
        /// </summary>
        public long IdStore
        {
            get { return _idStore; }
            set { _idStore = value; }
        }
    }
}
