/*
 * Allocates a quantity of one contract goods line, matched by ID_GOS_CONTRACT_GOODS, to an
 * individual identified by GUID.
 */
using System;
namespace ralraRex.Contracts.Client.GosContract.BusinessObject
{
    public class GOS_CONTRACT_PERSONIFICATION
    {
        public Guid ID_GOS_CONTRACT_PERSONIFICATION_GLOBAL { get; set; }
        public Guid ID_GOS_CONTRACT_GOODS { get; set; }
        public Guid INDIVIDUAL_GUID { get; set; }
        public int QUANTITY { get; set; }
    }
}
