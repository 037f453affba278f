using System;
using System.Collections.Generic;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.InterfirmMoving.Client
{
    /// <summary>
    /// Строка перемещения между юр. лицами для контролей поставщика (как MovementSupplierDataCheckItem
    /// перемещения, 149): значения читаются из строки при каждом обращении. Чего строка не несёт
    /// (цены производителя и реестра, надбавки, фасовка, госконтракт, поставщик, КИЗ-происхождение),
    /// то бросает NotSupportedException, как и окружение InterfirmMovementSupplierDataCheckEnvironment;
    /// контроль, который это читает, становится предупреждением.
    /// </summary>
    [SupplierDataCheckAttribute(TypeSupplierDataCheck.Vat)]
    [SupplierDataCheckAttribute(TypeSupplierDataCheck.Code)]
    public class InterfirmMovementSupplierDataCheckItem : ISupplierDataCheckItem
    {
        private readonly INTERFIRM_MOVING_ITEM _item;

        public InterfirmMovementSupplierDataCheckItem(INTERFIRM_MOVING_ITEM item)
        {
            _item = item;
        }

        public long IdGoods => _item.ID_GOODS;

        /// <summary>
        /// Ставка НДС поставщика строки; НДС учитывается, когда она не нулевая.
        /// </summary>
        public decimal SupplierVat => _item.VAT_PERCENT_SUPPLIER;

        public bool SupplierUseVat => _item.VAT_PERCENT_SUPPLIER != 0;

        public decimal SupplierPriceVat => _item.PRICE_SUPPLIER;

        public decimal SupplierPriceNoVat => _item.PRICE_SUPPLIER - _item.VAT_SUPPLIER_PER_UNIT;

        public decimal RetailPriceVat => _item.PVAT_RETAIL_PER_UNIT;

        public decimal RetailVat => _item.VAT_PERCENT_RETAIL;

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.BestBefore)]
        public DateTime BestBefore => _item.BEST_BEFORE;

        public string SeriesNumber => _item.SERIES_NUMBER;

        public Guid IdLotGlobal => _item.ID_LOT_GLOBAL;

        public bool IsKiz => _item.IS_KIZ;

        public Guid IdItemGlobal => _item.ID_INTERFIRM_MOVING_ITEM_GLOBAL;

        /// <summary>
        /// Розничная цена строки берётся с НДС, как её хранит перемещение.
        /// </summary>
        public bool PricingUseRetailVat => true;

        public decimal ProducerPrice => throw Unsupported(nameof(ProducerPrice));

        public decimal RegisterPrice => throw Unsupported(nameof(RegisterPrice));

        public decimal RetailAdprice => throw Unsupported(nameof(RetailAdprice));

        public decimal SupplierAdprice => throw Unsupported(nameof(SupplierAdprice));

        public int Numerator => throw Unsupported(nameof(Numerator));

        public int Denominator => throw Unsupported(nameof(Denominator));

        public Guid IdGosContractGoods => throw Unsupported(nameof(IdGosContractGoods));

        public string GTIN => throw Unsupported(nameof(GTIN));

        public IEnumerable<KizItem> KizOrigin => throw Unsupported(nameof(KizOrigin));

        public long IdSupplier => throw Unsupported(nameof(IdSupplier));

        private static NotSupportedException Unsupported(string property)
        {
            return new NotSupportedException(nameof(InterfirmMovementSupplierDataCheckItem) + " doesn't support " + property + " property");
        }
    }
}
