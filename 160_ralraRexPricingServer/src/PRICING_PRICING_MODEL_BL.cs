/*
 * Server-side business logic for pricing models, reaching SQL Server in three ways: Dapper for
 * linked models and the transactional save, plain SqlCommand calls for a scalar function and the
 * import, tab-order and replace procedures, and DataService_BL for the multi-result full load.
 * Loading one model goes through the PRICING_PRICING_MODEL_DALC instance that mainDALC also hands
 * to BusinessLogicBase. Apart from that DALC, no method keeps state between calls, so they can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.MetaData.Server;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.Common.Exceptions;
using System.Data.SqlClient;
using ralraRex.MetaData.TabOrder;
using System.Data;
using Dapper;
using ralraRex.Common.Params;

namespace ralraRex.Pricing.Server
{
	public class PRICING_PRICING_MODEL_BL : BusinessLogicBase
	{
		/// <summary>
		/// One DALC per business-logic object; mainDALC returns this same instance, so base-class
		/// operations and Load share it.
		/// </summary>
		private readonly PRICING_PRICING_MODEL_DALC _dalc = new PRICING_PRICING_MODEL_DALC();
		public override DALCBase mainDALC
		{ get { return _dalc; } }

		public List<Int64> LoadLinkedModels(Int64 idModel)
		{
			const string query =
				@"select ID_LINKED_MODEL from dbo.PRICING_LINKED_MODEL where ID_PRICING_PRICING_MODEL = @idModel";

			List<Int64> result;
			using (
				var connection = new SqlConnection(ConfigSystem.Configuration.ConnectionString)
				)
			{
				connection.OpenConnection();
				result = connection.Query<Int64>(query, new { idModel }).ToList();
			}
			return result;
		}

		/// <summary>
		/// Like LoadLinkedModels, but joins each link to its linked model to fetch the name; the
		/// column aliases must match LinkedModelProjection property names, because Dapper maps
		/// columns to properties by name. Rows come sorted by the linked model's NAME.
		/// </summary>
		public List<LinkedModelProjection> LoadLinkedModelProjections(Int64 idModel)
		{
			const string query =
			  @"
select 
	IdPrimaryModel = lm.ID_PRICING_PRICING_MODEL, 
	IdLinkedModel = lm.ID_LINKED_MODEL,
	Name = m.NAME
from dbo.PRICING_LINKED_MODEL lm
	join dbo.PRICING_PRICING_MODEL m on m.ID_PRICING_PRICING_MODEL = lm.ID_LINKED_MODEL
where lm.ID_PRICING_PRICING_MODEL = @idModel
order by m.NAME";

			List<LinkedModelProjection> result;
			using (
				var connection = new SqlConnection(ConfigSystem.Configuration.ConnectionString)
				)
			{
				connection.OpenConnection();
				result = connection.Query<LinkedModelProjection>(query, new { idModel }).ToList();
			}
			return result;
		}

		/// <summary>
		/// Saves a model and its whole link list in one call to USP_PRICING_PRICING_MODEL_SAVE
		/// inside a transaction. Null arguments are rejected up front, but an empty link list is
		/// accepted and passed on.
		/// </summary>
		public void SaveModel(PRICING_PRICING_MODEL model, List<PRICING_LINKED_MODEL> linkedModels)
		{
			if (model == null)
				throw new ArgumentNullException("model");

			if (linkedModels == null)
				throw new ArgumentNullException("linkedModels");

			using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				connection.OpenConnection();
				using (var tran = connection.BeginTransaction())
				{
					try
					{
						// Dapper turns each property into a parameter of the same name, so these
						// names must match the procedure's parameters, not the model's fields; for
						// example @minimalAdPrice carries EXTREME_PRICE_DELTA. Lookup IDs of 0 are
						// sent as NULL: ID_PRICING_ROUND_SCHEMA = 0 gives @roundSchemaId NULL,
						// while 12 stays 12.
						var prms = new
						{
							id = model.ID_PRICING_PRICING_MODEL,
							name = model.NAME,
							desc = model.DESCRIPTION,
							useLast = model.USE_LAST_PRICE,
							minimalAdPrice = model.EXTREME_PRICE_DELTA,
							adpricePercentDf = model.ADPRICE_PERCENT_DF,
							adpricePercentDfZhnvls = model.ADPRICE_PERCENT_DF_ZHNVLS,
							maxAdpricePercentDf = model.MAX_ADPICE_PERCENT_DF,
							maxAdpricePercentDfZhnvls = model.MAX_ADPICE_PERCENT_DF_ZHNVLS,
							calcSupplierPriceFromSum = model.CALC_SUPPLIER_PRICE_FROM_SUM,
							includeSupplierNds = model.INCLUDE_SUPPLIER_NDS,
							useRetailNds = model.USE_RETAIL_NDS,
							roundingSchemaId = model.ID_PRICING_ROUND_SCHEMA == 0 ? (Int64?)null : model.ID_PRICING_ROUND_SCHEMA,
							adpriceScaleType = model.ID_PRICING_ADPRICE_SCALE_TYPE == 0 ? (Int64?)null : model.ID_PRICING_ADPRICE_SCALE_TYPE,
							extremeAdpriceType = model.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE == 0 ? (Int64?)null : model.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE,
							priceType = model.PRICE_TYPE,
							priceCalcSchemaType = model.ID_PRICING_PRICE_CALC_SCHEMA_TYPE == 0 ? (Int64?)null : model.ID_PRICING_PRICE_CALC_SCHEMA_TYPE,
							useAp = model.USE_AP,
							extremeApIncludeSupplier = model.EXTREME_ADPRICE_INCLUDE_SUPPLIER_ADPRICE,
							tabOrder = model.TAB_ORDER,
							useLastPriceRange = model.USE_LAST_PRICE_RANGE,
							lastPriceRangeFrom = model.LAST_PRICE_RANGE_FROM,
							lastPriceRangeTo = model.LAST_PRICE_RANGE_TO,
							allowRevaluateBelowApMinadprice = model.ALLOW_REVALUATE_BELOW_APMINADPRICE,
							allowRevaluateAboveApMaxadprice = model.ALLOW_REVALUATE_ABOVE_APMAXADPRICE,
							denyRevaluateBeloMinadprice = model.DENY_REVALUATE_BELOW_MINADPRICE,
							revaluationMinadprice = model.REVALUATION_MINADPRICE,
							minAdpriceSchemaType = model.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE == 0 ? (Int64?)null : model.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE,
							useLastPriceSupplierRange = model.USE_LAST_PRICE_SUP_RANGE,
							lastPriceSupplierRangeFrom = model.LAST_PRICE_SUP_RANGE_FROM,
							lastPriceSupplierRangeTo = model.LAST_PRICE_SUP_RANGE_TO,
							priceSelectRule = model.PRICE_SELECT_RULE,
							linkedModels = linkedModels.SerializeAsStoredProcParameter(),
							colorPriceSupOutRange = model.COLOR_PRICE_SUP_OUT_RANGE,
							allowUseZeroAdprice = model.ALLOW_USE_ZERO_ADPRICE
						};
						// tran must be passed, because SqlClient refuses to run a command on a
						// connection with a pending local transaction unless the command is
						// enlisted in it.
						connection.Execute("dbo.USP_PRICING_PRICING_MODEL_SAVE", prms,
							tran, null, CommandType.StoredProcedure);
						tran.Commit();
					}
					catch (Exception)
					{
						// A failure in the save rolls the transaction back, and the bare throw
						// rethrows the original exception with its stack trace.
						tran.Rollback();
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Loads one model by its key through the DALC; see PRICING_PRICING_MODEL_DALC.Load.
		/// </summary>
		public PRICING_PRICING_MODEL Load(long id)
		{
			return _dalc.Load(id);
		}

		public bool ExistConditions(string mnemocode, long l)
		{
			using (SqlConnection connection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
			{
				using (SqlCommand cmd = new SqlCommand("SET @res = dbo.fn_pricing_exist_conditions(@mnemocode, @rowId)", connection))
				{
					cmd.Parameters.Add(new SqlParameter("@mnemocode", mnemocode));
					cmd.Parameters.Add(new SqlParameter("@rowId", l));
					SqlParameter prm = new SqlParameter("@res", SqlDbType.Bit);
					prm.Direction = ParameterDirection.Output;
					cmd.Parameters.Add(prm);
					connection.Open();
					try
					{
						cmd.ExecuteNonQuery();
						return ((bool)prm.Value);
					}
					catch (Exception e)
					{
						connection.Close();
						throw e;
					}
				}
			}
		}

        /// <summary>
        /// Loads pricing models and their related reference data in one round trip:
        /// USP_PRICING_PRICING_MODEL_LOAD_FULL returns fourteen result sets, each mapped by
        /// position to one out list. A null modelId is sent as the SQL literal NULL.
        /// </summary>
        public void LoadFull(
            Nullable<long> modelId,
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
            out List<PRICING_ROUND_SCHEMA> roundSchema)
        {
            DataService_BL bl = new DataService_BL();
            // The id is a long formatted into the text, so 42 gives "exec
            // USP_PRICING_PRICING_MODEL_LOAD_FULL 42" and no quoting is needed.
            DataSet ds = bl.Execute(String.Format("exec USP_PRICING_PRICING_MODEL_LOAD_FULL {0}", modelId == null ? "NULL" : modelId.Value.ToString()));
            SqlLoader<PRICING_PRICING_MODEL> sqlLoaderModel = new SqlLoader<PRICING_PRICING_MODEL>();
            // Table indices 0 to 13 follow the procedure's result-set order; reordering or
            // removing a SELECT there makes later lists read the wrong table, and fewer than
            // fourteen tables makes Tables[n] throw.
            modelList = sqlLoaderModel.GetList(ds.Tables[0]);
            SqlLoader<PRICING_ADPRICE_SCALE> sqlAdpriceScale = new SqlLoader<PRICING_ADPRICE_SCALE>();
            adpriceScaleList = sqlAdpriceScale.GetList(ds.Tables[1]);
            SqlLoader<PRICING_ADPRICE_SCALE_TYPE> sqlAdpriceScaleType = new SqlLoader<PRICING_ADPRICE_SCALE_TYPE>();
            adpriceScaleTypeList = sqlAdpriceScaleType.GetList(ds.Tables[2]);
            SqlLoader<PRICING_CONDITION> sqlCondition = new SqlLoader<PRICING_CONDITION>();
            conditionList = sqlCondition.GetList(ds.Tables[3]);
            SqlLoader<PRICING_CONDITION_PARAM> sqlConditionParam = new SqlLoader<PRICING_CONDITION_PARAM>();
            conditionParamList = sqlConditionParam.GetList(ds.Tables[4]);
            SqlLoader<PRICING_EXTREME_ADPRICE_SCHEMA> slqExtAdpSch = new SqlLoader<PRICING_EXTREME_ADPRICE_SCHEMA>();
            extremeAdpriceSchema = slqExtAdpSch.GetList(ds.Tables[5]);
            SqlLoader<PRICING_EXTREME_ADPRICE_SCHEMA_TYPE> slqExtAdpSchType = new SqlLoader<PRICING_EXTREME_ADPRICE_SCHEMA_TYPE>();
            extremeAdpriceSchemaType = slqExtAdpSchType.GetList(ds.Tables[6]);
            SqlLoader<PRICING_MIN_ADPRICE_SCHEMA> sqlMinAPSchema = new SqlLoader<PRICING_MIN_ADPRICE_SCHEMA>();
            minAdpriceSchema = sqlMinAPSchema.GetList(ds.Tables[7]);
            SqlLoader<PRICING_MIN_ADPRICE_SCHEMA_TYPE> sqlMinAPSchemaType = new SqlLoader<PRICING_MIN_ADPRICE_SCHEMA_TYPE>();
            minAdpriceSchemaType = sqlMinAPSchemaType.GetList(ds.Tables[8]);
            SqlLoader<PRICING_PRICE_CALC_ENTRY_FORMULA> sqlCalcFormula = new SqlLoader<PRICING_PRICE_CALC_ENTRY_FORMULA>();
            calcFormula = sqlCalcFormula.GetList(ds.Tables[9]);
            SqlLoader<PRICING_PRICE_CALC_SCHEMA> sqlCalcSchema = new SqlLoader<PRICING_PRICE_CALC_SCHEMA>();
            calcSchema = sqlCalcSchema.GetList(ds.Tables[10]);
            SqlLoader<PRICING_PRICE_CALC_SCHEMA_TYPE> sqlCalcSchemaType = new SqlLoader<PRICING_PRICE_CALC_SCHEMA_TYPE>();
            calcSchemaType = sqlCalcSchemaType.GetList(ds.Tables[11]);
            SqlLoader<PRICING_ROUND_SCALE> sqlRoundScale = new SqlLoader<PRICING_ROUND_SCALE>();
            roundScaleList = sqlRoundScale.GetList(ds.Tables[12]);
            SqlLoader<PRICING_ROUND_SCHEMA> sqlRoundSchema = new SqlLoader<PRICING_ROUND_SCHEMA>();
            roundSchema = sqlRoundSchema.GetList(ds.Tables[13]);
        }

        /// <summary>
        /// Sends the XML inside doc (its InnerXml, without the node's own tag) to
        /// USP_PRICING_PRICING_MODEL_IMPORT and returns every result set the procedure produces as
        /// tables of a new DataSet.
        /// </summary>
        public DataSet ImportModel(XmlNode doc)
		{
            DataSet ds = new DataSet();
            DataService_BL bl = new DataService_BL();
            using (SqlConnection connection = new SqlConnection(bl.ConnectionString))
			{
				using (SqlCommand cmd = new SqlCommand("USP_PRICING_PRICING_MODEL_IMPORT", connection))
				{
					cmd.Parameters.Add(new SqlParameter("@DOC", SqlDbType.NText)).Value = doc.InnerXml;
					cmd.CommandType = CommandType.StoredProcedure;
					
					SqlDataAdapter adapter = new SqlDataAdapter(cmd);
					
					// Fill opens the closed connection itself and closes it afterwards, so no Open
					// call is needed here.
					adapter.Fill(ds);
				}

				return (ds);
			}
        }

		/// <summary>
		/// Runs one tab-order operation for a model through
		/// USP_PRICING_PRICING_MODEL_MANAGE_TAB_ORDER; doc is both input and, for Load, the target
		/// that receives the XML the procedure returns.
		/// </summary>
		public void ManageTabOrder(long modelId, TabOrderOperationType op, ref XmlDocument doc)
		{
			DataService_BL bl = new DataService_BL();
			DataSet ds = new DataSet();
			using (SqlCommandEx command = new SqlCommandEx("USP_PRICING_PRICING_MODEL_MANAGE_TAB_ORDER", 
					new SqlConnection(bl.ConnectionString)) { CommandType = CommandType.StoredProcedure })
			{
				command.Parameters.Add(new SqlParameter("@ID_MODEL", SqlDbType.BigInt)).Value = modelId;
				// The operation is sent as the enum member's name, so TabOrderOperationType.Load
				// becomes "Load".
				command.Parameters.Add(new SqlParameter("@OP", SqlDbType.VarChar)).Value = op.ToString();
				object docParam = DBNull.Value;
				// An empty document is sent as SQL NULL rather than as an empty string.
				if (!string.IsNullOrEmpty(doc.InnerXml))
				{
					docParam = doc.InnerXml;
				}
				command.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.VarChar, 7000)).Value = docParam;
				using (SqlDataAdapter adapter = new SqlDataAdapter(command.SqlCommand))
				{ 
					adapter.Fill(ds);
					// Only Load reads the result, and only the first column of the first row of
					// the first table is taken as XML.
					if (op == TabOrderOperationType.Load && ds.Tables.Count > 0)
					{
						try
						{
							// An XmlException from parsing is caught, so the call still returns
							// normally when the returned text is not well-formed XML.
							doc.LoadXml(ds.Tables[0].Rows[0][0].ToString());
						}
						catch (XmlException)
						{}
					}
				}
			}
		}


        /// <summary>
        /// Builds an XML parameter holding the replacement model under MASTER and the listed models
        /// under ITEMS, then passes it to USP_PRICING_PRICING_MODEL_REPLACE in one call.
        /// Non-positive IDs are left out: replacement 5 with items 3, 0 and 7 gives MASTER with 5
        /// and ITEMS with 3 and 7, while replacement 0 leaves MASTER empty.
        /// </summary>
        public void PricingModelReplace(Int64 replacement, List<PricingModelDescription> items)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AddNode("XML");
            XmlNode node = root.AddNode("MASTER");
            if (replacement > 0)
            { node.AddNode("ID_PRICING_PRICING_MODEL", replacement); }
            XmlNode nodeItems = root.AddNode("ITEMS");
            foreach (PricingModelDescription item in items)
            {
                if (item.ID_PRICING_PRICING_MODEL > 0)
                { nodeItems.AddNode("ID_PRICING_PRICING_MODEL", item.ID_PRICING_PRICING_MODEL); }
            }

            DataService_BL bl = new DataService_BL();
            using (SqlConnection connection = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_PRICING_PRICING_MODEL_REPLACE", connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;

                    connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
