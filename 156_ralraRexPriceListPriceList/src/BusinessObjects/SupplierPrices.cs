/*
 * Row holding a contractor, a price, a date and an integer; each property is mapped through a
 * DataProperty attribute to the lowercase column name it names.
 */
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.PriceList.PriceList.BusinessObjects
{
    public class SupplierPrices : ITableEditorItem
    {
        [DataProperty("contractor")]
        public string Contractor { get; set; }

        [DataProperty("price")]
        public decimal Price { get; set; }

        [DataProperty("srok")]
        public System.DateTime Srok { get; set; }

        [DataProperty("kol")]
        public int Kol { get; set; }
    }
}
