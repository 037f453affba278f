using System;
using System.Data;

namespace ralraRex.Auction
{
    /// <summary>
    /// The specification control's data: the specification lines (PL_AUCTION_SPECIFICATION_ITEM)
    /// and the goods of each line (PL_AUCTION_GOODS), nested under their line by the relation
    /// FK_AUCTION_GOODS$ID_AUCTION_SPECIFICATION_ITEM (no constraint: a line's goods
    /// only show under it). The other columns come with the loaded rows.
    /// </summary>
    public class AuctionDataSet : DataSet
    {
        public const string SpecificationItemRelation = "FK_AUCTION_GOODS$ID_AUCTION_SPECIFICATION_ITEM";

        private readonly DataTable _specificationItem;
        private readonly DataTable _goods;

        public AuctionDataSet()
        {
            DataSetName = "AuctionDataSet";
            _specificationItem = Tables.Add("AUCTION_SPECIFICATION_ITEM");
            _specificationItem.Columns.Add("ID_AUCTION_SPECIFICATION_ITEM", typeof(long));
            _specificationItem.PrimaryKey = new[] { _specificationItem.Columns[0] };
            _goods = Tables.Add("AUCTION_GOODS");
            _goods.Columns.Add("ID_AUCTION_GOODS", typeof(long));
            _goods.Columns.Add("ID_AUCTION_SPECIFICATION_ITEM", typeof(long));
            Relations.Add(SpecificationItemRelation,
                _specificationItem.Columns["ID_AUCTION_SPECIFICATION_ITEM"],
                _goods.Columns["ID_AUCTION_SPECIFICATION_ITEM"], false);
        }

        public DataTable AUCTION_SPECIFICATION_ITEM
        {
            get { return _specificationItem; }
        }

        public DataTable AUCTION_GOODS
        {
            get { return _goods; }
        }
    }
}
