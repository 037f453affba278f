/*
 * Runs the database reads and writes behind CachedPricing. LoadFull pulls all pricing model
 * reference lists through PricingModelLoader using the current connection string. The other
 * methods each run one parameterized SQL text or stored procedure through CustomDataService and
 * convert the scalar or row results with Utils helpers. No method keeps state between calls, so
 * caching is left to the caller. The nested LastLotInfoLoader turns the two result sets of the
 * last-lots procedure into LAST_LOT_INFO items, each holding one group and its matching lots.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using System.Data.SqlClient;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Compilation
{
    public class CachedPricingBl
    {
        /// <summary>
        /// Every list is filtered by modelId; only scales, scale types and conditions also receive
        /// id_Pricing_Adprice_Scale_Type. A new loader is created on each call.
        /// </summary>
        public void LoadFull(long? modelId,
            out List<PRICING_PRICING_MODEL> modelList,
            out List<PRICING_ADPRICE_SCALE> adpriceScaleList,
            out List<PRICING_ADPRICE_SCALE_TYPE> adpriceScaleTypeList,
            out List<PRICING_CONDITION> conditionList,
            out List<PRICING_CONDITION_PARAM> conditionParamList,
            out List<PRICING_EXTREME_ADPRICE_SCHEMA> extremeAdpriceSchema,
            out List<PRICING_EXTREME_ADPRICE_SCHEMA_TYPE> extremeAdpriceSchemaType,
            out List<PRICING_MIN_ADPRICE_SCHEMA> minAdpriceSchema,
            out List<PRICING_MIN_ADPRICE_SCHEMA_TYPE> minAdpriceSchemaType,
            out List<PRICING_PRICE_CALC_ENTRY_FORMULA> calcFormula,
            out List<PRICING_PRICE_CALC_SCHEMA> calcSchema,
            out List<PRICING_PRICE_CALC_SCHEMA_TYPE> calcSchemaType,
            out List<PRICING_ROUND_SCALE> roundScaleList,
            out List<PRICING_ROUND_SCHEMA> roundSchema,
            long? id_Pricing_Adprice_Scale_Type = null)
        {
            var loader = new PricingModelLoader(ConnectionStringProvider.Current);
            modelList = loader.GetModels(modelId);
            adpriceScaleList = loader.GetAdpriceScales(modelId, id_Pricing_Adprice_Scale_Type);
            adpriceScaleTypeList = loader.GetAdpriceScaleTypes(modelId, id_Pricing_Adprice_Scale_Type);
            conditionList = loader.GetConditions(modelId, id_Pricing_Adprice_Scale_Type);
            conditionParamList = loader.GetConditionParams(modelId);
            extremeAdpriceSchema = loader.GetExtremeAdpriceSchemas(modelId);
            extremeAdpriceSchemaType = loader.GetExtremeAdpriceSchemaTypes(modelId);
            minAdpriceSchema = loader.GetMinAdpriceSchemas(modelId);
            minAdpriceSchemaType = loader.GetMinAdpriceSchemaTypes(modelId);
            calcFormula = loader.GetFormulas(modelId);
            calcSchema = loader.GetCalcSchemas(modelId);
            calcSchemaType = loader.GetCalcSchemaTypes(modelId);
            roundScaleList = loader.GetRoundScales(modelId);
            roundSchema = loader.GetRoundSchemas(modelId);
        }

        /// <summary>
        /// Takes only the first row the procedure returns, or null when it returns none. The
        /// supplier id is passed as given, including 0.
        /// </summary>
        public AssortmentPlanPosition GetAPPos(long idGoods, long idContractor, long idSupplier)
        {
            var apPosition = CustomDataService.ExecStoredProc("USP_ASSORTMENT_PLAN_LOAD_POSITION",
                CustomDataService.CreateNullableSqlParameter("@ID_GOODS", SqlDbType.BigInt, idGoods),
                CustomDataService.CreateNullableSqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt, idContractor),
                CustomDataService.CreateNullableSqlParameter("@ID_SUPPLIER", SqlDbType.BigInt, idSupplier))
                .AsCustomDataServiceReader<GenericCollectionDataLoader<AssortmentPlanPosition>>().Collection;
            if (apPosition.Count > 0)
                return apPosition[0];

            return null;
        }

        /// <summary>
        /// Reads the pricing model column of the store row; Utils.GetLong decides what a missing
        /// store or a NULL column turns into.
        /// </summary>
        public static long GetModelIdByStoreId(long storeId)
        {
            var modelId = CustomDataService.ExecText("SELECT ID_PRICING_PRICING_MODEL FROM STORE WHERE ID_STORE=@ID_STORE",
                CustomDataService.CreateNullableSqlParameter("@ID_STORE", SqlDbType.BigInt, storeId)).AsScalar();
            return Utils.GetLong(modelId);
        }

        #region Вычислитель цен

        /// <summary>
        /// Stores the given bytes in CALC_ASSEMBLY of one schema row as an image value; a schema id
        /// with no row updates nothing.
        /// </summary>
        public void UpdateCalculationSequence(byte[] assembly, long schemaId)
        {
            CustomDataService.ExecText(
                "UPDATE PRICING_PRICE_CALC_SCHEMA SET CALC_ASSEMBLY=@ASM WHERE ID_PRICING_PRICE_CALC_SCHEMA=@ID",
                CustomDataService.CreateNullableSqlParameter("@ASM", SqlDbType.Image, assembly),
                CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.BigInt, schemaId)).AsNonQuery();
        }

        /// <summary>
        /// Reads the formulas of one calculation schema directly, whereas LoadFull reads them for a
        /// whole model.
        /// </summary>
        public List<PRICING_PRICE_CALC_ENTRY_FORMULA> GetFormulas(long schemaId)
        {
            return CustomDataService.ExecText(
                "SELECT * FROM PRICING_PRICE_CALC_ENTRY_FORMULA WHERE ID_PRICING_PRICE_CALC_SCHEMA = @ID_SCHEMA",
                CustomDataService.CreateNullableSqlParameter("@ID_SCHEMA", SqlDbType.BigInt, schemaId)).
                AsCustomDataServiceReader<GenericCollectionDataLoader<PRICING_PRICE_CALC_ENTRY_FORMULA>>().
                Collection;
        }

        public bool CheckConditionDb(string command)
        {
            var res = CustomDataService.ExecStoredProc("USP_GET_CONDITION_RESULT",
                CustomDataService.CreateNullableSqlParameter("@QUERY", SqlDbType.NText, command)).AsScalar();
            return Utils.GetBool(res);
        }

        /// <summary>
        /// The query returns a row only for a supplier with USE_VAT=1. Any other supplier, or an
        /// unknown id, gives Utils.GetBool no value.
        /// </summary>
        public bool SupplierUseVat(long idSupplier)
        {
            var res = CustomDataService.ExecText("SELECT CONVERT(BIT, 1) FROM CONTRACTOR WHERE ID_CONTRACTOR=@ID_CONTRACTOR AND USE_VAT=1",
                CustomDataService.CreateNullableSqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt, idSupplier)).AsScalar();
            return Utils.GetBool(res);
        }

        /// <summary>
        /// Returns only ratios of the form 1/n with n above 1 that are not deleted. For example,
        /// 1/10 is included, while 2/10 and 1/1 are not.
        /// </summary>
        public List<PricingScalingRatio> GetScalings(long idGoods)
        {
            var res = CustomDataService.ExecText("SELECT NUMERATOR, DENOMINATOR FROM SCALING_RATIO WHERE ID_GOODS = @ID_GOODS AND NUMERATOR = 1 AND DENOMINATOR > 1 AND DATE_DELETED IS NULL",
                CustomDataService.CreateNullableSqlParameter("@ID_GOODS", SqlDbType.BigInt, idGoods))
                .AsCustomDataServiceReader<GenericCollectionDataLoader<PricingScalingRatio>>().Collection;
            return res;
        }

        public List<LAST_LOT_INFO> GetLastSupply(long idGoods, long idStore, long idContractor)
        {
            var res = CustomDataService.ExecStoredProc("USP_INVOICE_LAST_LOTS",
                CustomDataService.CreateNullableSqlParameter("@ID_GOODS", SqlDbType.BigInt, idGoods),
                CustomDataService.CreateNullableSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore),
                CustomDataService.CreateNullableSqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt, idContractor))
                .AsCustomDataServiceReader<LastLotInfoLoader>().Collection;

            return res;
        }

        /// <summary>
        /// Calls a separate procedure that returns only group rows, with no lots attached.
        /// </summary>
        public List<LAST_LOT_GROUP> GetLastLotInfoGroups()
        {
            var res = CustomDataService.ExecStoredProc("USP_INVOICE_LAST_LOTS_GROUPS")
                .AsCustomDataServiceReader<GenericCollectionDataLoader<LAST_LOT_GROUP>>().Collection;

            return res;
        }

        /// <summary>
        /// Reads the PRICE of one state-contract goods row; CachedPricing treats 0 as no price.
        /// </summary>
        public decimal GetGosContractGoodsPrice(Guid idGosContractGoods)
        {
            var res = CustomDataService.ExecText(@"SELECT 
              PRICE = GCG.PRICE
          FROM GOS_CONTRACT_GOODS GCG
          WHERE GCG.ID_GOS_CONTRACT_GOODS = @ID",
                CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, idGosContractGoods))
                .AsScalar();

            return Utils.GetDecimal(res);
        }

        /// <summary>
        /// Because of the inner join, a goods row whose contract is not found returns no value.
        /// </summary>
        public bool GetGosContractIsReferentPrice(Guid idGosContractGoods)
        {
            var res = CustomDataService.ExecText(@"SELECT 
          IS_REFERENT_PRICE = GC.REFERENT_PRICE
          FROM GOS_CONTRACT_GOODS GCG
          INNER JOIN GOS_CONTRACT GC ON GC.ID_GOS_CONTRACT = GCG.ID_GOS_CONTRACT
          WHERE GCG.ID_GOS_CONTRACT_GOODS = @ID",
                CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, idGosContractGoods))
                .AsScalar();

            return Utils.GetBool(res);
        }

        #endregion

        public long GetContractorByIdStore(long idStore)
        {
            var res = CustomDataService.ExecText("SELECT ID_CONTRACTOR FROM STORE WHERE ID_STORE = @ID",
                CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.BigInt, idStore)).AsScalar();
            return Utils.GetLong(res);
        }

        private class LastLotInfoLoader : GenericCollectionDataLoader<LAST_LOT_INFO>
        {
            /// <summary>
            /// Reads the reader's current result set into a new list by running a fresh generic
            /// loader over the same event args.
            /// </summary>
            private List<TItem> ReadCollection<TItem>(SqlDataReaderEventArgs e) where TItem : new()
            {
                GenericCollectionDataLoader<TItem> loader = new GenericCollectionDataLoader<TItem>();
                loader.Read(this, e);
                return loader.Collection;
            }

            protected override void InternalRead(SqlDataReader reader)
            {
                var args = new SqlDataReaderEventArgs(reader);

                // The first result set holds the groups, so it must be read before NextResult
                // moves to the next set.
                var groups = ReadCollection<LAST_LOT_GROUP>(args);

                // Without a second result set, the groups are dropped and Collection stays empty.
                if (reader.NextResult())
                {
                    var infos = ReadCollection<LOT_INFO>(args);
                    foreach (var group in groups)
                    {
                        var lotInfo = new LAST_LOT_INFO
                        {
                            Group = group,
                        };
                        // Each group scans all lots. A group with no matching lots is left out of
                        // Collection, so the output can have fewer items than there are groups.
                        var lotInfos = infos.FindAll(info => info.GROUP_ID == group.GROUP_ID);
                        if (lotInfos.Count > 0)
                        {
                            lotInfo.LotInfo.AddRange(lotInfos);
                            Collection.Add(lotInfo);
                        }
                    }
                }
            }
        }
    }
}
