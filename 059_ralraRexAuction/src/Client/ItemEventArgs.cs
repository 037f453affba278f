/*
 * Event arguments that carry a business object and an optional DataRowItem, which defaults to
 * null.
 */
namespace ralraRex.Auction.Client
{
    using System;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.MetaData.Client;


    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(IBusinessObject item, DataRowItem dataRowItem = null)
        {
            Item = item;
            DataRowItem = dataRowItem;
        }
        
        
        /// <summary>
        /// Has a public setter, so a handler can replace the item.
        /// </summary>
        public IBusinessObject Item { get; set; }

        
        /// <summary>
        /// Fixed at construction; null when the caller passed no row.
        /// </summary>
        public DataRowItem DataRowItem { get; private set; }
    }
}
