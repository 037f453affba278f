/*
 * Pairs an old and a new member, each side with a name, a Guid and a flag saying whether it is a
 * group.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.MarketContract.SubEntities
{
    class CheckMembersIntersectionResult
    {
        public string OLD { get; set; }
        public string NEW { get; set; }
        public Guid OLD_ID { get; set; }
        public Guid NEW_ID { get; set; }
        public bool OLD_IS_GROUP { get; set; }
        public bool NEW_IS_GROUP { get; set; }
    }
}
