/*
 * A plain per-goods record with an ID_GOODS key and two decimal amounts, QUANTITY and SATISFIED.
 * It has no behavior of its own.
 */
using System;
using System.Data.SqlClient;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;


using System.Windows.Forms;

namespace ralraRex.InterfirmMoving.Server
{
    public class INTERFIRM_MOVING_CONTRACT_ITEM
    {
        public Int64 ID_GOODS { get; set; }

        public Decimal QUANTITY { get; set; }

        public Decimal SATISFIED { get; set; }
    }
}
