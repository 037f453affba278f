using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.Client.XmlLoader.Saratov;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Selroro;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur.Validation
{
    /// <summary>
    /// Only Saratov and Selroro items are checked. Any other item type never warns.
    /// </summary>
    public class EmptyGosContractGoodsValidationWarning : BaseValidationWarning
    {
        public EmptyGosContractGoodsValidationWarning(IDigitalInvoiceItem digitalInvoiceItem)
        {
            if (digitalInvoiceItem is SaratovInvoiceItem)
            {
                var item = (SaratovInvoiceItem)digitalInvoiceItem;
                // A Saratov item warns on an empty id, and the message lists the goods details so
                // the user can find the row.
                if (item.IdGoscontractGoods == Guid.Empty)
                {
                    var goodsCode = item.GoodsCode;
                    var goods = item.Goods;
                    var manufacturer = item.Manufacturer;
                    var country = item.Country;
                    var supplierPrice = item.SupplierPrice;
                    var goscontractCode = item.GoscontractCode;

                    _message = SysMessage.GetMessage("DIGITAL_INVOICE_EMPTY_GOS_CONTRACT_GOODS_VALIDATION_FOR_SARATOV",
                        goodsCode, goods, manufacturer, country, supplierPrice, goscontractCode);
                }
            }
            else if (digitalInvoiceItem is SelroroInvoiceItem)
            {
                var item = (SelroroInvoiceItem)digitalInvoiceItem;
                // A Selroro item warns only when the id was set to Guid.Empty. A null id means
                // not applicable and stays silent.
                if (item.IdGoscontractGoods != null && item.IdGoscontractGoods == Guid.Empty)
                    _message = SysMessage.GetMessage("DIGITAL_INVOICE_EMPTY_GOS_CONTRACT_GOODS_VALIDATION_FOR_SELRORO");
            }
        }
    }
}
