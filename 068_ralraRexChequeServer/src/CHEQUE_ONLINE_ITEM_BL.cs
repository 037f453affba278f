using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;

namespace ralraRex.Cheque.Server
{
    /// <summary>
    /// коллекция методов для работы с элементами чека на сервере
    /// </summary>
    public class CHEQUE_ONLINE_ITEM_BL : MultiServerBL
    {
        /// <summary>
        /// BL для загрузки чеков, если мы выходим за пределы ТС
        /// </summary>
        private readonly ConnectionStateSqlLoader<CHEQUE_ONLINE_ITEM> _chequeItemLoader;
        /// <summary>
        /// Для загрузки скидок в чеке
        /// </summary>
        private readonly ConnectionStateSqlLoader<DISCOUNT2_MAKE_ITEM> _discount2MakeItemLoader;
        /// <summary>
        /// Для загрузки источников предоплат в чеке
        /// </summary>
        private readonly ConnectionStateSqlLoader<PrepaymentSource> _prepaymentSourceLoader;
        /// <summary>
        /// Для загрузки KIZ'ов
        /// </summary>
        private readonly ConnectionStateSqlLoader<KizItem> _chequeItemKizListLoader;

        public CHEQUE_ONLINE_ITEM_BL()
            : base()
        {
            _chequeItemLoader = new ConnectionStateSqlLoader<CHEQUE_ONLINE_ITEM>();
            _discount2MakeItemLoader = new ConnectionStateSqlLoader<DISCOUNT2_MAKE_ITEM>();
            _prepaymentSourceLoader = new ConnectionStateSqlLoader<PrepaymentSource>();
            _chequeItemKizListLoader = new ConnectionStateSqlLoader<KizItem>(nameof(KizItem));
        }

