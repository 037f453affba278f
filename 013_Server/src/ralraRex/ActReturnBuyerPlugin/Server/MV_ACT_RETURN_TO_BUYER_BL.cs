/*
 * Server-side logic for the buyer-return act document, which is backed by a view. Reads go through
 * a SqlLoader over MV_ACT_RETURN_TO_BUYER, and writes go only through Save, which serializes the
 * object to XML and hands it to a stored procedure; Insert and Update always throw. Document-level
 * operations (SaveNewDocument, UpdateDocument, Process, deletion marking) load and check the
 * document, then call a procedure. GetDocument fills the line items through the item BL taken from
 * BLProviderEx. Each database call opens its own connection from the shared DataService_BL
 * connection string, so no connection or transaction spans two calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.ActReturnBuyerPlugin.BusinessObjects;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.Gardelia;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActReturnBuyerPlugin.Server
{
  // класс серверного бизнес объекта
  public class MV_ACT_RETURN_TO_BUYER_BL : ServerComponent
  {
    /// <summary>
    /// Shared by every method: it supplies the connection string for direct commands and Execute
    /// for ad-hoc batches.
    /// </summary>
    private DataService_BL dataService;
    private SqlLoader<MV_ACT_RETURN_TO_BUYER> loader;

    public MV_ACT_RETURN_TO_BUYER_BL()
    {
      dataService = new DataService_BL();
      loader = new SqlLoader<MV_ACT_RETURN_TO_BUYER>("MV_ACT_RETURN_TO_BUYER",dataService); // итемы не подгружаем
    }

    public List<MV_ACT_RETURN_TO_BUYER> List()
    {
      return List(null);
    }

    public List<MV_ACT_RETURN_TO_BUYER> List(String pFilter)
    {
      // A null or empty filter returns the whole view; any other text goes to the loader as a
      // condition, such as the bracketed one built in GetDocument.
      return (string.IsNullOrEmpty(pFilter)) ? loader.GetList() : loader.GetList(pFilter);
    }

    public MV_ACT_RETURN_TO_BUYER Load(long itemId)
    {
      return loader.LoadById(itemId);
    }

    public long Insert(MV_ACT_RETURN_TO_BUYER item)
    {
      // Insert and Update both always throw because the object maps to a view; all writes go
      // through Save.
      throw new Exception("БО построен на основе View. Используйте метод Save()!");
    }

    public void Update(MV_ACT_RETURN_TO_BUYER item)
    {
      throw new Exception("БО построен на основе View. Используйте метод Save()!");
    }

    public void Delete(long itemId, bool deleting)
    {
      // The flag is sent as 1 to set the deletion mark and 0 to clear it; the returned DataSet is
      // disposed unread.
      string sql = String.Format("EXEC USP_MV_ACT_RETURN_TO_BUYER_DELETE {0}, {1}", itemId, deleting ? 1 : 0);
      using(DataSet ds = dataService.Execute(sql))
      {
      }
    }

    public long Save(MV_ACT_RETURN_TO_BUYER item)
    {
      // Runs before any XML or connection work, so an exception from this check stops the save
      // before anything is sent to the database.
      InventorySessionLock.CheckExistsOpenedInventorySession();

      XmlDocument document = new XmlDocument();
      // The object is wrapped as an XML root with one ROW element and sent as text in @XML_DATA.
      XmlNode rootNode = Utils.AddNode(document, "XML", null);
      XmlNode paramNode = Utils.AddNode(rootNode, "ROW", null);
      item.ToXml(document, paramNode);

      using(var conn = new SqlConnection(this.dataService.ConnectionString))
      {
        using (SqlCommandEx cmd = new SqlCommandEx("USP_MV_ACT_RETURN_TO_BUYER_SAVE", conn))
        {
          cmd.CommandType = CommandType.StoredProcedure;
          // @ID_ROW is input-output: it carries the current id in (0 for a new document, see
          // SaveNewDocument) and brings back the id set by the procedure, which becomes the
          // method's result.
          SqlParameter idRowParam = new SqlParameter("@ID_ROW", SqlDbType.BigInt)
          {
            Value = item.ID_ACT_RETURN_TO_BUYER,
            Direction = ParameterDirection.InputOutput
          };
          SqlParameter idGlobalParam = new SqlParameter("ID_GLOBAL", SqlDbType.UniqueIdentifier)
          {
            Value = item.ID_ACT_RETURN_TO_BUYER_GLOBAL,
            Direction = ParameterDirection.Input
          };
          cmd.SqlCommand.Parameters.Add(idRowParam);
          cmd.SqlCommand.Parameters.Add(idGlobalParam);
          cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, document.InnerXml);
          if (conn.State != ConnectionState.Open)
          {
            conn.Open();
          }
          cmd.ExecuteNonQuery();
          return (long)cmd.Parameters["@ID_ROW"].Value;
        }
      }
    }

    public List<MV_ACT_RETURN_TO_BUYER_ITEM> GetItemByLotGlobal(Guid lotId, Guid id_contracts_global)
    {
      // Only the first result table is mapped to items; when the procedure returns no tables, the
      // method returns an empty list rather than null.
      using (DataSet ds = dataService.Execute(String.Format("EXEC USP_ACT_RETURN_TO_BUYER_BY_LOT_GLOBAL '{0}',{1}", lotId, BlUtils.GuidToString(id_contracts_global))))
      {
        if (ds.Tables.Count > 0)
        {
          var loader = new SqlLoader<MV_ACT_RETURN_TO_BUYER_ITEM>();
          return loader.GetList(ds.Tables[0]);
        }
        return new List<MV_ACT_RETURN_TO_BUYER_ITEM>();
      }
    }

    public MV_ACT_RETURN_TO_BUYER GetDocument(long documentId)
    {
      // здесь заполняем итемы
      MV_ACT_RETURN_TO_BUYER result = Load(documentId);
      // A document that is not found comes back as null with no items loaded.
      if (result != null)
      {
        MV_ACT_RETURN_TO_BUYER_ITEM_BL blItem = (MV_ACT_RETURN_TO_BUYER_ITEM_BL)BLProviderEx.Instance.GetBL(typeof(MV_ACT_RETURN_TO_BUYER_ITEM_BL));
        // Load returns only the header, so the items are filtered from the item view by document
        // id; for id 42 the filter is ([ID_ACT_RETURN_TO_BUYER] = 42).
        result.Items.AddRange(blItem.List(String.Format(" ([ID_ACT_RETURN_TO_BUYER] = {0}) ", result.ID_ACT_RETURN_TO_BUYER)));
      }
      return result; 
    }

    /// <summary>
    /// Возвращает номер документа-основания (накладная, акт, фактура и т.п.) в виде строки, вида Тип_накладной доумент_№ документа_дата документа
    /// <param name="documentId"> ИД документа, для которого необходимо вернуть номер документа-основания </param>
    /// </summary>
    public string GetBaseDocumentNumber(long documentId)
    {
      MV_ACT_RETURN_TO_BUYER doc = Load(documentId);
      using (SqlConnection conn = new SqlConnection(this.dataService.ConnectionString))
      {
        // The header gives the table id and the document id of the base document, and the database
        // function formats them into a name; a NULL result becomes an empty string.
        using (SqlCommandEx cmd = new SqlCommandEx("SELECT [dbo].[fn_doc_name](@ID_TABLE, @ID_DOCUMENT)", conn))
        {
          cmd.CommandType = CommandType.Text;
          cmd.AddParameterIn("@ID_TABLE", SqlDbType.BigInt, doc.ID_TABLE_DATA_DOCUMENT_BASE);
          cmd.AddParameterIn("@ID_DOCUMENT", SqlDbType.BigInt, doc.ID_DOCUMENT_BASE);
          conn.Open();
          object res = cmd.ExecuteScalar();
          if (res != null && !(res is DBNull))
            return res.ToString();
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// Сохраняет документ. Используется для нового документа
    /// </summary>
    public MV_ACT_RETURN_TO_BUYER SaveNewDocument(MV_ACT_RETURN_TO_BUYER document)
    {
      // Zeroing the id sends 0 in @ID_ROW. The document is then reloaded by the id Save returns,
      // so the caller gets the values the database set.
      document.ID_ACT_RETURN_TO_BUYER = 0;
      long resId = Save(document);
      return Load(resId);
    }

    ///<summary>
    /// Сохраняет документ. Используется для существующего документа.
    ///</summary>
    public MV_ACT_RETURN_TO_BUYER UpdateDocument(MV_ACT_RETURN_TO_BUYER document)
    {
      // The checks run in order (null, zero id, deletion mark as ID_FOLDER -1, already processed),
      // and the first that fails throws before anything is saved.
      if (document == null)
        throw new Exception("Документ не найден. Изменение документа невозможно");
      if (document.ID_ACT_RETURN_TO_BUYER == 0)
        throw new Exception("Идентификатор документа равен нулю. Изменение документа невозможно");
      if (document.ID_FOLDER == -1)
        throw new Exception("Документ помечен на удаление. Изменение документа невозможно");
      if (document.DOC_STATE == EDocumentState.Processed)
        throw new Exception("Документ уже был отработан. Изменение документа невозможно");

      // The current user id is stamped on the document before the save, so the stored row records
      // who changed it.
      document.ID_USER_DATA = SecurityContextEx.ID_USER;
      long resId = Save(document);      
      return Load(resId);
    }

    /// <summary>
    /// Помечает документ на удаление
    /// </summary>
    public void MarkDocumentForDeletion(long documentId)
    {
      Delete(documentId, true);
    }

    /// <summary>
    /// Снимает с документа пометку на удаление
    /// </summary>
    public void UnMarkDocumentForDeletion(long documentId)
    {
      Delete(documentId, false);
    }

    /// <summary>
    /// Reloads the document from the database instead of using caller data, runs the shared state
    /// checks, then calls the process procedure with the current user's guid as modifier.
    /// </summary>
    private void ProcessDocument(long documentId)
    {
      var document = Load(documentId);
      CheckDocumentStateForProcess(document);

      using (var conn = new SqlConnection(this.dataService.ConnectionString))
      {
        using (SqlCommandEx cmd = new SqlCommandEx("USP_MV_ACT_RETURN_TO_BUYER_PROCESS", conn))
        {
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.AddParameterIn("@ID_DOCUMENT", SqlDbType.BigInt, documentId);
          cmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID);
          if (conn.State != ConnectionState.Open)
          {
            conn.Open();
          }
          cmd.ExecuteNonQuery();
        }
      }
    }

    private void UnProcessDocument(long documentId)
    {
      var document = this.Load(documentId);
      if (document == null)
      {
        throw new Exception("Документ не найден.");
      }

      // Only a processed document can be unprocessed, the reverse of the check before processing;
      // the deletion mark is not checked here.
      if (document.DOC_STATE != EDocumentState.Processed)
      {
        throw new Exception("Документ должен быть отработан.");
      }

      using (var conn = new SqlConnection(this.dataService.ConnectionString))
      {
        using (SqlCommandEx cmd = new SqlCommandEx("USP_MV_ACT_RETURN_TO_BUYER_UNPROCESS", conn))
        {
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.AddParameterIn("@id_document", SqlDbType.BigInt, documentId);
          cmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID);
          if (conn.State != ConnectionState.Open)
          {
            conn.Open();
          }
          cmd.ExecuteNonQuery();
        }
      }
    }

    /// <summary>
    /// Возвращает данные для отчета
    /// </summary>
    public DataSet GetReportData(long documentId)
    {
       // Fill opens and closes the connection itself, and every result set of the report procedure
       // becomes a table in the returned DataSet.
       using(SqlConnection conn=new SqlConnection(this.dataService.ConnectionString))
       {
         using(SqlCommandEx cmd=new SqlCommandEx("rep_ACT_RETURN_TO_BUYER",conn))
         {
           cmd.CommandType=CommandType.StoredProcedure;
           cmd.AddParameterIn("@id_act_return_to_buyer",SqlDbType.BigInt,documentId);
           SqlDataAdapter adapter=new SqlDataAdapter(cmd.SqlCommand);
           DataSet reportData=new DataSet();
           adapter.Fill(reportData);
           return reportData;
         }
      }
    }

    public void Process(long pIdDocument, EActReturnBuyerProcessType pProcessType)
    {
      EActReturnBuyerProcessType processType = pProcessType;
      // Only Process and UnProcess are handled; any other enum value throws with its name in the
      // message.
      switch (processType)
      {
        case EActReturnBuyerProcessType.Process:
          ProcessDocument(pIdDocument);
          break;
        case EActReturnBuyerProcessType.UnProcess:
          this.UnProcessDocument(pIdDocument);
          break;
        default:
          throw new Exception(string.Format("Операция {0} ещё не реализована.", processType.ToString()));
      }
    }

    /// <summary>
    /// Precondition for processing: the document exists, is not marked for deletion (ID_FOLDER -1)
    /// and is not yet Processed.
    /// </summary>
    private void CheckDocumentStateForProcess(MV_ACT_RETURN_TO_BUYER document)
    {
      if (document == null)
      {
        throw new Exception("Документ не найден.");
      }
      if (document.ID_FOLDER == -1)
      {
        throw new Exception("Документ помечен на удаление.");
      }
      if (document.DOC_STATE == EDocumentState.Processed)
      {
        throw new Exception("Документ уже был отработан.");
      }
    }

    public List<MV_ACT_RETURN_TO_BUYER_ITEM> GetItemByGoods(long goods)
    {
       // Same shape as GetItemByLotGlobal: the first table is mapped to items, or an empty list is
       // returned when there is none.
       using (DataSet ds = dataService.Execute(String.Format("EXEC USP_ACT_RETURN_TO_BUYER_BY_GOODS {0}",  goods)))
      {
        if (ds.Tables.Count > 0)
        {
          var loader = new SqlLoader<MV_ACT_RETURN_TO_BUYER_ITEM>();
          return loader.GetList(ds.Tables[0]);
        }
        return new List<MV_ACT_RETURN_TO_BUYER_ITEM>();
      }
    }

    ///<summary>
    ///Получить данные о документе для формирования названия в журнале документов.
    ///</summary>
    public string GetDocName(long id_table, long id_doc)
    {
      using (SqlConnection conn = new SqlConnection(this.dataService.ConnectionString))
      {
        using (SqlCommandEx cmd = new SqlCommandEx(String.Format("SELECT DBO.FN_DOC_NAME({0}, {1})",
          id_table, id_doc), conn))
        {
          cmd.CommandType = CommandType.Text;
          conn.Open();
          // The as-cast gives null when the function returns NULL (DBNull), unlike
          // GetBaseDocumentNumber, which returns an empty string.
          return cmd.ExecuteScalar() as string;
        }
      }
    }

    /// <summary>
    /// Возвращает все товары из накладной на внутреннее перемещение (id_invoice_out) для создания документа акт возврата от покупателя ,
    /// определяемые суммой с НДС
    /// </summary>
    public List<MV_ACT_RETURN_TO_BUYER_ITEM> LoadItemsFromInvoiceOut(long id_invoice_out)
    {
      DataSet ds = dataService.Execute(String.Format("EXEC USP_LOAD_ACT_RETURN_BUYER_ITEMS_FROM_INVOICE_OUT {0}", id_invoice_out));
      // With no result table the method returns an empty list, so callers never get null.
      if (ds.Tables.Count > 0)
      {
        var loader = new SqlLoader<MV_ACT_RETURN_TO_BUYER_ITEM>();
        return loader.GetList(ds.Tables[0]);
      }
      return new List<MV_ACT_RETURN_TO_BUYER_ITEM>();
    }

    /// <summary>
    /// Возвращает дату накладной на внутреннее перемещение для формирования номера инвойса
    /// </summary>
    public DateTime GetInvoiceOutDate(long id_invoice_out)
    {
      using (SqlConnection conn = new SqlConnection(this.dataService.ConnectionString))
      {
        using (SqlCommandEx cmd = new SqlCommandEx("USP_LOAD_ACT_RETURN_BASE_DOC_DATE_FOR_INVOICE_OUT", conn))
        {
          cmd.CommandType = System.Data.CommandType.StoredProcedure;
          cmd.AddParameterIn("@ID_INVOICE_OUT", SqlDbType.Int, id_invoice_out);
          conn.Open();
          // The scalar is unboxed straight to DateTime, so the procedure must return a non-null
          // date in the first column of the first row.
          return (DateTime)cmd.ExecuteScalar();
        }
      }
    }

    /// <summary>
    /// Возвращает документ акта возврата на создание которого была списана накладная расхода
    /// </summary>
    public MV_ACT_RETURN_TO_BUYER LoadActReturnFromInvoiceOut(long id_invoice_out)
    {
      var ds = new DataService_BL().Execute(String.Format("EXEC USP_LOAD_ACT_RETURN_BUYER_FROM_INVOICE_OUT {0}",id_invoice_out));
      try
      {
        if (ds.Tables.Count > 0)
        {
          var loader = new SqlLoader<MV_ACT_RETURN_TO_BUYER>();
          // Only exactly one row counts as found; zero rows, several rows or no table fall through
          // to the exception after the finally block disposes the DataSet.
          if (ds.Tables[0].Rows.Count == 1)
          {
            return loader.GetList(ds.Tables[0])[0];
          }
        }
      }
      finally
      {
        ds?.Dispose();
      }

      throw new Exception("Не найдена расходная наклодная.");
    }

    ///<summary>
    ///По идентификатору документа сбрасывает автоматически созданный документ расхода
    ///</summary>
    public void ResetAutoExported(Guid idActReturnToBuyer)
    {
      using (var conn = new SqlConnection(dataService.ConnectionString))
      using (var cmd = new SqlCommand("USP_ACT_RETURN_FROM_BUYER_RESET_AUTOEXPORTED", conn))
      {
        cmd.CommandType = System.Data.CommandType.StoredProcedure;
        // AddWithValue infers the parameter type from the Guid value.
        cmd.Parameters.AddWithValue("@ID_DOCUMENT", idActReturnToBuyer);
        conn.Open();
        cmd.ExecuteNonQuery();
      }
    }
  }
}
