/*
 * Holds one column's layout: visibility, display position and width. It copies this layout between
 * three places: a grid column (CreateFrom and Apply), XML child nodes (CreateFrom and Serialize),
 * and a built-in default table keyed by column. The XML tag names used for reading match those
 * used for writing.
 */
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    internal class CustomConcurFormGridGoodsColumnSetting
    {
        private bool _visible;
        private int _index;
        private int _width;

        public CustomConcurFormGridGoodsColumnSetting(bool visible, int index, int width)
        {
            _visible = visible;
            _index = index;
            _width = width;
        }

        public CustomConcurFormGridGoodsColumnSetting() : this(false, -1, 0)
        {
            
        }

        public bool Visible
        {
            get => _visible;
            set => _visible = value;
        }

        public int Index
        {
            get => _index;
            set => _index = value;
        }

        public int Width
        {
            get => _width;
            set => _width = value;
        }

        /// <summary>
        /// DisplayIndex must be a valid position within the grid's current column count. For that
        /// reason the manager calls this only after every column has been added.
        /// </summary>
        public void Apply(DataGridViewColumn col)
        {
            col.Visible = Visible;
            col.DisplayIndex = Index;
            col.Width = Width;
        }

        /// <summary>
        /// Default indices 0–16 put the trust flag first, then invoice-item columns 1–8, then
        /// matched-goods columns 9–16. In compact view the matched-goods columns are dropped, so
        /// the indices left (0–8) are still contiguous. Widths are 50 for checkboxes, 80 for codes
        /// and numbers, and 200 for names, producers and countries.
        /// </summary>
        public static CustomConcurFormGridGoodsColumnSetting Default(CustomConcurFormGridGoodsColumn column)
        {
            switch (column)
            {
                case CustomConcurFormGridGoodsColumn.TrustSupplierGoodsInfo:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 0, 50);
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCode:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 1, 80);
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsBarcode:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 2, 80);
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsName:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 3, 200);
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsProducer:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 4, 200);
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsCountry:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 5, 200);
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsImportant:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 6, 50);
                case CustomConcurFormGridGoodsColumn.InvoiceItemGoodsRegisterPrice:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 7, 80);
                case CustomConcurFormGridGoodsColumn.InvoiceItemVatRate:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 8, 80);
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsCode:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 9, 80);
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsBarcode:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 10, 80);
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsName:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 11, 200);
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsProducer:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 12, 200);
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsCountry:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 13, 200);
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsImportant:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 14, 50);
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsRegisterPrice:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 15, 80);
                case CustomConcurFormGridGoodsColumn.ConcuredGoodsVatRate:
                    return new CustomConcurFormGridGoodsColumnSetting(true, 16, 80);
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(column));
            }
        }

        /// <summary>
        /// Reads the same three child tags that Serialize writes, so a renamed tag must change in
        /// both places.
        /// </summary>
        public static CustomConcurFormGridGoodsColumnSetting CreateFrom(XmlNode parent)
        {
            var index = Utils.GetInt(parent, "Index");
            var visible = Utils.GetBool(parent, "Visible");
            var width = Utils.GetInt(parent, "Width");
            return new CustomConcurFormGridGoodsColumnSetting(visible, index, width);
        }

        public void Serialize(XmlNode parent)
        {
            // Index and Width are written as long, and CreateFrom reads them back with
            // Utils.GetInt.
            Utils.AddNode(parent, "Index", (long)Index);
            Utils.AddNode(parent, "Visible", Visible);
            Utils.AddNode(parent, "Width", (long)Width);
        }

        /// <summary>
        /// Uses DisplayIndex rather than the column's position in the collection, so a column the
        /// user dragged keeps its new position when saved.
        /// </summary>
        public static CustomConcurFormGridGoodsColumnSetting CreateFrom(DataGridViewColumn col)
        {
            var index = col.DisplayIndex;
            var visible = col.Visible;
            var width = col.Width;
            return new CustomConcurFormGridGoodsColumnSetting(visible, index, width);
        }
    }
}
