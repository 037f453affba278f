/*
 * Server-side data access for state contracts (GOS_CONTRACT) and their goods lines, built on
 * CustomDataService stored-procedure and text calls. Load and LoadByCode read a contract with its
 * goods through GosContractLoader. Save sends the whole object as XML together with its RowGuid,
 * while Delete and Restore pass only the row Guid. The LoadItems overloads turn a list of goods
 * ids or contract ids into an XML parameter for one shared procedure. IsExistedGosContract opens
 * its own SqlConnection and uses Dapper with a session temp table, so its statements must run in
 * order on that one open connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using Dapper;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData;

namespace ralraRex.Contracts.Client.GosContract.Server
{
    public class GosContractBl
    {
        public GosContractBl()
        {
                
        }

        /// <summary>
        /// An empty Guid is sent as SQL NULL rather than as an all-zero identifier, and isCopy goes
        /// through as a bit. The contract is taken from the loader's Item.
        /// </summary>
        public BusinessObject.GOS_CONTRACT Load(Guid idGosContract, bool isCopy)
        {
            object sqlGuid = DBNull.Value;
            if (idGosContract != Guid.Empty)
                sqlGuid = idGosContract;
            return CustomDataService.ExecStoredProc("GOS_CONTRACT_LOAD",
                                                new[] { 
                              CustomDataService.CreateSqlParameter(
                                    "@ID_GOS_CONTRACT", SqlDbType.UniqueIdentifier
                                    , sqlGuid)
                            , CustomDataService.CreateSqlParameter(
                                    "@IS_COPY", SqlDbType.Bit
                                    , isCopy)
                            }).AsCustomDataServiceReader<GosContractLoader>().Item;
        }
        
        /// <summary>
        /// The key is passed separately from the XML body, so item.RowGuid must identify the
        /// contract being written.
        /// </summary>
        public void Save(BusinessObject.GOS_CONTRACT item)
        {
            CustomDataService.ExecStoredProc("GOS_CONTRACT_SAVE",
                                               new[]{
                            CustomDataService.CreateSqlParameter(
                                   "@ID_GOS_CONTRACT", SqlDbType.UniqueIdentifier
                                   , item.RowGuid)
                           ,CustomDataService.CreateSqlParameter(
                                   "@XMLDATA", SqlDbType.NText
                                   , ObjectXmlSerializer.ToXml(item).InnerXml)
                          }
                      ).AsNonQuery();
        }

        /// <summary>
        /// A null item is ignored; otherwise only item.Guid is sent, through the nullable parameter
        /// factory.
        /// </summary>
        public void Delete(DataRowItem item)
        {
            if (item == null) 
                return;

            CustomDataService.ExecStoredProc("GOS_CONTRACT_DEL",
                new[] { 
                       CustomDataService.CreateNullableSqlParameter(
                           "@id_gos_contract", SqlDbType.UniqueIdentifier
                           , item.Guid)
                    }).AsNonQuery();
        }

        /// <summary>
        /// Each id becomes an ID_GOODS element. LoadItemsFromContracts does the same with
        /// ID_CONTRACT, and both feed the same procedure, so the element name is the only thing
        /// that tells the two kinds of list apart in the parameter.
        /// </summary>
        public List<GOS_CONTRACT_GOODS> LoadItems(List<long> goodsList)
        {
            return LoadItems(ObjectXmlSerializer.ToXml(goodsList, "ID_GOODS"));
        }

        public List<GOS_CONTRACT_GOODS> LoadItemsFromContracts(List<Guid> contractsList)
        {
            return LoadItems(ObjectXmlSerializer.ToXml(contractsList, "ID_CONTRACT"));
        }

        /// <summary>
        /// The procedure's rows are read into a generic collection loader, and its Collection is
        /// returned.
        /// </summary>
        private List<GOS_CONTRACT_GOODS> LoadItems(XmlDocument xmlParams)
        {
            return CustomDataService.ExecStoredProc("GOS_CONTRACT_GOODS_LOAD_PARAMS", new[]{
                             CustomDataService.CreateSqlParameter(
                                    "@XMLPARAMS", SqlDbType.NText
                                    , xmlParams.InnerXml)}).AsCustomDataServiceReader<GenericCollectionDataLoader<GOS_CONTRACT_GOODS>>().Collection;
        }

        public void Restore(DataRowItem item)
        {
            if (item == null)
                return;

            CustomDataService.ExecStoredProc("GOS_CONTRACT_RESTORE",
                new[]{
                       CustomDataService.CreateNullableSqlParameter(
                           "@id_gos_contract", SqlDbType.UniqueIdentifier
                           , item.Guid)
                    }).AsNonQuery();
        }

        /// <summary>
        /// Looks for another non-deleted contract with the same CODE, excluding this contract's own
        /// ID_GOS_CONTRACT, which makes this a duplicate-code check. TOP 1 returns a single match
        /// even when several exist, and the scalar is converted by Utils.GetGuid.
        /// </summary>
        public Guid GetIdGosContractByCode(GOS_CONTRACT gosContract)
        {
            var dbIdGosContract = CustomDataService.ExecText(string.Format(@"SELECT TOP 1
              ID_GOS_CONTRACT
          FROM GOS_CONTRACT
          WHERE DATE_DELETED IS NULL
          AND CODE = @CODE
          AND ID_GOS_CONTRACT <> @ID"),
              new[]{
                  CustomDataService.CreateNullableSqlParameter("@CODE", SqlDbType.VarChar, gosContract.CODE),
                  CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, gosContract.ID_GOS_CONTRACT)
              }).AsScalar();

            return Utils.GetGuid(dbIdGosContract);
        }

        /// <summary>
        /// The loader is created here and filled by the reader call, so its collection can be
        /// returned afterwards. The procedure is keyed by the line's ID_GOS_CONTRACT_GOODS, and
        /// each row becomes an item displayed by its Name.
        /// </summary>
        public List<ContractListForGosContractGoodsItem> GetContractListForGosContractGoods(GOS_CONTRACT_GOODS goods)
        {
            GenericCollectionDataLoader<ContractListForGosContractGoodsItem> collection =
                new GenericCollectionDataLoader<ContractListForGosContractGoodsItem>();

            CustomDataService.ExecStoredProc("GOS_CONTRACT_GOODS_HAS_MOVEMENT", 
                                               new[]{
                            CustomDataService.CreateNullableSqlParameter(
                                   "@ID_GOS_CONTRACT_GOODS", SqlDbType.UniqueIdentifier
                                   , goods.ID_GOS_CONTRACT_GOODS)
                          }
                      ).AsCustomDataServiceReader(collection);

            return collection.Collection;
        }
        public bool IsExistedGosContract(Dictionary<Guid, long> lotDict)
        {
            bool exists = false;
            using (var dbConnection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                dbConnection.OpenConnection();

                // The temp table is dropped first if it already exists on this session, then
                // recreated empty, so CREATE TABLE does not fail on a leftover table of the same
                // name.
                dbConnection.Execute(@"
        IF (NOT OBJECT_ID('tempdb..#LOT_GOS_CONTRACT') IS NULL)
            DROP TABLE #LOT_GOS_CONTRACT
        CREATE TABLE #LOT_GOS_CONTRACT
        (
	        [ID_LOT_GLOBAL] UNIQUEIDENTIFIER,
            [ID_LOT] BIGINT
        )");

                if (lotDict != null)
                {
                    // Dapper runs the INSERT once per dictionary entry and binds each
                    // KeyValuePair's Key and Value to @Key and @Value, so every lot Guid/id pair
                    // becomes one row.
                    dbConnection.Execute(@"
        INSERT INTO #LOT_GOS_CONTRACT (
	         ID_LOT_GLOBAL, 
             ID_LOT)
        VALUES (
	         @Key
	        ,@Value)", lotDict);
                }

                // Yields 1 when any goods line has a lot whose ID_LOT_GLOBAL is in the temp table,
                // and no row otherwise. With a null or empty dictionary the table stays empty and
                // the method returns false.
                var result =
                    dbConnection.ExecuteScalar(
                        "SELECT TOP 1 1 FROM GOS_CONTRACT_GOODS GCG" +
                        " inner join LOT L ON L.ID_GOS_CONTRACT_GOODS = GCG.ID_GOS_CONTRACT_GOODS" +
                        " inner join #LOT_GOS_CONTRACT LGC ON LGC.ID_LOT_GLOBAL = L.ID_LOT_GLOBAL"
                        , commandType: System.Data.CommandType.Text);

                // The null check covers the no-match case before the unboxing cast to int.
                if ((result != null) && ((int) result == 1))
                {
                    exists = true;
                }
            }
            return exists;
        }

        /// <summary>
        /// A null, empty or whitespace code returns null without a database call; otherwise the
        /// contract is read by code through the same loader that Load uses.
        /// </summary>
        public BusinessObject.GOS_CONTRACT LoadByCode(string GKCode)
        {
            if (string.IsNullOrWhiteSpace(GKCode))
            {
                return null;
            }

            return CustomDataService.ExecStoredProc("GOS_CONTRACT_BY_CODE_LOAD",
                                                    new[] {
                              CustomDataService.CreateSqlParameter(
                                    "@CODE", SqlDbType.VarChar
                                    , GKCode)
                            }).AsCustomDataServiceReader<GosContractLoader>().Item;
        }
    }

    /// <summary>
    /// Row shape for the list returned by GetContractListForGosContractGoods. Only Name is mapped,
    /// and ToString shows it in list controls.
    /// </summary>
    public class ContractListForGosContractGoodsItem
    {
        [DataProperty]
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
