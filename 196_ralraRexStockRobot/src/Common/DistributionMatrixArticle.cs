/*
 * Carries the store and goods identifiers, store addresses, barcodes and goods code of one
 * distribution matrix entry, with a compact text form.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.Kiz.Extensions;
using ralraRex.MetaData.Core;

namespace ralraRex.StockRobot.Common
{
    public class DistributionMatrixArticle
    {
        public Guid IdStoreGlobal;
        public Guid IdGoodsGlobal;
        public IList<string> StoreAddresses;
        public IList<string> Barcodes;
        public string GoodsCode;

        public override string ToString()
        {
            // Null lists print as empty brackets, and GoodsCode is left out. Two addresses "a1"
            // and "a2" with null Barcodes give "S[…] G[…] A[a1,a2] B[]".
            return string.Format("S[{0}] G[{1}] A[{2}] B[{3}]",
                IdStoreGlobal.ToString(), IdGoodsGlobal.ToString(),
                StoreAddresses != null ? string.Join(",", StoreAddresses.ToArray()) : null,
                Barcodes != null? string.Join(",", Barcodes.ToArray()) : null);
        }
    }
}
