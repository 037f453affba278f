/*
 * Row from IncomingDataManager.GetData: the record Id and the raw payload text.
 */
using System;

namespace ralraRex.EShop.ImportExport.Models.IncomingData
{
    public class IncomingData
    {
        public Guid Id { get; set; }
        public string Data { get; set; }
    }
}
