/*
 * Presents a goods link as a table-editor row whose editable value is a VAT rate, kept as a
 * nullable number and also exposed as three rate flags that each read or write that same number.
 */
using System;

using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur {
    public class DigitalInvoiceItemGoodsVat : ITableEditorItem {
        public DigitalInvoiceItemGoodsVat() {
        }

        public DigitalInvoiceItemGoodsVat(DigitalInvoiceItemGoodsLink link) {
            this.link = link;
            // Rounds to a whole percent, e.g. 9.6 becomes 10, so the exact flag comparisons below
            // can match.
            vat = Math.Round(link.InvoiceItemVatRate, 0);
        }

        private readonly DigitalInvoiceItemGoodsLink link;

        private decimal? vat;

        public DigitalInvoiceItemGoodsLink Link => link;

        public decimal? Vat {
            get => vat;
            set => vat = value;
        }

        public string Goods {
            get => link.InvoiceItem.Goods;
            // Writes are discarded; the value always comes from the linked item.
            set { }
        }

        public string Producer {
            get => link.InvoiceItem.Manufacturer;
            set { }
        }

        public bool VAT0 {
            get => vat.HasValue && vat.Value == 0;
            // Setting true picks this rate; setting false clears the rate to null even if another
            // rate was chosen.
            set => vat = value ? 0 : (decimal?)null;
        }

        public bool VAT10 {
            get => vat.HasValue && vat.Value == 10;
            set => vat = value ? 10 : (decimal?)null;
        }

        public bool VAT18 {
            get => vat.HasValue && vat.Value == 18;
            set => vat = value ? 18 : (decimal?)null;
        }
    }
}
