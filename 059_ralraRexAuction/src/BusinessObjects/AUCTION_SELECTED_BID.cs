/*
 * Records that a bid was selected, holding the bid id together with its own id and global Guid.
 * All three values have private setters, and only the Guid is assigned here, by the constructor.
 */
namespace ralraRex.Auction.BusinessObjects
{
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.MetaData.Server;
    using System;


    public class AUCTION_SELECTED_BID : IBusinessObject
    {
        public AUCTION_SELECTED_BID()
        {
            ID_AUCTION_SELECTED_BID_GLOBAL = Guid.NewGuid();
        }


        [XmlProperty]
        [DataProperty]
        public long ID_AUCTION_SELECTED_BID { get; private set; }


        [DataProperty]
        [XmlProperty]
        public Guid ID_AUCTION_SELECTED_BID_GLOBAL { get; private set; }


        /// <summary>
        /// The setter is private and the constructor leaves it at 0, so the bid link comes from
        /// outside this class.
        /// </summary>
        [DataProperty]
        [XmlProperty]
        public long ID_AUCTION_BID { get; private set; }
        public Guid RowGuid
        {
            get { return ID_AUCTION_SELECTED_BID_GLOBAL; }
        }


        public long RowId
        {
            get { return ID_AUCTION_SELECTED_BID; }
        }


        /// <summary>
        /// Shows the Guid rather than the numeric id, so the text is unique even before a key is
        /// assigned.
        /// </summary>
        public string RowText
        {
            get { return ID_AUCTION_SELECTED_BID_GLOBAL.ToString(); }
        }
    }
}
