/*
 * Receives data from the ProApteka side of the integration and stores it in SQL Server for the
 * PrinoToCorp side, using one of three routes. Most entities are serialized with EntityToXml and
 * passed to the inherited SaveIntegrationMessage, along with ProApteka as source, PrinoToCorp as
 * destination and an entity tag. Compensated discounts are mapped to GARRONEX_* row types, turned
 * into DataTables by reflection in CreateDataTable, and bulk-copied by CopyRowsToDatabase.
 * Assortment plans, the goods classifier and product photos are loaded into session temporary
 * tables on one connection and then applied by a stored procedure on that same connection. The
 * bulk routes catch SqlException and report it as a failed PrinoToApiResponse carrying one
 * critical error message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using ralraRex.CommonEx;
using ralraRex.prinoTo.API.DAL;
using ralraRex.prinoTo.API.Models;
using ProAptekaEntity;

namespace ralraRex.prinoTo.API.SymeVan.DAL
{
    /// <summary>
    /// Adds ProApteka-specific save operations on top of PrinoToApiBl, using its Logger,
    /// SaveIntegrationMessage, EntityToXml, PerformSessionOperation and
    /// IntegrationMessageCommandTimeout members.
    /// </summary>
    public class ProAptekaBl : PrinoToApiBl
    {
        /// <summary>
        /// Writes any sequence of row objects into the table named after T. CreateDataTable
        /// enumerates the sequence once, so deferred LINQ projections passed in are evaluated
        /// there.
        /// </summary>
        protected PrinoToApiResponse SaveListToDatabase<T>(IEnumerable<T> compensatedDiscountItemList)
        {
            string tableName;
            var dataTable = CreateDataTable(compensatedDiscountItemList, out tableName);
            tableName = $"{tableName}_TMP";
            return CopyRowsToDatabase(dataTable, tableName);
        }

        public PrinoToApiResponse SaveCompensatedDiscountItemList(List<CompensatedDiscountItem> compensatedDiscountItemList)
        {
            // Select is lazy, so each GARRONEX_COMPENSATED_DISCOUNT_ITEM is built only when
            // CreateDataTable walks the sequence, and a constructor exception surfaces from inside
            // SaveListToDatabase. A null list throws ArgumentNullException right here.
            var items = compensatedDiscountItemList.Select(i => new GARRONEX_COMPENSATED_DISCOUNT_ITEM(i));
            var response = SaveListToDatabase(items);
            return response;
        }

        /// <summary>
        /// Saves discounts and their children into four _TMP tables in a fixed order: discounts,
        /// products, members, items. Each step is a separate bulk copy on its own connection. The
        /// method returns the first failing response, and rows from steps that already succeeded
        /// stay in their tables.
        /// </summary>
        public PrinoToApiResponse SaveCompensatedDiscountList(List<CompensatedDiscount> compensatedDiscountList)
        {
            PrinoToApiResponse response = null;

            var discounts = compensatedDiscountList.Select(i => new GARRONEX_COMPENSATED_DISCOUNT(i));
            response = SaveListToDatabase(discounts);

            if (!response.Result)
                return response;

            // Flattens the Products of every discount into one sequence. A discount whose
            // Products, Members or Items is null makes the inner Select throw
            // ArgumentNullException during enumeration.
            var products = compensatedDiscountList.SelectMany(d => d.Products.Select(p => new GARRONEX_COMPENSATED_DISCOUNT_PRODUCT(p)));
            response = SaveListToDatabase(products);

            if (!response.Result)
                return response;

            var members = compensatedDiscountList.SelectMany(d => d.Members.Select(p => new GARRONEX_COMPENSATED_DISCOUNT_MEMBER(p)));
            response = SaveListToDatabase(members);

            if (!response.Result)
                return response;

            // These nested items go to the same GARRONEX_COMPENSATED_DISCOUNT_ITEM_TMP table that
            // SaveCompensatedDiscountItemList fills, since both map to that type.
            var items = compensatedDiscountList.SelectMany(d => d.Items.Select(p => new GARRONEX_COMPENSATED_DISCOUNT_ITEM(p)));
            response = SaveListToDatabase(items);

            return response;
        }

        /// <summary>
        /// Sends a marker holding only an id. For discountId 42 the body is
        /// &lt;ArrayOfCompensatedDiscount&gt;&lt;CompensatedDiscount&gt;&lt;Id&gt;42&lt;/Id&gt;&lt;/CompensatedDiscount&gt;&lt;/ArrayOfCompensatedDiscount&gt;,
        /// indented by XDocument.ToString. It is stored as a CompensatedDiscount integration
        /// message.
        /// </summary>
        public PrinoToApiResponse CommitCompensatedDiscount(int discountId)
        {
            var doc = new XDocument(
                new XElement("ArrayOfCompensatedDiscount",
                    new XElement("CompensatedDiscount",
                        new XElement("Id", discountId)
                        )));

            var xml = doc.ToString();

            return SaveIntegrationMessage(IntegrationSystem.ProApteka, IntegrationSystem.PrinoToCorp, IntegrationEntity.CompensatedDiscount, xml);
        }

        /// <summary>
        /// Loads one assortment plan into three temporary tables and applies it with
        /// USP_INTEGRATION_ASSORTMENT_PLAN_SAVE. Every row carries the plan's IdAssortment, which
        /// is what links goods and distributor rows to the plan rows. Only SqlException is caught;
        /// any other exception leaves the method without the FINISH log line.
        /// </summary>
        public PrinoToApiResponse UploadAssortmentPlan(MarketingAssortmentPlanEx assortmentPlan)
        {
            Logger.Info($"START [SaveIntegrationMessage] sourceSystem: {IntegrationSystem.ProApteka}; destSystem: {IntegrationSystem.PrinoToCorp}; entityType: {IntegrationEntity.AssortmentPlan}");
            bool resultOK;

            var messages = new List<PrinoToApiMessage>();

            // Each Column call gives a name, CLR type, SQL type and optional size. The Row calls
            // below pass values by position, so their argument order must match the column order
            // declared here.
            var assortmentPlanBulk = new BulkInsertBuilder("#AssortmentPlan")
                .Column("IdAssortment", typeof(int), SqlDbType.Int)
                .Column("Code", typeof(string), SqlDbType.NVarChar, 50)
                .Column("Name", typeof(string), SqlDbType.NVarChar, 155)
                .Column("IdDepartment", typeof(int), SqlDbType.Int)
                .Column("DateFrom", typeof(DateTime), SqlDbType.DateTime)
                .Column("DateTo", typeof(DateTime), SqlDbType.DateTime)
                .Column("DateApproving", typeof(DateTime), SqlDbType.DateTime)
                ;

            var assortmentPlanGoodsBulk = new BulkInsertBuilder("#AssortmentPlanGoods")
                .Column("IdAssortment", typeof(int), SqlDbType.Int)
                .Column("IdProduct", typeof(int), SqlDbType.Int)
                .Column("IdGoodsCategory", typeof(int), SqlDbType.Int)
                .Column("SafetyStock", typeof(int), SqlDbType.Int)
                .Column("ThresholdOrdering", typeof(int), SqlDbType.Int)
                .Column("MaxBalance", typeof(int), SqlDbType.Int)
                .Column("MinSafetyStock", typeof(int), SqlDbType.Int)
                .Column("IdAssortmentType", typeof(int), SqlDbType.Int)
                .Column("IsDeleted", typeof(bool), SqlDbType.Bit);

            var assortmentPlanDistributorBulk = new BulkInsertBuilder("#AssortmentPlanDistributor")
                .Column("IdAssortment", typeof(int), SqlDbType.Int)
                .Column("IdProduct", typeof(int), SqlDbType.Int)
                .Column("Code", typeof(string), SqlDbType.NVarChar, 50)
                .Column("Priority", typeof(string), SqlDbType.Int);

            try
            {
                // All bulk inserts and the procedure share this one connection. Names starting
                // with # are SQL Server local temporary tables, visible only in the session that
                // created them, so work on another connection could not see these rows.
                using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                {
                    // With no departments at all, the plan still gets a single row with
                    // IdDepartment 0 and null dates. When departments exist, only non-deleted ones
                    // produce rows, so a plan whose departments are all deleted yields no plan
                    // row.
                    if (assortmentPlan.Departments.Count == 0)
                    {
                        assortmentPlanBulk.Row(
                            assortmentPlan.IdAssortment,
                            assortmentPlan.Code,
                            assortmentPlan.Name,
                            0,
                            null,
                            null,
                            null);
                    }
                    else
                    {
                        foreach (var department in assortmentPlan.Departments.Where(x => !x.IsDeleted))
                        {
                            assortmentPlanBulk.Row(
                                assortmentPlan.IdAssortment,
                                assortmentPlan.Code,
                                assortmentPlan.Name,
                                department.IdDepartment,
                                assortmentPlan.DateFrom,
                                assortmentPlan.DateTo,
                                assortmentPlan.DateApproving);
                        }
                    }

                    // Goods rows are added for every item, deleted or not, and a null IsDeleted is
                    // written as false.
                    foreach (var goods in assortmentPlan.Goods)
                    {
                        assortmentPlanGoodsBulk.Row(
                            assortmentPlan.IdAssortment,
                            goods.IdProduct,
                            goods.IdGoodsCategory,
                            goods.SafetyStock,
                            goods.ThresholdOrdering,
                            goods.MaxBalance,
                            goods.MinSafetyStock,
                            goods.IdAssortmentType,
                            goods.IsDeleted ?? false);
                    }

                    foreach (var distributor in assortmentPlan.Distributors)
                    {
                        assortmentPlanDistributorBulk.Row(
                            assortmentPlan.IdAssortment,
                            distributor.IdProduct,
                            distributor.Code,
                            distributor.Priority
                            );
                    }

                    // Until here rows are only buffered. The three tables are loaded in this
                    // order, and all of them before the procedure runs.
                    assortmentPlanBulk.BulkInsert(connection);
                    assortmentPlanGoodsBulk.BulkInsert(connection);
                    assortmentPlanDistributorBulk.BulkInsert(connection);

                    // The timeout is the inherited IntegrationMessageCommandTimeout, the same
                    // value every procedure call in this class uses.
                    using (var command = new SqlCommand("USP_INTEGRATION_ASSORTMENT_PLAN_SAVE", connection) { CommandType = CommandType.StoredProcedure })
                    {
                        command.CommandTimeout = IntegrationMessageCommandTimeout;
                        command.ExecuteNonQuery();
                    }
                    resultOK = true;
                }
            }
            catch (SqlException exception)
            {
                // The SQL error number and text become a critical error message. The item fields
                // stay 0 and empty because the error is not tied to one item.
                messages.Add(new PrinoToApiMessage(exception.Number, exception.Message, 0, string.Empty,
                    EEFarmaApiMessage.Error, true));
                resultOK = false;
            }
            finally
            {
                // Logs each collected message. The list is non-empty only after the catch has run.
                // This block also runs when a non-SQL exception escapes, but then there is nothing
                // to log.
                foreach (var message in messages)
                {
                    Logger.Error(
                        $"ERROR [{message.Code}] \"{message.Message}\"; ItemId: \"{message.ItemId}\"; ItemGuid: \"{message.ItemGuid}\"; IsCritical: {message.IsCritical}");
                }
            }

            // resultOK is always assigned by this point: the try sets it to true on success and
            // the catch sets it to false.
            var response = new PrinoToApiResponse(resultOK);
            response.Messages.AddRange(messages);

            Logger.Info(
                $"FINISH [SaveIntegrationMessage] sourceSystem: {IntegrationSystem.ProApteka}; destSystem: {IntegrationSystem.PrinoToCorp}; entityType: {IntegrationEntity.AssortmentPlan}");

            return response;
        }

        /// <summary>
        /// This method and most Save* methods below differ only in the entity tag and payload type.
        /// EntityToXml serializes the payload, and SaveIntegrationMessage stores it with ProApteka
        /// as source and PrinoToCorp as destination.
        /// </summary>
        public PrinoToApiResponse UploadOptimalPrice(List<MarketingAssortmentPlanOptimalPrice> optimalPrices)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.OptimalPrice,
                EntityToXml(optimalPrices));
        }

        public PrinoToApiResponse SaveDepartment(List<Department> departmentList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.Department,
                EntityToXml(departmentList));
        }

        /// <summary>
        /// Takes the Company type from the ProAptekaEntity.v2 namespace rather than one brought in
        /// by the using directives.
        /// </summary>
        public PrinoToApiResponse SaveCompany(List<ProAptekaEntity.v2.Company> companyList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.Company,
                EntityToXml(companyList));
        }

        public PrinoToApiResponse SaveDistributor(List<Distributor> distributorList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.Distributor,
                EntityToXml(distributorList));
        }

        public PrinoToApiResponse SaveMarketingContract(List<MarketingContract> marketingContractList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.MarketingContract,
                EntityToXml(marketingContractList));
        }

        public PrinoToApiResponse SaveMarketingEvent(List<MarketingEvent> marketingEventList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.MarketingEvent,
                EntityToXml(marketingEventList));
        }

        public PrinoToApiResponse SaveFacingPlace(List<FacingPlace> facingPlaceList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.FacingPlace,
                EntityToXml(facingPlaceList));
        }

        /// <summary>
        /// Builds category rows and goods-to-category link rows in one pass over goodsCategoryList.
        /// It then saves them in two stages on one connection, each stage a bulk insert followed by
        /// its procedure.
        /// </summary>
        public PrinoToApiResponse SaveGoodsClassifier(IEnumerable<GoodsCategory> goodsCategoryList)
        {
            Logger.Info($"START [SaveIntegrationMessage] sourceSystem: {IntegrationSystem.ProApteka}; destSystem: {IntegrationSystem.PrinoToCorp}; entityType: {IntegrationEntity.GoodsClassifier}");
            bool resultOK;

            var messages = new List<PrinoToApiMessage>();

            var goodsCategoryBulk = new BulkInsertBuilder("#GoodsCategory")
                .Column("Id", typeof(int), SqlDbType.Int)
                .Column("IdParent", typeof(int), SqlDbType.Int)
                .Column("Name", typeof(string), SqlDbType.NVarChar, 155)
                .Column("IsDeleted", typeof(bool), SqlDbType.Bit)
                .Column("Code", typeof(string), SqlDbType.NVarChar, 50);

            // C_Es receives each goods item's Guid_Es. IdGoodsCategory comes from the enclosing
            // category's Id, not from the goods item.
            var goodsInCategoryBulk = new BulkInsertBuilder("#tmpGoodsInCategory")
                .Column("C_Es", typeof(Guid), SqlDbType.UniqueIdentifier)
                .Column("Rating", typeof(int), SqlDbType.Int)
                .Column("IdGoodsCategory", typeof(int), SqlDbType.Int);

            try
            {
                using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                {
                    foreach (var goodsCategory in goodsCategoryList)
                    {
                        goodsCategoryBulk.Row(
                            goodsCategory.Id,
                            goodsCategory.IdParent,
                            goodsCategory.Name,
                            goodsCategory.IsDeleted ?? false,
                            goodsCategory.Code);
                        // A null GoodsInCategory is skipped, so such a category adds only its own
                        // row.
                        if (goodsCategory.GoodsInCategory != null)
                        {
                            foreach (var goods in goodsCategory.GoodsInCategory)
                            {
                                goodsInCategoryBulk.Row(goods.Guid_Es, goods.Rating, goodsCategory.Id);
                            }
                        }
                    }
                    // Categories are loaded and USP_GARRONEX_GOODS_CATEGORY_SAVE runs before any
                    // link rows are loaded, even though both buffers were filled above. If the
                    // first procedure fails, the catch is reached and no links are inserted.
                    goodsCategoryBulk.BulkInsert(connection);

                    using (var command = new SqlCommand("USP_GARRONEX_GOODS_CATEGORY_SAVE", connection) { CommandType = CommandType.StoredProcedure })
                    {
                        command.CommandTimeout = IntegrationMessageCommandTimeout;
                        command.ExecuteNonQuery();
                    }

                    goodsInCategoryBulk.BulkInsert(connection);

                    using (var command = new SqlCommand("USP_GARRONEX_GOODS_IN_CATEGORY_SAVE", connection) { CommandType = CommandType.StoredProcedure })
                    {
                        command.CommandTimeout = IntegrationMessageCommandTimeout;
                        command.ExecuteNonQuery();
                    }
                    resultOK = true;
                }
            }
            catch (SqlException exception)
            {
                messages.Add(new PrinoToApiMessage(exception.Number, exception.Message, 0, string.Empty,
                    EEFarmaApiMessage.Error, true));
                resultOK = false;
            }
            finally
            {
                foreach (var message in messages)
                {
                    Logger.Error(
                        $"ERROR [{message.Code}] \"{message.Message}\"; ItemId: \"{message.ItemId}\"; ItemGuid: \"{message.ItemGuid}\"; IsCritical: {message.IsCritical}");
                }
            }

            var response = new PrinoToApiResponse(resultOK);
            response.Messages.AddRange(messages);

            Logger.Info(
                $"FINISH [SaveIntegrationMessage] sourceSystem: {IntegrationSystem.ProApteka}; destSystem: {IntegrationSystem.PrinoToCorp}; entityType: {IntegrationEntity.GoodsClassifier}");

            return response;
        }

        /// <summary>
        /// Wraps one integer in XML: type 2 gives
        /// &lt;AnalogGroupOptions&gt;&lt;Option&gt;2&lt;/Option&gt;&lt;/AnalogGroupOptions&gt;,
        /// stored as an AnalogGroupOptions message.
        /// </summary>
        public PrinoToApiResponse SaveAnalogGroupOptions(int type)
        {
            var doc = new XDocument(
                new XElement("AnalogGroupOptions",
                    new XElement("Option", type)));

            var xml = doc.ToString();

            return SaveIntegrationMessage(IntegrationSystem.ProApteka, IntegrationSystem.PrinoToCorp, IntegrationEntity.AnalogGroupOptions, xml);
        }

        public PrinoToApiResponse SaveBonusUnit(List<BonusUnit> bonusUnitList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.BonusUnit,
                EntityToXml(bonusUnitList));
        }

        public PrinoToApiResponse SaveMarketingActualGoods(List<MarketingActualGoodsEx> marketingActualGoodsExList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.MarketingActualGoods,
                EntityToXml(marketingActualGoodsExList));
        }

        public PrinoToApiResponse SaveMarketingKeyPhraseType(List<MarketingKeyPhraseType> marketingKeyPhraseTypeList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.MarketingKeyPhraseType,
                EntityToXml(marketingKeyPhraseTypeList));
        }

        public PrinoToApiResponse SaveMarketingKeyPhrase(List<MarketingKeyPhrase> marketingKeyPhraseList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.MarketingKeyPhrase,
                EntityToXml(marketingKeyPhraseList));
        }

        /// <summary>
        /// Unlike its neighbours, passes a single Promotion to EntityToXml rather than a list.
        /// </summary>
        public PrinoToApiResponse SavePromotion(Promotion promotion)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.Promotion,
                EntityToXml(promotion));
        }

        /// <summary>
        /// Both session calls delegate to PerformSessionOperation with the same source and
        /// destination systems and differ only in Open versus Close.
        /// </summary>
        public PrinoToApiResponse OpenSession(IntegrationType integrationType)
        {
            return PerformSessionOperation(SessionOperation.Open, IntegrationSystem.ProApteka, IntegrationSystem.PrinoToCorp, integrationType);
        }

        public PrinoToApiResponse CloseSession(IntegrationType integrationType)
        {
            return PerformSessionOperation(SessionOperation.Close, IntegrationSystem.ProApteka, IntegrationSystem.PrinoToCorp, integrationType);
        }

        public PrinoToApiResponse SaveFactMarketing(List<FactMarketing> factMarketingList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.FactMarketing,
                EntityToXml(factMarketingList));
        }

        public PrinoToApiResponse SaveMarketingEventPlanDepartment(List<MarketingEventPlanDepartment> marketingEventPlanDepartmentList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.MarketingEventPlanDepartment,
                EntityToXml(marketingEventPlanDepartmentList));
        }

        /// <summary>
        /// Loads photos into #ProductPhotos and applies them with
        /// USP_GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO_SAVE on the same connection. It follows the
        /// same pattern as UploadAssortmentPlan but writes no START or FINISH log lines.
        /// </summary>
        public PrinoToApiResponse UploadProductPhotos(List<MarketingEventProductPhoto> productPhotos)
        {
            bool resultOK;

            var messages = new List<PrinoToApiMessage>();

            // A size of -1 on VarBinary means varbinary(max), so FileData is not limited to a
            // fixed length.
            var productPhotoBulk = new BulkInsertBuilder("#ProductPhotos")
                .Column("IdProduct", typeof(int), SqlDbType.Int)
                .Column("Guid_Es", typeof(Guid), SqlDbType.UniqueIdentifier)
                .Column("FileData", typeof(byte[]), SqlDbType.VarBinary, -1);

            try
            {
                using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                {
                    foreach (var marketingEventProductPhoto in productPhotos)
                    {
                        productPhotoBulk.Row(
                            marketingEventProductPhoto.IdProduct,
                            marketingEventProductPhoto.Guid_Es,
                            marketingEventProductPhoto.FileData);
                    }
                    // The temp table is loaded before the procedure runs, on this same connection,
                    // so the procedure's session can see the rows.
                    productPhotoBulk.BulkInsert(connection);

                    using (var command = new SqlCommand("USP_GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO_SAVE", connection) { CommandType = CommandType.StoredProcedure })
                    {
                        command.CommandTimeout = IntegrationMessageCommandTimeout;
                        command.ExecuteNonQuery();
                    }
                    resultOK = true;
                }
            }
            catch (SqlException exception)
            {
                messages.Add(new PrinoToApiMessage(exception.Number, exception.Message, 0, string.Empty,
                    EEFarmaApiMessage.Error, true));
                resultOK = false;
            }
            finally
            {
                foreach (var message in messages)
                {
                    Logger.Error(
                        $"ERROR [{message.Code}] \"{message.Message}\"; ItemId: \"{message.ItemId}\"; ItemGuid: \"{message.ItemGuid}\"; IsCritical: {message.IsCritical}");
                }
            }

            var response = new PrinoToApiResponse(resultOK);
            response.Messages.AddRange(messages);

            return response;
        }

        public PrinoToApiResponse SaveMarketingEventPlanPhoto(List<MarketingEventPlanPhoto> marketingEventPlanPhotoList)
        {
            return SaveIntegrationMessage(IntegrationSystem.ProApteka,
                IntegrationSystem.PrinoToCorp,
                IntegrationEntity.MarketingEventPlanPhoto,
                EntityToXml(marketingEventPlanPhotoList));
        }

        /// <summary>
        /// Bulk-copies dt into tableName on a connection that is opened here and disposed at the
        /// end. No column mappings are set, so SqlBulkCopy matches DataTable columns to table
        /// columns by position. The destination table must therefore list its columns in the same
        /// order CreateDataTable gives them. An empty dt copies no rows.
        /// </summary>
        public PrinoToApiResponse CopyRowsToDatabase(DataTable dt, string tableName)
        {
            #region logging

            Logger.Info($"START: Bulk insert data into temp table {tableName}");
            #endregion

            var resultOK = false;
            var messages = new List<PrinoToApiMessage>();
            try
            {
                using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                {
                    // The connection must be opened explicitly here, because SqlBulkCopy built on
                    // an existing SqlConnection requires it to be open already.
                    connection.Open();

                    using (var bulkCopy = new SqlBulkCopy(connection))
                    {
                        bulkCopy.DestinationTableName = tableName;
                        bulkCopy.WriteToServer(dt);
                    }
                }
                // Set only after the using block ends, so a SqlException thrown while copying
                // still goes to the catch with resultOK left false.
                resultOK = true;
            }
            catch (SqlException exception)
            {
                messages.Add(new PrinoToApiMessage(exception.Number, exception.Message, 0, string.Empty, EEFarmaApiMessage.Error, true));
                resultOK = false;
            }
            finally
            {
                foreach (var message in messages)
                {
                    #region logging

                    Logger.Error(
                        $"ERROR [{message.Code}] \"{message.Message}\"; ItemId: \"{message.ItemId}\"; ItemGuid: \"{message.ItemGuid}\"; IsCritical: {message.IsCritical}");
                    #endregion
                }
            }

            var response = new PrinoToApiResponse(resultOK);
            response.Messages.AddRange(messages);
            #region logging

            Logger.Info($"FINISH: Bulk insert data into temp table {tableName}");
            #endregion
            return response;
        }

        /// <summary>
        /// Builds a DataTable with one column per public property of T, in GetProperties order, and
        /// one row per item. It also reports T's name through tableName.
        /// </summary>
        public DataTable CreateDataTable<T>(IEnumerable<T> list, out string tableName)
        {
            // Uses the static type T, not each item's runtime type, so properties that exist only
            // on a subclass are not copied.
            var type = typeof(T);
            var props = type.GetProperties();
            // The table name is the bare type name. SaveListToDatabase adds "_TMP", so
            // GARRONEX_COMPENSATED_DISCOUNT is written to GARRONEX_COMPENSATED_DISCOUNT_TMP.
            tableName = type.Name;
            var dataTable = new DataTable();
            foreach (var info in props)
            {
                // DataColumn cannot take a Nullable<T> type, so a property of type int? becomes an
                // int column, while a plain reference or value type is used as is.
                dataTable.Columns.Add(new DataColumn(info.Name, Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType));
            }
            foreach (var entity in list)
            {
                // Values are read in the same props order used for the columns, so each value
                // lands in its own column. Reflection runs once per property per row: for example,
                // 1000 items with 8 properties make 8000 GetValue calls.
                var values2 = new object[props.Length];
                for (var i = 0; i < props.Length; i++)
                {
                    values2[i] = props[i].GetValue(entity, null);
                }
                // Rows.Add with an object array fills columns by position and checks each value
                // against the column type, so a mismatch throws here rather than at the server.
                dataTable.Rows.Add(values2);
            }
            return dataTable;
        }

    }
}
