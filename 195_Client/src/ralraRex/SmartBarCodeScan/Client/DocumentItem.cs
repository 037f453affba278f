using System;
using ralraRex.CommonEx.Series.New.BusinessObject;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.SmartBarCodeScan.Client.Enums;

namespace ralraRex.SmartBarCodeScan.Client
{
    /// <summary>
    /// Row of a received document checked against scans; the fact quantity is derived from the
    /// document quantity minus all discrepancies.
    /// </summary>
    public class DocumentItem : ISeriesItem
    {

        public DocumentItem()
        {
            Gtins = new List<string>();
            Barcodes = new List<string>();
            GtinsRunTime = new List<string>();
        }

        /// <summary>
        /// фактическое количество
        /// </summary>
        public decimal FACT_QTY
        {
            get
            {
                // E.g. quantity 10, shortfall 2, carrier waste 1, unloading breakage 0, surplus 1
                // gives 6.
                return QUANTITY - SHORTFALL_QTY - WASTE_QTY - BREAKAGE_QTY - OTHER_QTY;
            }
        }

        /// <summary>
        /// недостача
        /// </summary>
        public decimal SHORTFALL_QTY { get; set; }

        /// <summary>
        /// брак перевозчик
        /// </summary>
        public decimal WASTE_QTY { get; set; }

        /// <summary>
        /// брак место выгрузки
        /// </summary>
        public decimal BREAKAGE_QTY { get; set; }

        /// <summary>
        /// излишек
        /// </summary>
        public decimal OTHER_QTY { get; set; }

        public string BOX { get; set; }

        /// <summary>
        /// сквозной номер записи (коробки) в таблице для корректного обновления записей на сервере
        /// </summary>
        public int ID_TABLE { get; set; }

        /// <summary>
        /// Глобальный идентификатор документа
        /// </summary>
        public Guid ID_DOCUMENT_GLOBAL { get; set; }

        /// <summary>
        /// Глобальный идентификатор записи справочника номенклатуры
        /// </summary>
        public Guid ID_ITEM_GLOBAL { get; set; }

        /// <summary>
        /// Наименование номенклатуры
        /// </summary>
        public string GOODS_NAME { get; set; }

        /// <summary>
        /// количество
        /// </summary>
        public decimal QUANTITY { get; set; }

        /// <summary>
        /// Локальный идентификатор коэффициента пересчета
        /// </summary>
        public Int64 ID_SCALING_RATIO { get; set; }
        
        /// <summary>
        /// Наименование коэффициета пересчета
        /// </summary>
        public string SCALING_RATIO_NAME { get; set; }

        /// <summary>
        /// Локальный идентификатор производителя
        /// </summary>
        public Int64 ID_PRODUCER { get; set; }
        
        /// <summary>
        /// Наименование производителя
        /// </summary>
        public string PRODUCER_NAME { get; set; }

        /// <summary>
        /// Срок годности
        /// </summary>
        public DateTime? BEST_BEFORE { get; set; }

        public string GTIN { get; set; }

        /// <summary>
        /// Количество КИЗ
        /// </summary>
        public decimal KIZ_QUANTITY
        {
            // Throws if Kiz is null; the constructor does not create this list.
            get { return this.Kiz.Count; }
        }

        /// <summary>
        /// КИЗное правило
        /// </summary>
        public bool IS_KIZ { get; set; }

        /// <summary>
        /// КИЗы
        /// </summary>
        public List<KizItem> Kiz { get; set; }
        
        public string GOODS_CODE { get; set; }

        /// <summary>
        /// A marked item is Full only when nothing was deducted and the code count equals the
        /// quantity; an unmarked item is Full when nothing was deducted.
        /// </summary>
        public GoodsGroupIndexes GroupIndex
        {
            get
            {
                var output =FACT_QTY;
                if (IS_KIZ)
                {
                    if (QUANTITY == output)
                    {
                        if (this.Kiz.Count == QUANTITY)
                        {
                            return GoodsGroupIndexes.Full;
                        }
                        return GoodsGroupIndexes.KizNotFull;
                    }
                    return GoodsGroupIndexes.KizNotFull;
                }
                else
                {
                    if (QUANTITY == output)
                    {
                        return GoodsGroupIndexes.Full;
                    }
                    return GoodsGroupIndexes.KizzlessWithDiff;
                }
            }
        }

