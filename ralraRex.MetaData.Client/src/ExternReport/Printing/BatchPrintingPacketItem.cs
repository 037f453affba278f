/*
 * One print-packet form as ReadItems fills it: the report type name, a copy count of at least one,
 * and XML default parameters or null.
 */
using System;

namespace ralraRex.MetaData.ExternReport.Printing
{
    /// <summary>
    /// Форма пакета печати (BATCH_PRINTING_PACKET_ITEM).
    /// </summary>
    [Serializable]
    public class BatchPrintingPacketItem
    {
        public string TypeName { get; set; }

        public int Qty { get; set; }

        public string DefaultParams { get; set; }
    }
}
