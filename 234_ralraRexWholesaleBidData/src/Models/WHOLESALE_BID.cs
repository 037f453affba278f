/*
 * A wholesale bid row mapped column by column, with its lines in Items. Status is an enum view
 * over the stored integer STATUS and is skipped by JSON serialization, so only STATUS is written.
 * Clone copies the header member by member but makes a new list of copied lines, and can assign
 * fresh ids so the copy and its lines form a separate bid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace ralraRex.WholesaleBid.Data.Models
{
    public class WHOLESALE_BID : ICloneable
    {
        public Guid ID_WHOLESALE_BID { get; set; }
        public Guid? ID_PARENT { get; set; }
        public DateTime BID_DATE { get; set; }
        public string BID_NUMBER { get; set; }
        public string COMMENT { get; set; }
        public Guid? ID_P_LIST { get; set; }
        public Guid ID_RECIPIENT { get; set; }
        public Guid? ID_HANDLER { get; set; }
        public bool IS_AUTO { get; set; }
        public int STATUS { get; set; }
        public string REFUSAL_REASON { get; set; }
        [JsonIgnore]
        public BidStatus Status
        {
            get { return (BidStatus) STATUS; }
            set { STATUS = (int) value; }
        }

        public List<WHOLESALE_BID_ITEM> Items { get; set; }

        /// <summary>
        /// Needs Items to be set, since a null list throws here; changes to the copied lines do not
        /// reach the source's lines.
        /// </summary>
        public WHOLESALE_BID Clone(bool newIds = false)
        {
            var clone = (WHOLESALE_BID)this.MemberwiseClone();
            clone.Items = new List<WHOLESALE_BID_ITEM>(Items.Select(i => i.Clone()));
            if (newIds)
                clone.GenerateNewIds();
            return clone;
        }

        /// <summary>
        /// The new bid id is assigned before the loop so each line points to it; only lines now in
        /// Items are updated.
        /// </summary>
        public void GenerateNewIds()
        {
            ID_WHOLESALE_BID = Guid.NewGuid();
            Items.ForEach(i =>
            {
                i.ID_WHOLESALE_BID = ID_WHOLESALE_BID;
                i.ID_WHOLESALE_BID_ITEM = Guid.NewGuid();
            });
        }

        object ICloneable.Clone()
        {
            return Clone(false);
        }
    }
}
