/*
 * Declares what a stock device offers: connection state and events, diagnostics, quantity queries
 * per lot or per order, order picking and article retrieval, each returning a result object with a
 * result type. IDialog exposes only a requester number.
 */
using System.Collections.Generic;
using ralraRex.StockRobot.Common.Data.Business;
using ralraRex.StockRobot.Utils;

namespace ralraRex.StockRobot.Common.Interfaces
{
    public interface IDevice
    {
        bool IsConnected { get; }
        IList<ILot> GetAvailableItemsToUnload(IList<ILot> allLots);

        IDiagnosticResult Diagnostic();

        event System.EventHandler Connected;

        event System.EventHandler Disconnected;

        event ProgressEventHandler ProgressGetArticles;

        event ProgressEventHandler Progress;

        IQuantityResult GetQuantity(ILot lot);

        IQuantityResult GetLotQuantity(int orderNumber,ILot lot);

        Dictionary<int,Document> ActiveOrders { get; }
        /// <summary>
        /// pickedLots is passed by ref, so an implementation can replace the caller's list and not
        /// just fill it.
        /// </summary>
        IPickOrderResult PickOrder(int orderNumber, int outputNumber, List<ILot> lots, ref List<ILot> pickedLots, System.Guid idDocument);

        IGetArticlesResult GetArticles();
    }

    public interface IDialog
    {
        int RequesterNumber { get; }
    }

}
