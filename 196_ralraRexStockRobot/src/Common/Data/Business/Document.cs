/*
 * A value struct holding a document's lots, identifiers, mnemocode and date; copying it shares the
 * same Orders list.
 */
using System;
using System.Collections.Generic;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.StockRobot.Common.Data.Business
{
    public struct Document
    {
        public IList<ILot> Orders;
        public Guid IdDocument;
        public long Id;
        public long idDocumentBase;
        public string Mnemocode;
        public DateTime Date;
    }
}