        /// <summary>
        /// локальный внутренний штрихкод
        /// </summary>
        public string INTERNAL_BARCODE { get; set; }

        /// <summary>
        /// Входящий номер документа
        /// </summary>
        public string INCOMING_NUMBER { get; set; }

        /// <summary>
        /// Номер документа
        /// </summary>
        public string DOC_NUMBER { get; set; }

        /// <summary>
        /// Срок годности
        /// </summary>
        public DateTime BestBefore
        {
            // An absent expiry date is shown as DateTime.MinValue.
            get
            {
                return BEST_BEFORE ?? DateTime.MinValue;
            }
            set
            {
                // DateTime.MinValue is stored back as no date, so the two forms round-trip.
                BEST_BEFORE = value != DateTime.MinValue ? (DateTime?)value : null;
            }
        }

        /// <summary>
        /// Дата производства
        /// </summary>
        public DateTime DateProduction { get; set; }

        /// <summary>
        /// Id номенклатуры
        /// </summary>
        public Int64 IdGoods { get; set; }

        /// <summary>
        /// Id серии
        /// </summary>
        public Int64 IdSeries { get; set; }

        /// <summary>
        /// Глобальный id серии
        /// </summary>
        public Guid IdSeriesGlobal { get; set; }

        /// <summary>
        /// Номер серии
        /// </summary>
        public string SeriesNumber { get; set; }

        /// <summary>
        /// Список GTIN
        /// </summary>
        public List<String> Gtins { get; set; }

        /// <summary>
        /// Список GTIN, полученных при сканировании
        /// </summary>
        public List<String> GtinsRunTime { get; set; }

        /// <summary>
        /// Список штрихкодов
        /// </summary>
        public List<String> Barcodes { get; set; }

        /// <summary>
        /// Штрихкоды для отображения
        /// </summary>
        public string INTERNAL_BARCODE_VISUAL { get; private set; }

        public string GTIN_VISUAL { get; private set; }

        /// <summary>
        /// Builds the displayed barcode text: the internal barcode plus all barcodes, without
        /// repeats, sorted, one per line. Returns true only when the text changed.
        /// </summary>
        public bool RefreshBarcodes()
        {
            string res;
            if ( Barcodes.Any() )
            {
                var newTable = new List<String>();
                if (!string.IsNullOrWhiteSpace(INTERNAL_BARCODE))
                {
                    newTable.Add(INTERNAL_BARCODE);
                }
                newTable.AddRange(Barcodes);
                res = string.Join(Environment.NewLine, newTable.Distinct().OrderBy(o => o));
            }
            else
            {
                // With no barcode list the internal barcode is shown as is, even if null or blank.
                res = INTERNAL_BARCODE;
            }
            
            // Ordinal-case comparison; a null previous value differs from any non-null text.
            if(String.Compare(INTERNAL_BARCODE_VISUAL, res, false) != 0)
            {
                INTERNAL_BARCODE_VISUAL = res;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as the barcode text, merging the main GTIN, the known list and the GTINs found
        /// during scanning.
        /// </summary>
        public bool RefreshGtins()
        {
            string res;
            if (Gtins.Any() || GtinsRunTime.Any())
            {
                var newTable = new List<String>();
                if (!string.IsNullOrWhiteSpace(GTIN))
                {
                    newTable.Add(GTIN);
                }
                newTable.AddRange(Gtins);
                newTable.AddRange(GtinsRunTime);
                res = string.Join(Environment.NewLine, newTable.Distinct().OrderBy(o => o));
            }
            else
            {
                res = GTIN;
            }

            if (String.Compare(GTIN_VISUAL, res, false) != 0)
            {
                GTIN_VISUAL = res;
                return true;
            }
            return false;
        }
    }
}
