/*
 * Builds XML exchange files from business objects, sends them through named access points, and
 * turns XML replies back into objects. Export is the shared outgoing path. It loads the access
 * point by name and wraps the item's ToXml output in XML/ITEM. A stored procedure turns that into
 * the final XML, returned as a single value, which is saved under SendCALROREXData and handed to
 * AccessPointManager.Send. The four Send methods only choose the procedure name passed to Export.
 * The callback readers go the other way: they pass received XML to a procedure and map the
 * returned rows with SqlLoaderEx.
 */
namespace ralraRex.ARMCasher_CALROREX
{
    using ralraRex.ARMCasher_CALROREX.BusinessObjects;
    using ralraRex.CommonEx.AccessPoint;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Xml;
    using System.Xml.Serialization;

    public class ExportXml
    {
        public void SendPeoples(string accessPointName, string fileName, PEOPLES peoples)
        {
            this.Export(accessPointName, fileName, "USP_CALROREX_GET_PEOPLES_DATA_XML", peoples);
        }

        /// <summary>
        /// Resolves the access point the same way Export does, so an unknown name throws before the
        /// manager is asked to delete fileName.
        /// </summary>
        public void DeleteCanceledPeoples(string accessPointName, string fileName)
        {
            ACCESS_POINT_BL tbl = new ACCESS_POINT_BL(AppConfig.ConnectionString);
            ACCESS_POINT access_point = tbl.Load(accessPointName);
            if (access_point == null)
            {
                throw new Exception(string.Format("Заданная точка доступа не существует. {0}", accessPointName));
            }
            new AccessPointManager(access_point).Delete(fileName);
        }

