using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.DeliveryList.Interfaces.Enums;
using ralraRex.DeliveryList.Interfaces.Models;

namespace ralraRex.DeliveryList.Interfaces.DataManagers
{
    /// <summary>
    /// The documents of one kind that go into delivery lists: those free for a date range, those
    /// of a list, the one of a barcode, and the grid rows of the kind's plug-in as documents.
    /// </summary>
    public interface IDeliveryListDocumentsDataManager
    {
        DeliveryListType Type { get; }
        string TypeName { get; }
        string PluginMnemocode { get; }
        IEnumerable<IDeliveryListDocument> GetAvaliableDocumentsByDate(DateTime fromDate, DateTime toDate);
        IEnumerable<IDeliveryListDocument> LoadItems(Guid idDeliveryList);
        IList<IDeliveryListDocument> ConvertFromDataRows(IEnumerable<DataRow> rows);
        IDeliveryListDocument GetDocumentByBarcode(string barcode, SqlConnection connection = null, SqlTransaction transaction = null);
        IEnumerable<IDeliveryListDocumentForReturn> GetDocumentsForReturn(Guid idDeliveryList);
    }
}
