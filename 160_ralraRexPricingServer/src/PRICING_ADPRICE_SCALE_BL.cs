/*
 * Server logic for adprice scales: it reads one scale through the DALC, asks a SQL function
 * whether a priority is taken, loads the scales of a scale type as projections with their
 * conditions, loads a scale's conditions with their id rows, and saves a scale with its conditions
 * in one stored procedure call. Reads use Dapper multi-mapping over left joins and fold repeated
 * parent rows into a dictionary keyed by id, so each parent appears once with its children
 * gathered on it. Each method opens its own connection. ExistsPriority takes its connection string
 * from ConfigSystem, and the other queries take it from ConnectionStringProvider.Current.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.BusinessObjects.AdpriceScale;
using Dapper;
using ralraRex.MetaData.Core;
using ralraRex.MetaData;

namespace ralraRex.Pricing.Server
{
	public class PRICING_ADPRICE_SCALE_BL : BusinessLogicBase
	{
        /// <summary>
        /// Returned by mainDALC, so operations in the base class run against the
        /// PRICING_ADPRICE_SCALE table.
        /// </summary>
        private readonly PRICING_ADPRICE_SCALE_DALC _dalc = new PRICING_ADPRICE_SCALE_DALC();

        public override DALCBase mainDALC
        {
            get { return _dalc; }
        }

        /// <summary>
        /// The scale with the given id, without its referenced objects.
        /// </summary>
        public object GetObject(long id)
        {
            return _dalc.GetObject(id, false);
        }

        /// <summary>
        /// Runs a SET statement that stores the result of dbo.fn_pricing_exists_priority in an
        /// output parameter, then reads that parameter back after ExecuteNonQuery.
        /// </summary>
        public bool ExistsPriority(int value, long objId, long objType)
        {
            using (var connection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                var command = new SqlCommand("SET @res = dbo.fn_pricing_exists_priority(@value, @obj, @objType)", connection);

                command.Parameters.Add(new SqlParameter("@value", value));
                command.Parameters.Add(new SqlParameter("@obj", objId));
                command.Parameters.Add(new SqlParameter("@objType", objType));

                // The initializer replaces the BigInt type given to the constructor with Bit, so
                // the output comes back as a bit.
                var result = new SqlParameter("@res", SqlDbType.BigInt)
                {
                    SqlDbType = SqlDbType.Bit,
                    Direction = System.Data.ParameterDirection.Output
                };

                command.Parameters.Add(result);

                connection.Open();

                command.ExecuteNonQuery();

                // If the function yields NULL, Value is DBNull and this cast throws
                // InvalidCastException.
                var execResult = (bool)result.Value;

                connection.Close();

                return execResult;
            }
        }

        /// <summary>
        /// Returns the scales of one scale type as projections, each carrying its conditions,
        /// sorted by priority and then by percents.
        /// </summary>
        public List<AdpriceScaleProjection> LoadAdpriceScaleProjections(long idAdpriceScaleType)
        {
            // The left joins give one row per scale and condition pair, or a single row with null
            // condition columns for a scale that has none.
            const string SQL_QUERY = @"
select 
	p.DESCRIPTION as Name, pc.TEXT as Text, pc.PARAM_VALUE as Value,
	s.ID_PRICING_ADPRICE_SCALE as Id, s.PRIORITY as Priority, s.MIN_PERCENT as MinPercent, s.ADPRICE_PERCENT as NormalPercent, s.MAX_PERCENT as MaxPercent, s.CONDITION_METHOD as Operand
from dbo.PRICING_ADPRICE_SCALE s
	left join dbo.PRICING_CONDITION pc on s.ID_PRICING_ADPRICE_SCALE = pc.ID_PRICING_ADPRICE_SCALE
	left join dbo.PRICING_CONDITION_PARAM p on p.ID_PRICING_CONDITION_PARAM = pc.ID_PRICING_CONDITION_PARAM
where s.ID_PRICING_ADPRICE_SCALE_TYPE = @idAdpriceScaleType
order by Id, Priority";
            // Collapses the repeated rows. For a scale 7 with conditions A and B, the first row
            // stores its projection for id 7 and adds A. The second row's projection object is
            // dropped and B is added to the stored one.
            var dict = new Dictionary<long, AdpriceScaleProjection>();

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                // Dapper splits each row at the Id column. Name, Text and Value map to
                // ConditionProjection, and the columns from Id onward map to
                // AdpriceScaleProjection.
                var queryResult = connection.Query<ConditionProjection, AdpriceScaleProjection, AdpriceScaleProjection>(SQL_QUERY, (condition, projection) =>
                {
                    AdpriceScaleProjection scaleProjection;

                    if (!dict.TryGetValue(projection.Id, out scaleProjection))
                    {
                        dict.Add(projection.Id, projection);

                        scaleProjection = projection;
                    }

                    // A scale with no conditions arrives with a null Name and is kept with an
                    // empty list. Name comes from the parameter join, so a condition row without a
                    // matching parameter is also skipped.
                    if (!string.IsNullOrEmpty(condition.Name))
                    {
                        scaleProjection.Conditions.Add(condition);
                    }

                    return scaleProjection;
                },
                new
                {
                    idAdpriceScaleType
                },
                null, true, "Id");

                // Sorts the distinct scales by Priority, then MinPercent, then NormalPercent. The
                // query's ordering only decides which row first creates each dictionary entry.
                var result = dict.Values.OrderBy(p => p.Priority).ThenBy(p => p.MinPercent).ThenBy(p => p.NormalPercent).ToList();

                return result;
            }
        }

        public List<PRICING_CONDITION> LoadPricingConditions(long idScale)
        {
            // The null column named __ marks where the condition columns end. Dapper splits on it,
            // so the repeated ID_PRICING_CONDITION column from i.* maps to PRICING_CONDITION_IDS.
            const string SQL_QUERY = @"
select pc.*, null as __, i.*
from dbo.PRICING_CONDITION pc 
	left join dbo.PRICING_CONDITION_IDS i on i.ID_PRICING_CONDITION = pc.ID_PRICING_CONDITION
where pc.ID_PRICING_ADPRICE_SCALE = @idScale";

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var results = new Dictionary<long, PRICING_CONDITION>();

                connection.Query<PRICING_CONDITION, PRICING_CONDITION_IDS, PRICING_CONDITION>(SQL_QUERY, (condition, ids) =>
                {
                    // The first row for a condition gets a fresh Ids list and is stored. Later
                    // rows for the same condition switch to the stored instance so that the ids
                    // collect on one object.
                    if (!results.ContainsKey(condition.ID_PRICING_CONDITION))
                    {
                        condition.Ids = new List<PRICING_CONDITION_IDS>();

                        results.Add(condition.ID_PRICING_CONDITION, condition);
                    }
                    else
                    {
                        condition = results[condition.ID_PRICING_CONDITION];
                    }

                    // A condition with no id rows comes from the left join with a null ID, so its
                    // Ids list stays empty instead of holding a blank entry.
                    if (ids.ID != null)
                    {
                        condition.Ids.Add(ids);
                    }

                    return condition;
                }, new { idScale }, null, true, "__");

                // Returned in the dictionary's enumeration order, with no explicit sort.
                return results.Select(pair => pair.Value).ToList();
            }
        }

        /// <summary>
        /// All three arguments must be non-null; empty lists are accepted. Conditions go to
        /// USP_PRICING_ADPRICE_SCALE_SAVE as one XML document, and ids go as a serialized
        /// parameter.
        /// </summary>
        public void SaveAdpriceScale(PRICING_ADPRICE_SCALE scale, IList<PRICING_CONDITION> conditions, IList<PRICING_CONDITION_IDS> ids)
        {
            if (scale == null)
            {
                throw new ArgumentNullException("scale");
            }

            if (conditions == null)
            {
                throw new ArgumentNullException("conditions");
            }

            if (ids == null)
            {
                throw new ArgumentNullException("ids");
            }

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var doc = new XmlDocument();

                // Builds a root ArrayOfPRICING_CONDITION with one PRICING_CONDITION child per
                // condition, each filled by ToXml. An empty list yields the root alone.
                var node = doc.AddNode("ArrayOfPRICING_CONDITION");

                foreach (var condition in conditions)
                {
                    var conditionNode = node.AddNode("PRICING_CONDITION");

                    condition.ToXml(conditionNode);
                }

                connection.OpenConnection();

                using (var tran = connection.BeginTransaction())
                {
                    try
                    {
                        // The anonymous object's property names become the procedure's parameter
                        // names, so they must match the procedure. Any rows it returns are
                        // discarded.
                        connection.Query("USP_PRICING_ADPRICE_SCALE_SAVE", new 
                        {
                            scale.ID_PRICING_ADPRICE_SCALE,
                            scale.PRIORITY,
                            scale.ADPRICE_PERCENT,
                            scale.ID_PRICING_ADPRICE_SCALE_TYPE,
                            scale.CONDITION_METHOD,
                            scale.ID_PRICING_ADPRICE_SCALE_GLOBAL,
                            scale.MAX_PERCENT,
                            scale.INCLUDE_SUPPLIER_ADPRICE,
                            scale.MIN_PERCENT,
                            AdpriceScaleConditions = doc.OuterXml,
                            AdpriceScaleConditionIds = ids.SerializeAsStoredProcParameter()
                        }, tran, true, null, System.Data.CommandType.StoredProcedure);

                        tran.Commit();
                    }
                    catch (Exception)
                    {
                        // Rolls back on any exception and then rethrows the original with throw;,
                        // so the caller sees the database error.
                        tran.Rollback();

                        throw;
                    }
                }
            }
        }
	}
}