        public RecipeConfirm GetRecipeConfirm(XmlNode doc)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(RecipeConfirm));
            // InnerXml leaves out doc's own tags, so the node's content must be a single element
            // that the RecipeConfirm serializer accepts as its root.
            return (RecipeConfirm)serializer.Deserialize(new System.IO.StringReader(doc.InnerXml));
        }

        public PEOPLES GetPeopleCallback(XmlNode doc)
        {
            DataSet tables = new DataSet();
            SqlLoaderEx<PEOPLES> loader = new SqlLoaderEx<PEOPLES>();
            using (SqlConnection connection = new SqlConnection(AppConfig.ConnectionString))
            {
                SqlCommand selectCommand = new SqlCommand("USP_CALROREX_GET_PEOPLES_CALLBACK_DATA", connection);
                // Unlike Export, the whole node including its own element is sent (OuterXml),
                // typed as NText rather than Xml.
                selectCommand.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = doc.OuterXml;
                selectCommand.CommandType = CommandType.StoredProcedure;
                new SqlDataAdapter(selectCommand).Fill(tables);
            }
            // No result set is reported as a conversion error and an empty first table as missing
            // data; when there are several rows, only the first is returned.
            if (tables.Tables.Count == 0)
            {
                throw new Exception("Ошибка при преобразовании ответки по полису");
            }
            System.Collections.Generic.List<PEOPLES> list = loader.GetList(tables.Tables[0]);
            if (list.Count == 0)
            {
                throw new Exception("Не удалось получить информацию по полису");
            }
            return list[0];
        }

        public RECIPE GetRecipeCallback(XmlNode doc)
        {
            DataSet tables = new DataSet();
            SqlLoaderEx<RECIPE> recipeLoader = new SqlLoaderEx<RECIPE>();
            SqlLoaderEx<RECIPE_ITEM> itemLoader = new SqlLoaderEx<RECIPE_ITEM>();
            using (SqlConnection connection = new SqlConnection(AppConfig.ConnectionString))
            {
                SqlCommand selectCommand = new SqlCommand("USP_CALROREX_GET_RECIPE_CALLBACK_DATA", connection);
                selectCommand.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = doc.OuterXml;
                selectCommand.CommandType = CommandType.StoredProcedure;
                new SqlDataAdapter(selectCommand).Fill(tables);
            }
            if (tables.Tables.Count == 0)
            {
                throw new Exception("Ошибка при преобразовании ответки по полису");
            }
            System.Collections.Generic.List<RECIPE> list = recipeLoader.GetList(tables.Tables[0]);
            if (list.Count == 0)
            {
                throw new Exception("Не удалось получить информацию по рецепту");
            }
            // Items come from the second result set, which is read without a count check, so the
            // procedure must return at least two tables.
            list[0].Items = itemLoader.GetList(tables.Tables[1]);
            return list[0];
        }

        public void SendRecipe(string accessPointName, string fileName, RECIPE recipe)
        {
            this.Export(accessPointName, fileName, "USP_CALROREX_GET_RECIPE_DATA_XML", recipe);
        }

        /// <summary>
        /// Confirm and cancel take the same RECIPE as SendRecipe; only the procedure differs, so it
        /// alone decides what the file contains.
        /// </summary>
        public void SendRecipeConfirm(string accessPointName, string fileName, RECIPE recipe)
        {
            this.Export(accessPointName, fileName, "USP_CALROREX_GET_RECIPE_CONFIRM_DATA_XML", recipe);
        }

        public void SendRecipeCancel(string accessPointName, string fileName, RECIPE recipe)
        {
            this.Export(accessPointName, fileName, "USP_CALROREX_GET_RECIPE_CANCEL_DATA_XML", recipe);
        }

        /// <summary>
        /// item must not be null and accessPointName must name an existing access point; the same
        /// fileName is used for the local copy and as the name given to Send.
        /// </summary>
        public void Export(string accessPointName, string fileName, string procedureName, IExportItem item)
        {
            ACCESS_POINT_BL tbl = new ACCESS_POINT_BL(AppConfig.ConnectionString);
            ACCESS_POINT access_point = tbl.Load(accessPointName);
            if (access_point == null)
            {
                throw new Exception(string.Format("Заданная точка доступа не существует. {0}", accessPointName));
            }
            AccessPointManager manager = new AccessPointManager(access_point);
            // Files are written to a SendCALROREXData folder under the application directory, which is
            // created on first use.
            string str = System.IO.Path.Combine(Utils.AppDir(), "SendCALROREXData");
            if (!System.IO.Directory.Exists(str))
            {
                System.IO.Directory.CreateDirectory(str);
            }
            // The local file is overwritten on each export because the writer below opens it with
            // append set to false.
            string filename = System.IO.Path.Combine(str, fileName);
            XmlDocument document = new XmlDocument();
            // The procedure receives text shaped as XML > ITEM, where ITEM holds whatever
            // item.ToXml writes.
            XmlNode parent = Utils.AddNode(document, "XML", null);
            XmlNode node2 = Utils.AddNode(parent, "ITEM", null);
            item.ToXml(node2);
            DataSet tables = new DataSet();
            using (SqlConnection connection = new SqlConnection(AppConfig.ConnectionString))
            {
                SqlCommand selectCommand = new SqlCommand(procedureName, connection);
                selectCommand.Parameters.Add("@XML_DATA", SqlDbType.Xml).Value = document.InnerXml;
                selectCommand.CommandType = CommandType.StoredProcedure;
                using (SqlDataAdapter adapter = new SqlDataAdapter(selectCommand))
                {
                    adapter.Fill(tables);
                }
            }
            // The procedure must return exactly one table with one row and one column that holds
            // the complete output XML; #1, #2 and #3 tell which of the three checks failed.
            if (tables.Tables.Count != 1)
            {
                throw new Exception(string.Format("Данные из БД получены не корректные (#1)", new object[0]));
            }
            if (tables.Tables[0].Rows.Count != 1)
            {
                throw new Exception(string.Format("Данные из БД получены не корректные (#2)", new object[0]));
            }
            if (tables.Tables[0].Columns.Count != 1)
            {
                throw new Exception(string.Format("Данные из БД получены не корректные (#3)", new object[0]));
            }
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(filename, false, System.Text.Encoding.GetEncoding(AppConfig.DefaulEncoding)))
            {
                XmlDocument document2 = new XmlDocument();
                // The returned string is parsed again before saving, so malformed output throws
                // here instead of being sent, and the file is written in the encoding named by
                // AppConfig.DefaulEncoding.
                document2.InnerXml = tables.Tables[0].Rows[0][0].ToString();
                document2.Save(writer);
            }
            // Send runs only after the using block has written and closed the file.
            manager.Send(filename, fileName);
        }
    }
}
