/*
 * Handles database work for acts of return from a buyer. Load reads a header, its items and
 * optional marking data in one call, and Save sends the act with its items as XML to a stored
 * procedure. Proc, UnProc, Delete and Restore each run one stored procedure with the document and
 * user GUIDs. The remaining methods are lookups (country, trust letter, card discount,
 * customs-declaration suggestions, unit price, a system option) plus a bulk price update. The
 * connection-bound members use the shared bl object, while several lookups go through
 * CustomDataService instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.Gardelia;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Server
{
  public class ACT_RETURN_FROM_BUYER_BL 
  {
	  /// <summary>
	  /// Provides both Execute for text commands and the ConnectionString used when a method opens
	  /// its own SqlConnection.
	  /// </summary>
	  private DataService_BL bl;
    private SqlLoader<ACT_RETURN_FROM_BUYER> loader;
    private SqlLoader<ACT_RETURN_FROM_BUYER_ITEM> itemsLoader;

    /// <summary>
    /// ACT_RETURN_FROM_BUYER_BL 
    /// </summary>
    public ACT_RETURN_FROM_BUYER_BL()
    {
      // Here the loaders are created without bl, whereas the connection-string constructor binds
      // them to it.
      this.bl = new DataService_BL();
      this.loader = new SqlLoader<ACT_RETURN_FROM_BUYER>();
      this.itemsLoader = new SqlLoader<ACT_RETURN_FROM_BUYER_ITEM>();
    }

    /// <summary>
    /// ACT_RETURN_FROM_BUYER_BL
    /// </summary>
    public ACT_RETURN_FROM_BUYER_BL(string connectionString)
    {
      this.bl = new DataService_BL(connectionString);
      this.loader = new SqlLoader<ACT_RETURN_FROM_BUYER>(this.bl);
      this.itemsLoader = new SqlLoader<ACT_RETURN_FROM_BUYER_ITEM>(this.bl);
    }

    /// <summary>
    /// The procedure is expected to return the header as table 0, the items as table 1 and optional
    /// marking codes as table 2. The method returns null when there are no tables or the header
    /// table does not hold exactly one row.
    /// </summary>
    public ACT_RETURN_FROM_BUYER Load(Guid id_global, bool isCopy)
    {
      string cmd = String.Format("USP_ACT_RETURN_FROM_BUYER_LOAD_NEW {0}, {1}",
                                 BlUtils.GuidToString(id_global),
                                 BlUtils.Bool2String(isCopy));
      using (DataSet ds = this.bl.Execute(cmd))
      {
        if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count != 1) return null;
        ACT_RETURN_FROM_BUYER act = this.loader.GetList(ds.Tables[0])[0];

        List<ACT_RETURN_FROM_BUYER_ITEM> items = this.itemsLoader.GetList(ds.Tables[1]);
        act.Items.AddRange(items);

        // When the procedure returns only two tables, null is passed as the marking data.
        GTINUtilsEx.AllocKiz(Kz.Ext, items, ds.Tables.Count > 2 ? ds.Tables[2] : null, this.bl);

        return act;
      }
    }

    /// <summary>
    /// Добавление
    /// </summary>
    public void Save(ACT_RETURN_FROM_BUYER act)
    {
      // This runs before any XML is built or anything is written.
      InventorySessionLock.CheckExistsOpenedInventorySession();
	  
      // The act's own fields go into a root XML node, followed by one ITEM child per item in list
      // order.
      var xmlDoc = new XmlDocument();
      var xmlDocAct = Utils.AddNode(xmlDoc, "XML");
      act.ToXml(xmlDocAct);

      foreach (ACT_RETURN_FROM_BUYER_ITEM item in act.Items)
      {
        XmlNode xmlDocItem = Utils.AddNode(xmlDocAct, "ITEM");
        item.ToXml(xmlDocItem);
      }

      using (var con = new SqlConnection(this.bl.ConnectionString))
      {
        using (var cmd = new SqlCommandEx("USP_ACT_RETURN_FROM_BUYER_SAVE_NEW", con))
        {
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Value = act.ID_ACT_RETURN_FROM_BUYER_GLOBAL;
          cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = xmlDoc.InnerXml;
          // The bill-number flag follows whether the Recipe module is licensed.
          cmd.Parameters.Add(new SqlParameter("@CREATE_BILL_NUMBER", SqlDbType.Bit)).Value = LicenseChecker.TryModuleLicensed(LicensedModules.Recipe);
          con.Open();
          cmd.ExecuteNonQuery();
        }
      }
    }

    /// <summary>
    /// Sends the XML parameters to the procedure and maps only its first result table to items.
    /// </summary>
    public List<ACT_RETURN_FROM_BUYER_ITEM> LoadItems(XmlDocument doc)
    {
      var list = new List<ACT_RETURN_FROM_BUYER_ITEM>();

      using (var ds = new DataSet())
      {
        using (var con = new SqlConnection(this.bl.ConnectionString))
        {
          using (var cmd = new SqlCommandEx("USP_ACT_RETURN_FROM_BUYER_ITEM_LOAD_PARAMS", con))
          {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;

            using (var adapter = new SqlDataAdapter(cmd.SqlCommand))
            {
              adapter.Fill(ds);
              list.AddRange(this.itemsLoader.GetList(ds.Tables[0]));
            }
          }
        }

        return list;
      }
    }

    /// <summary>
    /// Same shape as LoadItems, except that the first table is mapped to KizItem.
    /// </summary>
    private List<KizItem> LoadKiz(XmlDocument doc)
    {
      var list = new List<KizItem>();

      using (var ds = new DataSet())
      {
        using (var con = new SqlConnection(this.bl.ConnectionString))
        {
          using (var cmd = new SqlCommandEx("USP_ACT_RETURN_FROM_BUYER_ITEM_LOAD_PARAMS_KIZ", con))
          {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;

            using (var adapter = new SqlDataAdapter(cmd.SqlCommand))
            {
              adapter.Fill(ds);
              list.AddRange(new SqlLoader<KizItem>().GetList(ds.Tables[0]));
            }
          }
        }

        return list;
      }
    }

    /// <summary>
    /// Получение наименование страны по идентификатору производителя
    /// </summary>
    /// <param name="id_producer">Идентификатор производителя</param>
    public string GetCountryByIdProducer(long id_producer)
    {
      // TOP 1 keeps the answer to a single country name. When no producer matches, the method
      // returns null.
      string cmd = String.Format(@"select top 1 name = c.name from producer p
                                      inner join country c on c.id_country = p.ID_COUNTRY
                                      where p.id_producer = {0}", id_producer);

      using (DataSet ds = this.bl.Execute(cmd))
      {
        string result = null;

        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
          result = Utils.GetString(ds.Tables[0].Rows[0][0]);
        }

        return result;
      }
    }

    /// <summary>
    /// The query selects null for a matching row, so any found row makes the scalar result
    /// non-null. When no row exists, the result is null.
    /// </summary>
    public bool HasTrustLetter(Guid id_global)
    {
      using (var cmd = CustomDataService.ExecText(
        "select null from trust_letter where id_trust_letter_global = @id",
        CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.UniqueIdentifier, id_global)))
      {
        object res = cmd.AsScalar();
        return res != null;
      }
    }

    /// <summary>
    /// Скидка в чеке-основании idChequeGlobal дана по карте СДС: среди карт, по которым в чеке
    /// давались скидки (DISCOUNT2_MAKE_ITEM строк чека), есть карта, которую находит GET_SDS_CARD.
    /// Без основания - false.
    /// </summary>
    public bool HasSDSCardDiscount(Guid idChequeGlobal)
    {
      // An empty GUID means the act has no base cheque, so there is nothing to check.
      if (idChequeGlobal == Guid.Empty)
        return false;
      var barcodes = new List<string>();
      using (var cmd = CustomDataService.ExecText(@"
SELECT DISTINCT M.BARCODE
FROM DISCOUNT2_MAKE_ITEM M
INNER JOIN CHEQUE_ITEM CI ON CI.ID_CHEQUE_ITEM_GLOBAL = M.ID_CHEQUE_ITEM_GLOBAL
WHERE CI.ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL AND M.ID_DISCOUNT2_CARD_GLOBAL IS NOT NULL AND M.BARCODE IS NOT NULL",
        CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal)))
      {
        DataSet ds = cmd.AsDataSet();
        if (ds.Tables.Count > 0)
          foreach (DataRow row in ds.Tables[0].Rows)
            barcodes.Add(row[0].ToString());
      }
      // All barcodes are collected and the first command is disposed before these lookups run. The
      // method returns true at the first barcode for which GET_SDS_CARD returns a row, and false
      // for an empty barcode list.
      foreach (string barcode in barcodes)
      {
        using (var cmd = CustomDataService.ExecText("EXEC GET_SDS_CARD @FILTER",
          CustomDataService.CreateSqlParameter("@FILTER", SqlDbType.VarChar, barcode)))
        {
          DataSet ds = cmd.AsDataSet();
          if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Провести документ.
    /// </summary>
    /// <param name="id_global">Идентификатор документа</param>
    /// <param name="userGuid">Идентификатор пользователя, который проводит документ</param>
    public void Proc(Guid id_global, Guid userGuid)
    {
      const string cmd = "EXEC USP_ACT_R2B_PROC_NEW {0}, {1}";
      string proc = string.Format(cmd, BlUtils.GuidToString(id_global), BlUtils.GuidToString(userGuid));
      // The result set is disposed at once; only the procedure's side effects matter. UnProc,
      // Delete and Restore follow the same pattern.
      using (this.bl.Execute(proc))
      {
      }
    }

    public void UnProc(DataRowItem item)
    {
      const string cmd = "EXEC USP_ACT_R2B_UNPROC_NEW {0}, {1}";
      // Unlike Proc, the acting user comes from the security context, not from a parameter.
      string proc = string.Format(cmd, BlUtils.GuidToString(item.Guid), BlUtils.GuidToString(SecurityContextEx.USER_GUID));
      using (this.bl.Execute(proc))
      {
      }
    }

    public void Delete(DataRowItem item)
    {
      const string cmd = "EXEC USP_ACT_R2B_DEL_NEW {0}, {1}";
      string proc = string.Format(cmd, BlUtils.GuidToString(item.Guid), BlUtils.GuidToString(SecurityContextEx.USER_GUID));
      using (this.bl.Execute(proc))
      {
      }
    }

    public void Restore(DataRowItem item)
    {
      const string cmd = "EXEC USP_ACT_R2B_RESTORE_NEW {0}, {1}, {2}";
      // The third argument is the Recipe-module licence flag, the same flag Save sends.
      string proc = string.Format(cmd, BlUtils.GuidToString(item.Guid), BlUtils.GuidToString(SecurityContextEx.USER_GUID), BlUtils.Bool2String(LicenseChecker.TryModuleLicensed(LicensedModules.Recipe)));
      using (this.bl.Execute(proc))
      {
      }
    }

    /// <summary>
    /// Поиск ГТД аналогично ДПНС.
    /// </summary>
    /// <param name="key">Префекс для поиска</param>
    /// <param name="id_goods">Идентификатор товара.</param>
    public IEnumerable<string> SuggestGtd(string key, long id_goods)
    {
      List<string> gtd = new List<string>();

      using (var con = new SqlConnection(this.bl.ConnectionString))
      {
        using (var cmd = new SqlCommandEx("USP_GTD_SUGGEST", con))
        {
          cmd.Parameters.Add(new SqlParameter("@NAME", SqlDbType.VarChar, 1024)).Value = key;
          cmd.Parameters.Add(new SqlParameter("@ID_GOODS", SqlDbType.BigInt)).Value = id_goods;
          cmd.CommandType = CommandType.StoredProcedure;
          con.Open();

          using (var dr = cmd.SqlCommand.ExecuteReader())
          {
            while (dr.Read())
            {
              var gtdItem = dr.GetString(0);
              // Empty suggestions are dropped, so the list holds only non-empty strings.
              if (!String.IsNullOrEmpty(gtdItem))
              {
                gtd.Add(gtdItem);
              }
            }
          }
        }
      }

      // The list is fully read before the connection closes, so callers can enumerate it
      // afterwards.
      return gtd;
    }

    /// <summary>
    /// Получить цену лота по партиям
    /// </summary>
    /// <param name="idLotGlobal">Идентификатор лота</param>
    /// <param name="idDocumentBaseGlobal">Идентификатор документа основания</param>
    public decimal GetItemPrice(Guid idLotGlobal, Guid idDocumentBaseGlobal)
    {
      // The unit price is SUM_ACC / QUANTITY_SUB of the lot's outgoing movement in the base
      // document. Sales are matched through CHEQUE_ITEM to their cheque, other documents through
      // ID_DOCUMENT. For example, SUM_ACC 300 over QUANTITY_SUB 3 gives 100. When no such movement
      // exists, the lot's own PRICE_SAL is used.
      const string cmd = @"SELECT
    PRICE_SAL = ISNULL((SELECT
                            PRICE_SAL = LM.SUM_ACC / LM.QUANTITY_SUB                        
                        FROM LOT_MOVEMENT LM
                        LEFT JOIN CHEQUE_ITEM CI ON CI.ID_CHEQUE_ITEM_GLOBAL = LM.ID_DOCUMENT_ITEM
                        WHERE LM.ID_LOT_GLOBAL = L.ID_LOT_GLOBAL
                        AND ISNULL(CI.ID_CHEQUE_GLOBAL, LM.ID_DOCUMENT)=@ID_DOCUMENT
                        AND LM.QUANTITY_SUB>0), 
                        L.PRICE_SAL)
FROM LOT L
WHERE L.ID_LOT_GLOBAL = @ID_LOT_GLOBAL";

      using (var dbCommand = CustomDataService.ExecText(
        cmd,
        CustomDataService.CreateNullableSqlParameter("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier, idLotGlobal),
        CustomDataService.CreateNullableSqlParameter("@ID_DOCUMENT", SqlDbType.UniqueIdentifier, idDocumentBaseGlobal)))
      {
        var obj = dbCommand.AsScalar();
        return Utils.GetDecimal(obj);
      }
    }

    /// <summary>
    /// Выставить цены из первоночальных документов.
    /// </summary>
    /// <param name="idActReturnFromBuyerGlobal">Документ</param>
    public void RefreshLotMovementPrice(Guid idActReturnFromBuyerGlobal)
    {
      // Each incoming movement of the act is recalculated as QUANTITY_ADD times the unit price,
      // VAT and discount of the same lot's outgoing movement in the act's base document. For
      // example, 2 sold for SUM_ACC 200 gives 100 per unit, so a return of 1 gets SUM_ACC 100.
      // Because of the inner join, movements whose lot has no outgoing movement in the base
      // document keep their sums.
      const string cmd = @"UPDATE LM SET
              SUM_ACC = LM.QUANTITY_ADD * A.PRICE_SAL,
              SVAT_ACC = LM.QUANTITY_ADD * A.PVAT_SAL,
              DISCOUNT_ACC = LM.QUANTITY_ADD * A.PRICE_DISCOUNT 
          FROM LOT_MOVEMENT LM
          INNER JOIN (SELECT
                          LM.ID_LOT_GLOBAL,
                          PRICE_SAL = LM.SUM_ACC / LM.QUANTITY_SUB,
                          PVAT_SAL = LM.SVAT_ACC / LM.QUANTITY_SUB,
                          PRICE_DISCOUNT = LM.DISCOUNT_ACC / LM.QUANTITY_SUB
                      FROM LOT_MOVEMENT LM
                      LEFT JOIN CHEQUE_ITEM CI ON CI.ID_CHEQUE_ITEM_GLOBAL = LM.ID_DOCUMENT_ITEM
                      WHERE EXISTS (SELECT NULL
                                    FROM ACT_RETURN_TO_BUYER ARB
                                    WHERE ARB.ID_ACT_RETURN_TO_BUYER_GLOBAL = @ID_DOCUMENT
                                    AND ARB.ID_DOCUMENT_BASE_GLOBAL = ISNULL(CI.ID_CHEQUE_GLOBAL, LM.ID_DOCUMENT))
                      AND LM.QUANTITY_SUB>0
          ) A ON A.ID_LOT_GLOBAL = LM.ID_LOT_GLOBAL
          WHERE LM.ID_DOCUMENT = @ID_DOCUMENT";

      using (var dbCommand = CustomDataService.ExecText(
        cmd,
        CustomDataService.CreateNullableSqlParameter("@ID_DOCUMENT", SqlDbType.UniqueIdentifier, idActReturnFromBuyerGlobal)))
      {
        dbCommand.AsNonQuery();
      }
    }

    /// <summary>
    /// Получить признак существования опции ИС МАРКИРОВКА/Возврат от покупателя без 2-х мерного сканирования
    /// </summary>
    /// <returns>Истина/Нет</returns>
    public bool GetKizActReturnBuyerWithoutScanSysOption()
    {
      // A fresh DataService_BL supplies the connection string here, not this.bl.
      using (var con = new SqlConnection(new DataService_BL().ConnectionString))
      {
        using (var cmd = new SqlCommand(string.Empty, con))
        {
          // The function's value is returned through an InputOutput parameter, not a result set.
          cmd.CommandText = $"SET @KIZ_ACT_RETURN_TO_BUYER_WITHOUT_SCAN = DBO.FN_SO_KIZ_ACT_RETURN_TO_BUYER_WITHOUT_SCAN()";
          var parameterKIZWithoutScan = cmd.Parameters.Add("@KIZ_ACT_RETURN_TO_BUYER_WITHOUT_SCAN", SqlDbType.Bit);
          parameterKIZWithoutScan.Direction = ParameterDirection.InputOutput;
          parameterKIZWithoutScan.Value = DBNull.Value;
          cmd.CommandType = CommandType.Text;
          cmd.CommandTimeout = Int32.MaxValue;
          con.Open();
          cmd.ExecuteNonQuery();

          // A null reference or a database null both read as false.
          return parameterKIZWithoutScan.Value == null ? false : parameterKIZWithoutScan.Value == DBNull.Value ? false : (bool)parameterKIZWithoutScan.Value;
        }
      }
    }
  }
}
