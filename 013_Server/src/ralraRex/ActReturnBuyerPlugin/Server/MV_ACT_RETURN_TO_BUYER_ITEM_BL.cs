/*
 * Server logic for the line items of a buyer-return act, read through a SqlLoader over the
 * MV_ACT_RETURN_TO_BUYER_ITEM view. Items are written only through Save, which sends the item as
 * XML to a stored procedure and takes the resulting id from the procedure's result set. Insert,
 * Update and Delete always throw, because items depend on the master document. The header BL gets
 * this class through BLProviderEx and calls List with a filter on the document id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.ActReturnBuyerPlugin.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ActReturnBuyerPlugin.Server
{
  // класс серверного бизнес объекта
  public class MV_ACT_RETURN_TO_BUYER_ITEM_BL : ServerComponent
  {
    private DataService_BL dataService;
    private SqlLoader<MV_ACT_RETURN_TO_BUYER_ITEM> loader;

    public MV_ACT_RETURN_TO_BUYER_ITEM_BL()
    {
      dataService = new DataService_BL();
      loader = new SqlLoader<MV_ACT_RETURN_TO_BUYER_ITEM>("MV_ACT_RETURN_TO_BUYER_ITEM", dataService);
    }

    public List<MV_ACT_RETURN_TO_BUYER_ITEM> List()
    {
      return List(null);
    }

    public List<MV_ACT_RETURN_TO_BUYER_ITEM> List(String pFilter)
    {
      return (string.IsNullOrEmpty(pFilter)) ? loader.GetList() : loader.GetList(pFilter);
    }

    public MV_ACT_RETURN_TO_BUYER_ITEM Load(long itemId)
    {
      return loader.LoadById(itemId);
    }

    public long Insert(MV_ACT_RETURN_TO_BUYER_ITEM item)
    {
      throw new Exception("БО построен на основе View. Используйте метод Save()!");
    }

    public void Update(MV_ACT_RETURN_TO_BUYER_ITEM item)
    {
      throw new Exception("БО построен на основе View. Используйте метод Save()!");
    }

    public void Delete(long itemId, bool deleting)
    {
      throw new Exception("БО является зависимым от другого БО! Удаление возможно только при удалении мастер БО");
    }

    public long Save(MV_ACT_RETURN_TO_BUYER_ITEM item)
    {
      XmlDocument document = new XmlDocument();
      XmlNode rootNode = Utils.AddNode(document, "XML", null);
      XmlNode paramNode = Utils.AddNode(rootNode, "ROW", null);
      item.ToXml(document, paramNode);

      using(var conn = new SqlConnection(this.dataService.ConnectionString))
      {
        using (var cmd = new SqlCommandEx("USP_MV_ACT_RETURN_TO_BUYER_ITEM_SAVE", conn))
        {
          cmd.CommandType = CommandType.StoredProcedure;
          // Unlike the header save, @ID_ROW here is input only; the resulting id is read from the
          // returned result set through Utils.GetLong instead of an output parameter.
          cmd.AddParameterIn("@ID_ROW", SqlDbType.BigInt, item.ID_ACT_RETURN_TO_BUYER_ITEM);
          cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, document.InnerXml);
          // The adapter opens and closes the connection itself during Fill, so there is no
          // explicit Open here.
          SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand);
          DataSet ds = new DataSet();
          adapter.Fill(ds);
          return Utils.GetLong(ds, 0, 0, 0);
        }
      }
    }

    public string GetContractsNameFromLotId(Guid ID_LOT_GLOBAL)
    {
      using (var conn = new SqlConnection(this.dataService.ConnectionString))
      {
        string retVal = string.Empty;
        using (var cmd = new SqlCommandEx("USP_CONTRACTS_NAME_FROM_LOT_FOR_ACT_RETURN", conn))
        {
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.AddParameterIn("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier, ID_LOT_GLOBAL);
          // @NAME is an input-output varchar of up to 150 characters, sent empty; after execution,
          // a null or DBNull value becomes an empty string, so the method never returns null.
          cmd.AddParameterIO("@NAME", SqlDbType.VarChar, 150, retVal);
          conn.Open();
          cmd.ExecuteNonQuery();
          retVal = cmd.Parameters["@NAME"].Value != null && !(cmd.Parameters["@NAME"].Value is DBNull) ? (string)cmd.Parameters["@NAME"].Value : string.Empty;
        }
        return retVal;
      }
    }
  }
}
