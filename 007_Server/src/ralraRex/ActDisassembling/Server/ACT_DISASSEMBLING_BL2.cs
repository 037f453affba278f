/*
 * Server-side operations for disassembly act documents and their items. Both constructors create a
 * DataService_BL and then call Init, which builds two SqlLoaders over that service; those loaders
 * back GetList, LoadItems and Load. SaveDocument sends the document as XML to a stored procedure
 * and writes the returned id and mnemocode back onto it, while Delete, Restore, Process and
 * UnProcess run procedures by global id through Guid2SqlString. Loading builds the document's item
 * list from several result tables, and the scaling-ratio methods supply numerators and
 * denominators for converting quantities and prices between units.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Text;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Server.Core;
using ralraRex.Common.Params;
using ralraRex.Common;
using ralraRex.MetaData;
using ralraRex.MetaData.Core.Interfaces;
using System.Xml;

using ralraRex.ActDisassembling.BusinessObjects;

using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.CommonEx;
using ralraRex.Gardelia;

///<summary>
/// BL-класс для ACT_DISASSEMBLING
///</summary>
namespace ralraRex.ActDisassembling.Server
{
	public class ACT_DISASSEMBLING_BL2: ServerComponent
	{
        /// <summary>
        /// Supplies the connection string and runs SQL text; it must be assigned before Init
        /// because both loaders are built from it.
        /// </summary>
        private DataService_BL dataService = null;
        private SqlLoader<ACT_DISASSEMBLING> loader;
        private SqlLoader<ACT_DISASSEMBLING_ITEM> loaderItem;
        #region Constructors

        public ACT_DISASSEMBLING_BL2()
        {
            dataService = new DataService_BL();

            // Init runs after dataService is set, since the loaders capture that instance.
            Init();
        }

        public ACT_DISASSEMBLING_BL2(String connectionString)
        {
            dataService = new DataService_BL(connectionString);

            Init();
        }

        #endregion Constructors

        #region Properties

        #endregion Properties

        #region IPOS Methods

        private void Init()
        {
            // loader serves document header rows (GetList, Load), and loaderItem serves item rows
            // (LoadItems, Load).
            loader = new SqlLoader<ACT_DISASSEMBLING>("MV_ACT_DISASSEMBLING", dataService);
            loaderItem = new SqlLoader<ACT_DISASSEMBLING_ITEM>("MV_ACT_DISASSEMBLING_ITEM", dataService);
        }

        public long SaveDocument(ACT_DISASSEMBLING doc)
        {
            // This check runs before any XML is built or any connection is opened, so if it
            // throws, nothing is saved.
            InventorySessionLock.CheckExistsOpenedInventorySession();

            System.Xml.XmlDocument xmlDoc = new XmlDocument();
            // The whole document is serialized under a root "XML" node and sent as a single NText
            // parameter.
            System.Xml.XmlNode xmlNode = Utils.AddNode(xmlDoc, "XML");
            doc.ToXml(xmlDoc, xmlNode);

            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                conn.Open();

                using (SqlCommandEx cmd = new SqlCommandEx("USP_ACT_DISASSEMBLING_SAVE", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.AddParameterIn("@ID_DOCUMENT", SqlDbType.BigInt, doc.ID_ACT_DISASSEMBLING);

                    cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlDoc.InnerXml);

                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        using (DataSet ds = new DataSet())
                        {
                            adapter.Fill(ds);

                            // The procedure's first table must hold at least one row: the id is
                            // read from its first cell and MNEMOCODE from the same row, and both
                            // are written onto doc so the caller's object matches what was stored.
                            long newId = ds.GetLong(0, 0);

                            doc.ID_ACT_DISASSEMBLING = newId;

                            string mnemocode = ds.Tables[0].Rows[0].GetString("MNEMOCODE");

                            doc.MNEMOCODE = mnemocode;

                            return newId;
                        }
                    }
                }
            }
        }

        public void Delete(Guid id_global)
        {
            // The GUID is embedded in the SQL text as a quoted literal, and Guid.Empty is sent as
            // NULL.
            string sql = string.Format("exec USP_ACT_DISASSEMBLING_DELETE {0}",
                Guid2SqlString(id_global));

            dataService.Execute(sql);
        }

        public void Restore(Guid id_global)
        {
            string sql = string.Format("exec USP_ACT_DISASSEMBLING_RESTORE {0}",
                Guid2SqlString(id_global));

            dataService.Execute(sql);
        }

        public void Process(Guid id_global)
        {
            // Process and UnProcess also pass the current user's GUID from SecurityContextEx as a
            // second argument.
            string sql = string.Format("exec USP_ACT_DISASSEMBLING_PROCESS {0},{1}",
                Guid2SqlString(id_global), Guid2SqlString(SecurityContextEx.USER_GUID));

            dataService.Execute(sql);
        }

        public void UnProcess(Guid id_global)
        {
            string sql = string.Format("exec USP_ACT_DISASSEMBLING_UNPROC {0},{1}",
                Guid2SqlString(id_global), Guid2SqlString(SecurityContextEx.USER_GUID));

            dataService.Execute(sql);
        }

        /// <summary>
        /// Рассчитываем прайс с пересчетом
        /// </summary>
        public decimal CalcPrice(decimal price, SCALING_RATIO scalingRatioFrom, SCALING_RATIO scalingRatioTo)
        {
            // Converts a price per source unit into a price per target unit by dividing by the
            // source ratio and multiplying by the target ratio. For example, price 100 with a
            // source ratio of 1/10 and a target of 1/2 gives 100*10/1 = 1000, then 1000*1/2 = 500.
            // A zero source NUMERATOR or target DENOMINATOR throws DivideByZeroException.
            return (price * scalingRatioFrom.DENOMINATOR / scalingRatioFrom.NUMERATOR) * scalingRatioTo.NUMERATOR / scalingRatioTo.DENOMINATOR;
        }

        public void GetItemsByBaseDoc(ACT_DISASSEMBLING doc, Guid docGuid)
        {
            // Expected result sets: table 0 holds the items, optional table 1 is passed to
            // AllocKiz, and optional table 2 holds boxes.
            using (DataSet ds = dataService.Execute(string.Format("EXEC USP_GET_ACT_DISASSEMBLING_ITEMS_BY_DOC {0}, {1}",
                doc.ID_ACT_DISASSEMBLING, Guid2SqlString(docGuid))))
            {
                SqlLoader<ACT_DISASSEMBLING_ITEM> loader = new SqlLoader<ACT_DISASSEMBLING_ITEM>(dataService);
                List<ACT_DISASSEMBLING_ITEM> items = loader.GetList(ds.Tables[0]);

                #region пересчитываем кол-во
                // QUANTITY =
                // QUANTITY_FROM*NUMERATOR_FROM*DENOMINATOR_TO/(NUMERATOR_TO*DENOMINATOR_FROM). For
                // example, 2 units with a source ratio of 1/1 and a target of 1/10 gives
                // 2*1*10/(1*1) = 20.
                items.Foreach<ACT_DISASSEMBLING_ITEM, decimal>(x => x.QUANTITY = ((x.QUANTITY_FROM
                                              * x.NUMERATOR_FROM
                                              * x.DENOMINATOR_TO)
                                              / (x.NUMERATOR_TO * x.DENOMINATOR_FROM)));
                #endregion

                // If the procedure returns only one table, null is passed.
                items.AllocKiz(Kz.Ext, ds.Tables.Count > 1 ? ds.Tables[1] : null, dataService);

                List<KizBox> boxes = new List<KizBox>();
                SqlLoaderEx<KizBox> loaderBox = new SqlLoaderEx<KizBox>();
                if (ds.Tables.Count > 2)
                {
                    boxes = loaderBox.GetList(ds.Tables[2]);
                }
                // Replaces doc.Items with a KizBoxList built from the new items, the boxes and the
                // previous doc.Items.
                doc.Items = new KizBoxList<ACT_DISASSEMBLING_ITEM>(doc, items, boxes, doc.Items);
            }
        }

        private string Guid2SqlString(Guid guid)
        {
            // For example, Guid.Empty becomes NULL, and any other GUID becomes its default
            // hyphenated form wrapped in single quotes, ready to be concatenated into SQL text.
            return guid != Guid.Empty ? '\'' + guid.ToString() + '\'' : "NULL";
        }

        /// <summary>
        /// Загрузка списка документов
        /// </summary>
        public List<ACT_DISASSEMBLING> GetList(string filter)
        {
            // The filter string is handed to the header loader unchanged.
            return loader.GetList(filter);
        }

        public String GetDocumentNumber()
        {
            return DOCUMENT_DALC.GetDocumentNumber(TABLE_DATA.ACT_DISASSEMBLING);
        }

        public IList GetScalingRatiosByGoodsID(long goodsId)
        {
            SCALING_RATIO_DALC dalc = new SCALING_RATIO_DALC();
            // A new SCALING_RATIO_DALC is created on every call.
            return dalc.ListByGoodsId(goodsId);
        }

        #endregion IPOS Methods

        #region RalraRex Methods

        public List<ACT_DISASSEMBLING_ITEM> LoadItems(string filter)
        {
            return loaderItem.GetList(filter);
        }

        public ACT_DISASSEMBLING Load(long id)
        {
            // Loads the stored document itself rather than a copy.
            return Load(id, false);
        }

        public ACT_DISASSEMBLING Load(long id, bool isCopy)
        {
            // An id of 0 is sent as NULL and isCopy as 1 or 0, so Load(0, true) runs "EXEC
            // USP_ACT_DISASSEMBLING_LOAD NULL, 1".
            string sql = string.Format("EXEC USP_ACT_DISASSEMBLING_LOAD {0}, {1}", id != 0 ? id.ToString() : "NULL", isCopy ? 1 : 0);

            using (DataSet ds = dataService.Execute(sql))
            {
                List<ACT_DISASSEMBLING> documents = loader.GetList(ds.Tables[0]);

                // Exactly one header row is required; zero or several rows throw, with the
                // requested id in the message.
                if (documents.Count != 1)
                {
                    throw new Exception(string.Format("Не найден документ ID={0}", id));
                }
                
                ACT_DISASSEMBLING doc = documents[0];

                // Table 1 (items) must exist, while tables 2 (for AllocKiz) and 3 (boxes) are
                // optional.
                List<ACT_DISASSEMBLING_ITEM> items = loaderItem.GetList(ds.Tables[1]);

                items.AllocKiz(Kz.Ext, ds.Tables.Count > 2 ? ds.Tables[2] : null, dataService);

                List <KizBox> boxes = new List<KizBox>();
                if (ds.Tables.Count > 3)
                {
                    boxes = new SqlLoaderEx<KizBox>().GetList(ds.Tables[3]);
                }
                doc.Items = new KizBoxList<ACT_DISASSEMBLING_ITEM>(doc, items, boxes, doc.Items);

                return doc;
            }
        }

        public ACT_DISASSEMBLING_ITEM LoadItem(long idLot)
        {
            // Table 0 of the result is mapped to a single item by SqlLoaderEx.LoadItem.
            string sql = string.Format("EXEC USP_ACT_DISASSEMBLING_ITEM_LOAD {0}", idLot);

            DataSet ds = dataService.Execute(sql);

            SqlLoaderEx<ACT_DISASSEMBLING_ITEM> loaderLD = new SqlLoaderEx<ACT_DISASSEMBLING_ITEM>();

            return loaderLD.LoadItem(ds.Tables[0]);
        }

        /// <summary>
        /// Makes two separate queries, one for the source ratio and one for the target ratio; a
        /// ratio that is not found leaves both of its values at 0.
        /// </summary>
        public void LoadScalingRatio(ACT_DISASSEMBLING_ITEM item)
        {
            int numerator, denominator;
            
            LoadNumeratorDenominator(item.ID_SCALING_RATIO_FROM, out numerator, out denominator);

            item.DENOMINATOR_FROM = denominator;
            item.NUMERATOR_FROM = numerator;

            LoadNumeratorDenominator(item.ID_SCALING_RATIO_TO, out numerator, out denominator);

            item.DENOMINATOR_TO = denominator;
            item.NUMERATOR_TO = numerator;
        }

        public void LoadNumeratorDenominator(long scalingRatioId, out int numerator, out int denominator)
        {
            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommand comm = new SqlCommand(string.Empty, conn))
                {
                    // The variables are assigned from at most one row. If no row matches, they
                    // keep the DBNull values set below, and those are later read as 0.
                    comm.CommandText = @"SELECT TOP 1 @NUMERATOR = NUMERATOR, @DENOMINATOR = DENOMINATOR 
                    FROM SCALING_RATIO(NOLOCK) WHERE ID_SCALING_RATIO = @ID_SCALING_RATIO";

                    SqlParameter paramNumerator = comm.Parameters.Add("@NUMERATOR", SqlDbType.Int);
                    paramNumerator.Direction = ParameterDirection.InputOutput;
                    paramNumerator.Value = DBNull.Value;

                    SqlParameter paramDenominator = comm.Parameters.Add("@DENOMINATOR", SqlDbType.Int);
                    paramDenominator.Direction = ParameterDirection.InputOutput;
                    paramDenominator.Value = DBNull.Value;

                    comm.Parameters.Add("@ID_SCALING_RATIO", SqlDbType.BigInt).Value = scalingRatioId;

                    conn.Open();
                    comm.CommandType = CommandType.Text;
                    // A very large timeout, so this lookup is not cut off by the default limit.
                    comm.CommandTimeout = Int32.MaxValue;
                    comm.ExecuteNonQuery();

                    // Null or DBNull becomes 0, so callers must treat a 0 numerator or denominator
                    // as a missing ratio before dividing by it.
                    numerator = paramNumerator.Value != null && paramNumerator.Value != DBNull.Value ? (int)paramNumerator.Value : 0;
                    denominator = paramDenominator.Value != null && paramDenominator.Value != DBNull.Value ? (int)paramDenominator.Value : 0;
                }
            }
        }

        #endregion RalraRex Methods
    }
}
