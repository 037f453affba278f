/*
 * Reads pricing model configuration rows from SQL Server with Dapper, one public method per table,
 * each returning a materialised list. Most methods build a select statement and, when a model id
 * is given, append nested EXISTS subqueries that walk from the row up to PRICING_PRICING_MODEL, so
 * only rows reachable from that model come back; a null id returns the whole table. Every query
 * goes through the private Query helper, which opens its own connection from the injected
 * provider. The provider is the only shared state, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

using Dapper;

using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;

using NLog;

namespace ralraRex.Pricing.Compilation
{
    /// <summary>
    /// Stateless apart from the connection string provider; each call opens and disposes its own
    /// connection, so no connection outlives a method call.
    /// </summary>
    internal class PricingModelLoader
    {
        #region Constructors (1) 

        /// <summary>
        /// Requires a provider whose ConnectionString is read lazily, at each query rather than
        /// here.
        /// </summary>
        public PricingModelLoader(IConnectionStringProvider connectionStringProvider)
        {
            // Fails at construction instead of at the first query, where a null provider would
            // surface inside Query.
            if (connectionStringProvider == null)
            {
                throw new ArgumentNullException("connectionStringProvider");
            }
            this._connectionStringProvider = connectionStringProvider;
        }

        #endregion Constructors 

        #region Methods (11) 

        /// <summary>
        /// With a null modelId every model row is returned; with a value only rows whose
        /// ID_PRICING_PRICING_MODEL equals it.
        /// </summary>
        public List<PRICING_PRICING_MODEL> GetModels(long? modelId)
        {
            var selectScript = @"
select * from PRICING_PRICING_MODEL";
            if (modelId.HasValue)
            {
                selectScript = selectScript + @"
where ID_PRICING_PRICING_MODEL = @modelId";
            }
            // The same anonymous object is passed in both branches; when no filter was appended
            // the SQL simply does not reference @modelId.
            return Query<PRICING_PRICING_MODEL>(selectScript, new { modelId });
        }

        /// <summary>
        /// Keeps a round schema only if the given model points at it through
        /// ID_PRICING_ROUND_SCHEMA.
        /// </summary>
        public List<PRICING_ROUND_SCHEMA> GetRoundSchemas(long? modelId)
        {
            var selectScript = @"
  select *
  from PRICING_ROUND_SCHEMA prsc";
            if (modelId.HasValue)
            {
                selectScript = selectScript + @"
  where exists (select null
                from PRICING_PRICING_MODEL ppm
                where ppm.ID_PRICING_ROUND_SCHEMA=prsc.ID_PRICING_ROUND_SCHEMA
                and ppm.ID_PRICING_PRICING_MODEL=@modelId)";
            }
            return Query<PRICING_ROUND_SCHEMA>(selectScript, new { modelId });
        }

        /// <summary>
        /// Two levels of EXISTS: scale to schema, then schema to model. For example, if model 7
        /// references schema 3, only scales whose ID_PRICING_ROUND_SCHEMA is 3 are returned.
        /// </summary>
        public List<PRICING_ROUND_SCALE> GetRoundScales(long? modelId)
        {
            var selectScript = @"
  select *
  from PRICING_ROUND_SCALE prs";
            if (modelId.HasValue)
            {
                selectScript = selectScript + @"
  where exists (select null 
                from PRICING_ROUND_SCHEMA prsc
                where prsc.ID_PRICING_ROUND_SCHEMA=prs.ID_PRICING_ROUND_SCHEMA
                and exists (select null
                            from PRICING_PRICING_MODEL ppm
                            where ppm.ID_PRICING_ROUND_SCHEMA=prsc.ID_PRICING_ROUND_SCHEMA
                            and ppm.ID_PRICING_PRICING_MODEL=@modelId))";
            }
            return Query<PRICING_ROUND_SCALE>(selectScript, new { modelId });
        }

        /// <summary>
        /// Keeps only the calc schema type that the given model references directly.
        /// </summary>
        public List<PRICING_PRICE_CALC_SCHEMA_TYPE> GetCalcSchemaTypes(long? modelId)
        {
            var selectScript = @"
  select *
  from PRICING_PRICE_CALC_SCHEMA_TYPE ppcst";
            if (modelId.HasValue)
            {
                selectScript = selectScript + @"
  where exists (select null
                from PRICING_PRICING_MODEL ppm
                where ppm.ID_PRICING_PRICE_CALC_SCHEMA_TYPE=ppcst.ID_PRICING_PRICE_CALC_SCHEMA_TYPE
                and ppm.ID_PRICING_PRICING_MODEL=@modelId)";
            }
            return Query<PRICING_PRICE_CALC_SCHEMA_TYPE>(selectScript, new { modelId });
        }

        /// <summary>
        /// Schemas are tied to the model through their schema type, so the filter goes schema to
        /// type to model rather than joining the model directly.
        /// </summary>
        public List<PRICING_PRICE_CALC_SCHEMA> GetCalcSchemas(long? modelId)
        {
            var selectScript = @"
  select * 
  from PRICING_PRICE_CALC_SCHEMA ppcs";
            if (modelId.HasValue)
            {
                selectScript = selectScript + @"
  where exists (select null
                from PRICING_PRICE_CALC_SCHEMA_TYPE ppcst
                where ppcst.ID_PRICING_PRICE_CALC_SCHEMA_TYPE=ppcs.ID_PRICING_PRICE_CALC_SCHEMA_TYPE
                and exists (select null
                            from PRICING_PRICING_MODEL ppm
                            where ppm.ID_PRICING_PRICE_CALC_SCHEMA_TYPE=ppcst.ID_PRICING_PRICE_CALC_SCHEMA_TYPE
                            and ppm.ID_PRICING_PRICING_MODEL=@modelId))";
            }
            return Query<PRICING_PRICE_CALC_SCHEMA>(selectScript, new { modelId });
        }

        /// <summary>
        /// Formulas sit one level further down, so the filter chains formula to calc schema to
        /// schema type to model, three nested EXISTS deep.
        /// </summary>
        public List<PRICING_PRICE_CALC_ENTRY_FORMULA> GetFormulas(long? modelId)
        {
            var selectScript = @"
  select * 
  from PRICING_PRICE_CALC_ENTRY_FORMULA ppcef";
            if (modelId.HasValue)
            {
                selectScript = selectScript + @"
  where exists (select null
                from PRICING_PRICE_CALC_SCHEMA ppcs
                where ppcef.ID_PRICING_PRICE_CALC_SCHEMA=ppcs.ID_PRICING_PRICE_CALC_SCHEMA
                and exists (select null
                            from PRICING_PRICE_CALC_SCHEMA_TYPE ppcst
                            where ppcst.ID_PRICING_PRICE_CALC_SCHEMA_TYPE=ppcs.ID_PRICING_PRICE_CALC_SCHEMA_TYPE
                            and exists (select null
                                        from PRICING_PRICING_MODEL ppm
                                        where ppm.ID_PRICING_PRICE_CALC_SCHEMA_TYPE=ppcst.ID_PRICING_PRICE_CALC_SCHEMA_TYPE
                                        and ppm.ID_PRICING_PRICING_MODEL=@modelId)))";
            }
            return Query<PRICING_PRICE_CALC_ENTRY_FORMULA>(selectScript, new { modelId });
        }

        /// <summary>
        /// Same direct model reference pattern as the calc schema types, using
        /// ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE.
        /// </summary>
        public List<PRICING_MIN_ADPRICE_SCHEMA_TYPE> GetMinAdpriceSchemaTypes(long? modelId)
        {
            var selectScript = @"
  select * 
  from PRICING_MIN_ADPRICE_SCHEMA_TYPE pmast";
            if (modelId.HasValue)
            {
                selectScript = selectScript + @"
  where exists (select null
                from PRICING_PRICING_MODEL ppm
                where ppm.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE=pmast.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE
                and ppm.ID_PRICING_PRICING_MODEL=@modelId)";
            }
            return Query<PRICING_MIN_ADPRICE_SCHEMA_TYPE>(selectScript, new { modelId });
        }

        /// <summary>
        /// Reaches the model through the min adprice schema type, two EXISTS levels.
        /// </summary>
        public List<PRICING_MIN_ADPRICE_SCHEMA> GetMinAdpriceSchemas(long? modelId)
        {
            var selectScript = @"
  select *
  from PRICING_MIN_ADPRICE_SCHEMA pmas";
            if (modelId.HasValue)
            {
                selectScript = selectScript + @"
  where exists (select null
                from PRICING_MIN_ADPRICE_SCHEMA_TYPE pmast
                where pmast.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE=pmas.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE
                and exists (select null
                            from PRICING_PRICING_MODEL ppm
                            where ppm.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE=pmast.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE
                            and ppm.ID_PRICING_PRICING_MODEL=@modelId))";
            }
            return Query<PRICING_MIN_ADPRICE_SCHEMA>(selectScript, new { modelId });
        }

        /// <summary>
        /// Keeps only the extreme adprice schema type the given model references.
        /// </summary>
        public List<PRICING_EXTREME_ADPRICE_SCHEMA_TYPE> GetExtremeAdpriceSchemaTypes(long? modelId)
        {
            var selectScript = @"
  select * 
  from PRICING_EXTREME_ADPRICE_SCHEMA_TYPE peast";
            if (modelId.HasValue)
            {
                selectScript = selectScript + @"
  where exists (select null
                from PRICING_PRICING_MODEL ppm
                where ppm.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE=peast.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE
                and ppm.ID_PRICING_PRICING_MODEL=@modelId)";
            }
            return Query<PRICING_EXTREME_ADPRICE_SCHEMA_TYPE>(selectScript, new { modelId });
        }

        /// <summary>
        /// Reaches the model through the extreme adprice schema type, two EXISTS levels.
        /// </summary>
        public List<PRICING_EXTREME_ADPRICE_SCHEMA> GetExtremeAdpriceSchemas(long? modelId)
        {
            var selectScript = @"
  select *
  from PRICING_EXTREME_ADPRICE_SCHEMA peas";
            if (modelId.HasValue)
            {
                selectScript = selectScript + @"
  where exists (select null
                from PRICING_EXTREME_ADPRICE_SCHEMA_TYPE peast
                where peast.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE=peas.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE
                and exists (select null
                            from PRICING_PRICING_MODEL ppm
                            where ppm.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE=peast.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE
                            and ppm.ID_PRICING_PRICING_MODEL=@modelId))";
            }
            return Query<PRICING_EXTREME_ADPRICE_SCHEMA>(selectScript, new { modelId });
        }

        /// <summary>
        /// The statement has no WHERE clause, so the whole PRICING_CONDITION_PARAM table is
        /// returned for any modelId, including null.
        /// </summary>
        public List<PRICING_CONDITION_PARAM> GetConditionParams(long? modelId)
        {
            var selectScript = @"select * from PRICING_CONDITION_PARAM";
            return Query<PRICING_CONDITION_PARAM>(selectScript, new {modelId});
        }

        /// <summary>
        /// Loads conditions with their referenced value translated to a global id, filters them by
        /// scale type or model, then fills Ids for range conditions with a second query per row.
        /// </summary>
        public List<PRICING_CONDITION> GetConditions(long? modelId, long? id_Pricing_Adprice_Scale_Type)
        {
            // The INNER JOIN drops conditions with no parameter row. Each LEFT JOIN matches only
            // when the parameter is a 'REF' to that exact table and field, so at most one
            // reference table contributes per row and COALESCE picks its global id. For example, a
            // parameter naming COUNTRY/ID_COUNTRY with PARAM_VALUE 5 yields COUNTRY row 5's
            // ID_COUNTRY_GLOBAL. GOODS_KIND is resolved to its NAME in PARAM_VALUE_CHAR rather
            // than to a global id.
            var selectScript = new StringBuilder(@"
  SELECT PC.*, PARAM_VALUE_GLOBAL = COALESCE(GOODS_GROUP.ID_GOODS_GROUP_GLOBAL, 
                                             CONTRACTOR.ID_CONTRACTOR_GLOBAL, 
                                             GOODS.ID_GOODS_GLOBAL, 
                                             COUNTRY.ID_COUNTRY_GLOBAL,
                                             PRODUCER.ID_PRODUCER_GLOBAL),
               PARAM_VALUE_CHAR = GOODS_KIND.NAME
  FROM PRICING_CONDITION PC
  INNER JOIN PRICING_CONDITION_PARAM PCP ON PCP.ID_PRICING_CONDITION_PARAM = PC.ID_PRICING_CONDITION_PARAM
  LEFT JOIN GOODS_GROUP ON GOODS_GROUP.ID_GOODS_GROUP = PC.PARAM_VALUE 
                       AND PCP.PARAM_TYPE = 'REF' 
                       AND PCP.TABLE_NAME = 'GOODS_GROUP' 
                       AND PCP.FIELD_NAME = 'ID_GOODS_GROUP'
  LEFT JOIN GOODS_KIND ON GOODS_KIND.ID_GOODS_KIND = PC.PARAM_VALUE
                      AND PCP.PARAM_TYPE = 'REF' 
                      AND PCP.TABLE_NAME = 'GOODS_KIND' 
                      AND PCP.FIELD_NAME = 'ID_GOODS_KIND'
  LEFT JOIN CONTRACTOR ON CONTRACTOR.ID_CONTRACTOR = PC.PARAM_VALUE
                      AND PCP.PARAM_TYPE = 'REF' 
                      AND PCP.TABLE_NAME = 'CONTRACTOR' 
                      AND PCP.FIELD_NAME = 'ID_CONTRACTOR'
  LEFT JOIN GOODS ON GOODS.ID_GOODS = PC.PARAM_VALUE
                 AND PCP.PARAM_TYPE = 'REF' 
                 AND PCP.TABLE_NAME = 'GOODS' 
                 AND PCP.FIELD_NAME = 'ID_GOODS'
  LEFT JOIN COUNTRY ON COUNTRY.ID_COUNTRY = PC.PARAM_VALUE
                   AND PCP.PARAM_TYPE = 'REF' 
                   AND PCP.TABLE_NAME = 'COUNTRY' 
                   AND PCP.FIELD_NAME = 'ID_COUNTRY'
  LEFT JOIN PRODUCER ON PRODUCER.ID_PRODUCER = PC.PARAM_VALUE
                    AND PCP.PARAM_TYPE = 'REF' 
                    AND PCP.TABLE_NAME = 'PRODUCER' 
                    AND PCP.FIELD_NAME = 'ID_PRODUCER'
");
            // A scale type id takes precedence: when both ids are given, the model filter is not
            // appended and modelId has no effect on the result.
            if (id_Pricing_Adprice_Scale_Type != null)
            {
                selectScript.Append(@"
    where exists (SELECT NULL 
                FROM PRICING_ADPRICE_SCALE pas
                where pc.ID_PRICING_ADPRICE_SCALE=pas.ID_PRICING_ADPRICE_SCALE
                    and pas.ID_PRICING_ADPRICE_SCALE_TYPE=@id_Pricing_Adprice_Scale_Type
                )");
            }
            else if (modelId != null)
            {
                // A condition belongs to the model if it hangs off any one of five chains, OR-ed
                // together: adprice scale, extreme schema, min schema, calc schema or round scale,
                // each traced back to PRICING_PRICING_MODEL by its type or schema.
                selectScript.Append(@"
    where exists (SELECT NULL 
                FROM PRICING_ADPRICE_SCALE pas
                where pc.ID_PRICING_ADPRICE_SCALE=pas.ID_PRICING_ADPRICE_SCALE
                and exists (select null 
                            from PRICING_ADPRICE_SCALE_TYPE past 
                            where past.ID_PRICING_ADPRICE_SCALE_TYPE=pas.ID_PRICING_ADPRICE_SCALE_TYPE
                            and exists (select null
                                        from PRICING_PRICING_MODEL ppm
                                        where ppm.ID_PRICING_ADPRICE_SCALE_TYPE=past.ID_PRICING_ADPRICE_SCALE_TYPE
                                        and ppm.ID_PRICING_PRICING_MODEL=@modelId)))
     or exists (select null 
                from PRICING_EXTREME_ADPRICE_SCHEMA peas
                where pc.ID_PRICING_EXTREME_ADPRICE_SCHEMA=peas.ID_PRICING_EXTREME_ADPRICE_SCHEMA
                and exists (select null
                            from PRICING_EXTREME_ADPRICE_SCHEMA_TYPE peast
                            where peast.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE=peas.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE
                            and exists (select null
                                        from PRICING_PRICING_MODEL ppm
                                        where ppm.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE=peast.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE
                                        and ppm.ID_PRICING_PRICING_MODEL=@modelId)))
     or exists (select null 
                from PRICING_MIN_ADPRICE_SCHEMA pmas
                where pc.ID_PRICING_MIN_ADPRICE_SCHEMA=pmas.ID_PRICING_MIN_ADPRICE_SCHEMA
                and exists (select null
                            from PRICING_MIN_ADPRICE_SCHEMA_TYPE pmast
                            where pmast.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE=pmas.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE
                            and exists (select null
                                        from PRICING_PRICING_MODEL ppm
                                        where ppm.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE=pmast.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE
                                        and ppm.ID_PRICING_PRICING_MODEL=@modelId)))
      or exists (select null
                 from PRICING_PRICE_CALC_SCHEMA ppcs
                 where pc.ID_PRICING_PRICE_CALC_SCHEMA=ppcs.ID_PRICING_PRICE_CALC_SCHEMA
                 and exists (select null
                             from PRICING_PRICE_CALC_SCHEMA_TYPE ppcst
                             where ppcst.ID_PRICING_PRICE_CALC_SCHEMA_TYPE=ppcs.ID_PRICING_PRICE_CALC_SCHEMA_TYPE
                             and exists (select null
                                         from PRICING_PRICING_MODEL ppm
                                         where ppm.ID_PRICING_PRICE_CALC_SCHEMA_TYPE=ppcst.ID_PRICING_PRICE_CALC_SCHEMA_TYPE
                                         and ppm.ID_PRICING_PRICING_MODEL=@modelId)))
      or exists (select null
                 from PRICING_ROUND_SCALE PRC
                 where pc.ID_PRICING_ROUND_SCALE=PRC.ID_PRICING_ROUND_SCALE
                 and exists (select null
                             from PRICING_ROUND_SCHEMA PRS
                             where PRS.ID_PRICING_ROUND_SCHEMA=PRC.ID_PRICING_ROUND_SCHEMA
                             and exists (select null
                                         from PRICING_PRICING_MODEL ppm
                                         where ppm.ID_PRICING_ROUND_SCHEMA=PRS.ID_PRICING_ROUND_SCHEMA
                                         and ppm.ID_PRICING_PRICING_MODEL=@modelId)))
");
            }
            // Both ids are supplied together because either branch's SQL may reference one of
            // them.
            var all = Query<PRICING_CONDITION>(selectScript.ToString(), new { modelId, id_Pricing_Adprice_Scale_Type });
            // Only greater-or-equal and less-or-equal comparisons get an Ids list; other
            // conditions are returned without the second query.
            var ranges = all.Where(x => x.CompareType == EPricingCompareType.GreaterOrEqualThan || x.CompareType == EPricingCompareType.LesserOrEqualThan);
            // Each range condition costs one extra query and one extra connection, run one after
            // another.
            foreach (var range in ranges)
            {
                // The CTE takes the condition's ID rows and the table name from its parameter.
                // Each ID must be convertible to uniqueidentifier, otherwise the CAST raises a SQL
                // error. Each LEFT JOIN is gated on that table name, so COALESCE yields the local
                // long key of the one matching table in IdAsLong, or null when no row has that
                // global id.
                range.Ids = Query<PRICING_CONDITION_IDS>(@"
;WITH PricingConditionRefs (IdPricingConditionIds, Id, TableName) AS
(
	SELECT
		I.ID_PRICING_CONDITION_IDS
		,Id = CAST (I.ID AS UNIQUEIDENTIFIER)
		,P.TABLE_NAME
	FROM dbo.PRICING_CONDITION_IDS AS I
		JOIN dbo.PRICING_CONDITION AS C ON C.ID_PRICING_CONDITION = I.ID_PRICING_CONDITION
		JOIN dbo.PRICING_CONDITION_PARAM AS P ON P.ID_PRICING_CONDITION_PARAM = C.ID_PRICING_CONDITION_PARAM
	WHERE I.ID_PRICING_CONDITION = @Id
)
SELECT 
	I.ID_PRICING_CONDITION
	,I.ID
	,I.NAME
	,IdAsLong = COALESCE(PP.ID_PRODUCER, PCtry.ID_COUNTRY, PG.ID_GOODS, PGK.ID_GOODS_KIND, PGG.ID_GOODS_GROUP, PC.ID_CONTRACTOR, PT.ID_TRADE_NAME, PCG.ID_CONTRACTOR_GROUP)
FROM dbo.PRICING_CONDITION_IDS AS I
	JOIN PricingConditionRefs AS R ON R.IdPricingConditionIds = I.ID_PRICING_CONDITION_IDS
	LEFT JOIN dbo.PRODUCER AS PP ON R.TableName = 'PRODUCER' AND PP.ID_PRODUCER_GLOBAL = R.Id
	LEFT JOIN dbo.COUNTRY AS PCtry ON R.TableName = 'COUNTRY' AND PCtry.ID_COUNTRY_GLOBAL = R.Id
	LEFT JOIN dbo.GOODS AS PG ON R.TableName = 'GOODS' AND PG.ID_GOODS_GLOBAL = R.Id
	LEFT JOIN dbo.GOODS_KIND AS PGK ON R.TableName = 'GOODS_KIND' AND PGK.ID_GOODS_KIND_GLOBAL = R.Id
	LEFT JOIN dbo.GOODS_GROUP AS PGG ON R.TableName = 'GOODS_GROUP' AND PGG.ID_GOODS_GROUP_GLOBAL = R.Id
	LEFT JOIN dbo.CONTRACTOR AS PC ON R.TableName = 'CONTRACTOR' AND PC.ID_CONTRACTOR_GLOBAL = R.Id
	LEFT JOIN dbo.TRADE_NAME AS PT ON R.TableName = 'TRADE_NAME' AND PT.ID_TRADE_NAME_GLOBAL = R.Id
	LEFT JOIN dbo.CONTRACTOR_GROUP AS PCG ON R.TableName = 'CONTRACTOR_GROUP' AND PCG.ID_CONTRACTOR_GROUP_GLOBAL = R.Id", new { Id = range.ID_PRICING_CONDITION });
            }

            // Conditions fetched in the loop were changed in place, so this list already carries
            // their Ids.
            return all;
        }

        /// <summary>
        /// The scale type id, when given, wins over modelId; the default of null lets callers
        /// filter by model alone.
        /// </summary>
        public List<PRICING_ADPRICE_SCALE_TYPE> GetAdpriceScaleTypes(long? modelId, long? id_Pricing_Adprice_Scale_Type = null)
        {
            StringBuilder selectScript = new StringBuilder(@"
  select *
  from PRICING_ADPRICE_SCALE_TYPE past");
            if (id_Pricing_Adprice_Scale_Type != null)
            {
                selectScript.Append(@" where past.ID_PRICING_ADPRICE_SCALE_TYPE = @id_Pricing_Adprice_Scale_Type");
                // Returns at once with only the scale type parameter, so modelId is not consulted.
                return Query<PRICING_ADPRICE_SCALE_TYPE>(selectScript.ToString(), new { id_Pricing_Adprice_Scale_Type });
            }
            else if (modelId != null)
            {
                selectScript.Append(@"
  where exists (select null
                from PRICING_PRICING_MODEL ppm
                where ppm.ID_PRICING_ADPRICE_SCALE_TYPE=past.ID_PRICING_ADPRICE_SCALE_TYPE
                and ppm.ID_PRICING_PRICING_MODEL = @modelId)");
                // Keeps only the scale type that the model references directly.
                return Query<PRICING_ADPRICE_SCALE_TYPE>(selectScript.ToString(), new { modelId });
            }
            else
            {
                // With neither id set, the unfiltered table is read with no parameters.
                return Query<PRICING_ADPRICE_SCALE_TYPE>(selectScript.ToString(), null);
            }
        }

        /// <summary>
        /// Same precedence as GetAdpriceScaleTypes: the scale type id first, then modelId,
        /// otherwise every scale.
        /// </summary>
        public List<PRICING_ADPRICE_SCALE> GetAdpriceScales(long? modelId, long? id_Pricing_Adprice_Scale_Type)
        {
            var selectScript = new StringBuilder(@"
SELECT * 
FROM PRICING_ADPRICE_SCALE pas ");
            if (id_Pricing_Adprice_Scale_Type != null)
            {
                // The leading space matters because this clause is appended straight after the
                // base text.
                selectScript.Append(" where pas.ID_PRICING_ADPRICE_SCALE_TYPE = @id_Pricing_Adprice_Scale_Type");
                return Query<PRICING_ADPRICE_SCALE>(selectScript.ToString(), new { id_Pricing_Adprice_Scale_Type });
            }
            else if (modelId != null)
            {
                // Ties scales to the model through their scale type, two EXISTS levels.
                selectScript.Append(@"
where exists (select null 
from PRICING_ADPRICE_SCALE_TYPE past 
where past.ID_PRICING_ADPRICE_SCALE_TYPE=pas.ID_PRICING_ADPRICE_SCALE_TYPE
and exists (select null
    from PRICING_PRICING_MODEL ppm
    where ppm.ID_PRICING_ADPRICE_SCALE_TYPE=past.ID_PRICING_ADPRICE_SCALE_TYPE
        and ppm.ID_PRICING_PRICING_MODEL = @modelId))");
                return Query<PRICING_ADPRICE_SCALE>(selectScript.ToString(), new { modelId });
            }
            else
            {
                // With neither id set, every scale row is returned.
                return Query<PRICING_ADPRICE_SCALE>(selectScript.ToString(), null);
            }
        }

        /// <summary>
        /// Opens a new SqlConnection for every call and disposes it on return, even when the query
        /// throws.
        /// </summary>
        private List<T> Query<T>(string sql, object parameter)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                // ToList gives the List<T> return type and has every row read before the using
                // block disposes the connection.
                var list = connection.Query<T>(sql, parameter).ToList();
                return list;
            }
        }

        #endregion Methods 

        #region Fields (1) 

        /// <summary>
        /// The only state the loader holds, set once in the constructor.
        /// </summary>
        private readonly IConnectionStringProvider _connectionStringProvider;

        #endregion Fields 
    }
}