        /// <summary>
        /// Загружает список всех Items по списку id чеков 
        /// </summary>
        /// групировка идет лишь для представления (способ упаковать в XML как надо посмотреть)
        /// <returns></returns>
        public Dictionary<Guid, List<CHEQUE_ONLINE_ITEM>> ListChequeItem(List<Guid> idsCheque)
        {
            XmlDocument document = new XmlDocument();
            XmlNode nodeRoot = document.AddNode("XML");

            foreach (var item in idsCheque)
            {
                nodeRoot.AddNode("I", item);
            }

            SqlCommand command = new SqlCommand("USP_CHEQUE_ITEMS_LIST") { CommandType = CommandType.StoredProcedure };
            command.Parameters.Add(new SqlParameter
            {
                SqlDbType = SqlDbType.NText,
                Direction = ParameterDirection.Input,
                Value = document.InnerXml,
                ParameterName = "@XMLPARAM",
            });

            // The procedure must return five tables in this order: items, discounts, prepayment
            // destinations, prepayment sources and markings. Fewer tables make the indexing below
            // throw.
            using (var ds = RunSqlCommand(ref command))
            {
                var itemsList = _chequeItemLoader.ListIgnoreRecalc(ds.Tables[0]);
                var discount2MakeItemList = _discount2MakeItemLoader.List(ds.Tables[1]);
                // Таблица из запроса, соответствующая получателю предоплаты  
                var prepaymentSourceList = _prepaymentSourceLoader.List(ds.Tables[2]);
                // Таблица соответствующая источнику предоплаты
                var prepaymentSourceList2 = _prepaymentSourceLoader.List(ds.Tables[3]);
                // Таблица соответствующая Кизам
                var kizList = _chequeItemKizListLoader.List(ds.Tables[4]);
                // все CHEQUE_ONLINE_ITEM
                var resultItemList =
                    itemsList
                        .GroupBy(k => k.ID_CHEQUE_ITEM_GLOBAL) // по какой-то причине иногда прилетают дубликаты
                        .ToDictionary(g => g.Key, g => g.First());

                // ОБРАБОТКА СКИДОК - Начало 
                foreach (var discount2MakeItem in discount2MakeItemList)
                {
                    if (resultItemList.ContainsKey(discount2MakeItem.ID_CHEQUE_ITEM_GLOBAL))
                    {
                        resultItemList[discount2MakeItem.ID_CHEQUE_ITEM_GLOBAL].Discount2MakeItemList.Add(discount2MakeItem);
                    }
                }
                // ОБРАБОТКА СКИДОК - Конец 

                // ОБРАБОТКА Кизов - Начало 
                foreach (var kizItem in kizList)
                {
                    if (resultItemList.ContainsKey(kizItem.ID_DOCUMENT_ITEM))
                    {
                        resultItemList[kizItem.ID_DOCUMENT_ITEM].Add(kizItem);
                    }
                }
                // ОБРАБОТКА Кизов - Конец 

                // ОБРАБОТКА ЗАКУПОЧНЫХ ЦЕН - Начало 
                Decimal LOT_PRICE_VAT_discount2Summ;
                bool hasAtLeastOneDisablePrintDiscount2;
                // Перебираем позиции для того, чтобы подставить закупочные цены
                // А также для того, чтобы пересчитать закупочную цену, если есть временная скидка (DISABLE_PRINT_DISCOUNT_TEXT).
                foreach (var item in itemsList)
                {
                    LOT_PRICE_VAT_discount2Summ = 0;

                    // Проверим наличие скидки с признаком DISABLE_PRINT_DISCOUNT_TEXT
                    hasAtLeastOneDisablePrintDiscount2 = false;
                    // Перебираем все Discount2MakeItem этой позиции для того, чтобы подсчитать, какова сумма всех скидок
                    foreach (var discount2MakeItem in item.Discount2MakeItemList)
                    {
                        // Если есть скидка DISABLE_PRINT_DISCOUNT_TEXT, то мы не будем печатать скидку, но закупочная цена будет пересчитана
                        if (discount2MakeItem.DISABLE_PRINT_DISCOUNT_TEXT)
                        {
                            hasAtLeastOneDisablePrintDiscount2 = true;
                        }
                        else
                        {
                            LOT_PRICE_VAT_discount2Summ += discount2MakeItem.AMOUNT;
                        }
                    }

                    // Пересчитываем цену, если есть данный признак
                    if (item.QUANTITY > 0)
                    {
                        if (hasAtLeastOneDisablePrintDiscount2)
                        {
                            item.LOT_PRICE_VAT = (item.SUMM + LOT_PRICE_VAT_discount2Summ) / item.QUANTITY;
                        }
                    }
                    else
                    {
                        Logger.Error(
                            $"Ошибка, в чеке '{item.ID_CHEQUE_GLOBAL}' есть позиция с нулевым количеством товара "
                        );
                    }
                }
                // ОБРАБОТКА ЗАКУПОЧНЫХ ЦЕН - Конец

                // ОБРАБОТКА ЭВАКУАЦИИ СУММ ПРЕДОПЛАТ - Начало 
                foreach (var pre in prepaymentSourceList)
                {
                    if (resultItemList.ContainsKey(pre.PrepaymentItemDestination))
                    {
                        resultItemList[pre.PrepaymentItemDestination].PREPAYMENTSOURCE = pre;
                    }
                }

                // Several source records for one item are summed into the first stored record,
                // which is mutated in place. A stored record with Summ 0 is replaced instead of
                // added to.
                foreach (var pre in prepaymentSourceList2)
                {
                    if (resultItemList.ContainsKey(pre.PrepaymentItemSource))
                    {
                        var item = resultItemList[pre.PrepaymentItemSource];
                        if (item.PREPAYMENTDEST == null || item.PREPAYMENTDEST.Summ == 0)
                        {
                            item.PREPAYMENTDEST = pre;
                        }
                        else
                        {
                            item.PREPAYMENTDEST.Summ += pre.Summ;
                        }
                    }
                }
                // ОБРАБОТКА ЭВАКУАЦИИ СУММ ПРЕДОПЛАТ - Конец 

                command.Dispose();

                // ИТОГОВАЯ ОБРАБОТКА
                return resultItemList.Values.GroupBy(u => u.ID_CHEQUE_GLOBAL)
                                .ToDictionary(g => g.Key, g => g.ToList());
            }
        }
    }
}
