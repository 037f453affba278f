using System.Collections.Generic;
using System.Xml;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.Invoice.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    /// <summary>
    /// Goods-code log of an imported invoice (system option GOODS_CODE_LOG_INVOICE): each line matched
    /// to goods is written to the goods-code log (INSERT_GOODS_CODE_LOG) with the supplier's code and
    /// name beside the catalogue's, in the LINK layout CustomGoodsConcur.SaveLinksLog writes, with the
    /// status of a one-time import.
    /// </summary>
    public class InvoiceCheck
    {
        private readonly GOODS_CODE_LOG_BL _goodsCodeLogBl = new GOODS_CODE_LOG_BL();

        public void Run(List<DigitalInvoiceItem2GoodsLink> concursion, long idSupplier)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            int count = 0;

            foreach (DigitalInvoiceItem2GoodsLink link in concursion)
            {
                // Lines left without goods are not imported and get no log row.
                if (link == null || link.IdGoods <= 0)
                {
                    continue;
                }

                XmlNode linkNode = Utils.AddNode(root, "LINK");
                Utils.AddNode(linkNode, "ID_CONTRACTOR", idSupplier);
                Utils.AddNode(linkNode, "ID_GOODS", link.IdGoods);
                Utils.AddNode(linkNode, "GOODS_CODE", link.GoodsCode);
                Utils.AddNode(linkNode, "GOODS_NAME", link.GoodsName);
                Utils.AddNode(linkNode, "INVOICE_NAME", link.DIGoodsName);
                Utils.AddNode(linkNode, "INVOICE_CODE", link.DIGoodsCode);
                Utils.AddNode(linkNode, "USER_ID", ralraRex.MetaData.Client.SecurityContextEx.ID_USER);
                Utils.AddNode(linkNode, "STATUS", GoodsCodeLinkStatusUtils.GetDescription(Import.GoodsCodeLinkStatus.OneTimeImport));
                Utils.AddNode(linkNode, "INVOICE_COUNTRY", link.DICountryName);
                Utils.AddNode(linkNode, "INVOICE_PRODUCER", link.DIManufacturerName);
                Utils.AddNode(linkNode, "INVOICE_BARCODE", link.DigitalInvoiceItem == null ? null : link.DigitalInvoiceItem.Barcode);
                count++;
            }

            if (count > 0)
            {
                _goodsCodeLogBl.Insert(doc.InnerXml);
            }
        }
    }
}
