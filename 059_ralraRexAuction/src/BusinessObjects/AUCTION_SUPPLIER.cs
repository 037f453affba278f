/*
 * Pairs a supplier id with a bid supplier name; both have private setters, and the class
 * implements no interfaces.
 */
namespace ralraRex.Auction.BusinessObjects
{
    using ralraRex.MetaData.Server;


    public class AUCTION_SUPPLIER
    {
        public AUCTION_SUPPLIER()
        {
        }


        [DataProperty]
        [XmlProperty]
        public long ID_SUPPLIER { get; private set; }

      
        [XmlProperty]
        [DataProperty]
        public string BID_SUPPLIER_NAME { get; private set; }
    }
}
