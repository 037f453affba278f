/*
 * Resends the disposal registration of marked goods for a preferential-recipe cheque. Run first
 * checks that a disposal registrator exists and answers, passes any error text to the view, and
 * goes on only if the view's Show returns true. If IsApi is set, it hands the cheque to a stored
 * procedure. Otherwise it loads the cheque and its marks, sends them to the registrator driver,
 * stores the returned marks as XML, and then throws if the registrator reported failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Xml;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.Cheque.Client.Validation;
using ralraRex.CommonEx;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Works;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.RegistratorWrapper;

namespace ralraRex.Cheque.Client
{
  public class RecipeKizResendingPresenter
  {
    private IRecipeKizResendingView _view;

    public void Run(IRecipeKizResendingView view, Guid chequeId)
    {
      _view = view;

      // The ?? keeps the first error found, so the ping is skipped when no registrator exists;
      // null means both checks passed.
      var error = ExistsDisposalRegistrator() ?? AvailableDisposalRegistrator();
      _view.SetDisposalRegistratorState(error);
      // A false result from Show ends the run without resending anything.
      if (!_view.Show())
      {
        return;
      }

      if (_view.IsApi)
      {
        ResendByApi(chequeId);
      }
      else
      {
        ResendByReg(chequeId);
      }
    }

    private string ExistsDisposalRegistrator()
    {
      // Only registrators not marked deleted are counted; NOLOCK reads without waiting on locks.
      var count = SqlWork<int>.Op("SELECT COUNT(*) FROM REGISTRATOR_OF_DISPOSAL(NOLOCK) WHERE DATE_DELETED IS NULL").Execute();
      if (count <= 0)
      {
        return "В системе отсутствуют доступные регистраторы выбытия";
      }

      return null;
    }

    private string AvailableDisposalRegistrator()
    {
      if (!Kz.Config.DisposalRegistrator.Ping())
      {
        return "Регистратор выбытия недоступен";
      }

      return null;
    }

    private void ResendByApi(Guid chequeId)
    {
      // Passes the cheque to the stored procedure under a freshly generated global document id
      // with type Recipe; the registrator driver is not called on this path.
      SqlWork.Sp("USP_KIZ_DOCUMENT_CHEQUE")
        .Param("@ID_KIZ_DOC_GLOBAL", Guid.NewGuid(), SqlDbType.UniqueIdentifier)
        .Param("@ID_DOCUMENT", chequeId, SqlDbType.UniqueIdentifier)
        .Param("@KIZ_DOC_TYPE", "Recipe", SqlDbType.NVarChar)
        .Execute();
    }

    private void ResendByReg(Guid chequeId)
    {
      // получение чека и его маркировки
      var entry = LoadResendingCheque(chequeId);
      var cheque = entry.Item1;
      var chequeItems = entry.Item2;

      // Nothing is sent when the cheque was not found or has no marked items.
      if (cheque != null && chequeItems.Count > 0)
      {
        // регистрация выбытия
        Trace.WriteLine("Регистрация выбытия...");

        var report = ConvertToRegistratorCheque(cheque, chequeItems);
        var registratedReport = RegistratorWrapper.RegistratorWrapper.Driver.MakeRegistrationOfDisposalByDocumentsRequisites(report, 10);

        // сохранение регистраций в базу данных
        if (registratedReport != null && registratedReport.Marks != null && registratedReport.Marks.Count > 0)
        {
          SaveMarksToDb(registratedReport.Marks);
        }

        Trace.WriteLine("Регистрация выбытия завершена...");

        // выброс исключения при ошибках
        if (registratedReport != null && !registratedReport.IsSuccess)
        {
          throw new ApplicationException(registratedReport.ErrorMessage);
        }
      }
    }

    /// <summary>
    /// Builds the registrator request: the cheque global id serves as both cheque and document id,
    /// and each KIZ item becomes one mark numbered from 1 with a newly generated mark id.
    /// </summary>
    private static ReportForDocumentOut ConvertToRegistratorCheque(CHEQUE cheque, IEnumerable<ralraRex.Kiz.Extensions.Markings.KizItem> kizChequeItems)
    {
      var out1 = new ReportForDocumentOut();

      out1.ChequeIdGlobal = cheque.ID_CHEQUE_GLOBAL;
      out1.DocumentIdGlobal = cheque.ID_CHEQUE_GLOBAL;
      out1.Type = 1;
      out1.Date = cheque.DATE_CHEQUE;

      out1.Code = null;
      out1.CodeName = "Рецепт по форме 107/у";
      // Series and number share one field split by a backslash, e.g. "AB\123" gives series AB and
      // number 123; a value without a backslash makes index 1 throw IndexOutOfRangeException, and
      // a null value throws NullReferenceException.
      var serieNumber = cheque.LGOTA_RECIPE_SERIA_NUMBER.Split('\\');
      out1.Series = serieNumber[0];
      out1.Number = serieNumber[1];

      var i = 1;
      out1.Marks = new List<ReportForDocumentOut.Mark>();
      foreach (var kizChequeItem in kizChequeItems)
      {
        var mark = new ReportForDocumentOut.Mark();
        mark.Id = i++;
        mark.IdKizMarkGlobal = Guid.NewGuid();
        mark.IdKizGlobal = kizChequeItem.ID_KIZ_GLOBAL;
        mark.IdCashSessionGlobal = cheque.ID_CASH_SESSION_GLOBAL;
        mark.MarkValue = kizChequeItem.BARCODE;
        mark.Denominator = kizChequeItem.DENOMINATOR.ToString();
        mark.Numerator = kizChequeItem.NUMERATOR.ToString();

        // The item id fills both the cheque item and the document item fields.
        mark.IdChequeItemGlobal = kizChequeItem.ID_DOCUMENT_ITEM;
        mark.IdDocumentGlobal = cheque.ID_CHEQUE_GLOBAL;
        mark.IdDocumentItemGlobal = kizChequeItem.ID_DOCUMENT_ITEM;

        out1.Marks.Add(mark);
      }

      return out1;
    }

    /// <summary>
    /// Runs the stored procedure once, reading the first result set as the cheque and the second as
    /// its KIZ items.
    /// </summary>
    private Tuple<CHEQUE, List<ralraRex.Kiz.Extensions.Markings.KizItem>> LoadResendingCheque(Guid chequeId)
    {
      var loaderCheque = new SqlLoader<CHEQUE>();
      var loaderKiz = new SqlLoader<ralraRex.Kiz.Extensions.Markings.KizItem>();
      var dataService = new DataService_BL();
      using (var sqlConnection = new SqlConnection(dataService.ConnectionString))
      {
        using (var sqlCommand = new SqlCommandEx("USP_CHEQUE_ITEM_SAVE", sqlConnection))
        {
          sqlCommand.CommandType = CommandType.StoredProcedure;
          sqlCommand.AddParameterIn("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, chequeId);
          sqlCommand.CommandType = CommandType.StoredProcedure;

          sqlConnection.Open();
          var sqlAdapter = new SqlDataAdapter(sqlCommand.SqlCommand);
          var ds = new DataSet();
          sqlAdapter.Fill(ds);

          // Only the first cheque row is used; missing tables yield a null cheque or an empty item
          // list instead of an exception.
          var cheque = ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0
            ? loaderCheque.GetList(ds.Tables[0])[0]
            : null;
          var chequesItems = ds.Tables.Count > 1
            ? loaderKiz.GetList(ds.Tables[1])
            : new List<ralraRex.Kiz.Extensions.Markings.KizItem>();

          return new Tuple<CHEQUE, List<ralraRex.Kiz.Extensions.Markings.KizItem>>(cheque, chequesItems);
        }
      }
    }

    /// <summary>
    /// Serialises each mark, including the registrator's status and error codes cast to long, under
    /// XML/MARKS/MARK, and saves all marks with a single stored procedure call.
    /// </summary>
    private void SaveMarksToDb(List<ReportForDocumentOut.Mark> marks)
    {
      // создание XML для сохранения маркировки + сохранение в БД
      var xmlDocument = new XmlDocument();
      var xmlNode = Utils.AddNode(xmlDocument, "XML");
      xmlNode = Utils.AddNode(xmlNode, "MARKS");
      foreach (var mark in marks)
      {
        var markNode = Utils.AddNode(xmlNode, "MARK");
        Utils.AddNode(markNode, "ID_KIZ_MARK_GLOBAL", mark.IdKizMarkGlobal);
        Utils.AddNode(markNode, "ID_CHEQUE_ITEM_GLOBAL", mark.IdChequeItemGlobal);
        Utils.AddNode(markNode, "ID_KIZ_GLOBAL", mark.IdKizGlobal);
        Utils.AddNode(markNode, "ID_CASH_SESSION_GLOBAL", mark.IdCashSessionGlobal);
        Utils.AddNode(markNode, "MARK_VALUE", mark.MarkValue);
        Utils.AddNode(markNode, "FLC_ERROR", (long)mark.FlcError);
        Utils.AddNode(markNode, "DEVICE_ERROR", (long)mark.DeviceError);
        Utils.AddNode(markNode, "ONLINE_CHECK_ERROR", (long)mark.OnlineCheckError);
        Utils.AddNode(markNode, "LOCAL_CHECK_STATUS", (long)mark.LocalCheckStatus);
        Utils.AddNode(markNode, "ONLINE_CHECK_STATUS", (long)mark.OnlineCheckStatus);
        Utils.AddNode(markNode, "REGISTRATION_STATUS", (long)mark.RegistrationStatus);
        Utils.AddNode(markNode, "SALE_ALLOWED", mark.SaleAllowed);
        Utils.AddNode(markNode, "STATE", (long)mark.State);
        Utils.AddNode(markNode, "ID_DOCUMENT_GLOBAL", mark.IdDocumentGlobal);
        Utils.AddNode(markNode, "ID_DOCUMENT_ITEM_GLOBAL", mark.IdDocumentItemGlobal);
      }

      var dataService = new DataService_BL();
      using (var con = new SqlConnection(dataService.ConnectionString))
      using (var sqlCommand = new SqlCommandEx("USP_KIZ_MARKS_SAVE_FromXml", con))
      {
        // The whole XML document is sent as one NText parameter.
        sqlCommand.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlDocument.InnerXml);
        sqlCommand.CommandType = CommandType.StoredProcedure;
        con.Open();
        sqlCommand.ExecuteNonQuery();
      }
    }
  }
}
