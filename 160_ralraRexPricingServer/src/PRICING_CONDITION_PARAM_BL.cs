/*
 * Read-only access to condition parameter types. Update, Insert and Delete are overridden to do
 * nothing, with Insert returning null, so writes through this object have no effect.
 * LoadParameterTypes returns every row of PRICING_CONDITION_PARAM.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using Dapper;

namespace ralraRex.Pricing.Server
{
    public class PRICING_CONDITION_PARAM_BL: BusinessLogicBase
    {
        private readonly PRICING_CONDITION_PARAM_DALC _dalc;

        public PRICING_CONDITION_PARAM_BL()
            : base()
        {
            this._dalc = new PRICING_CONDITION_PARAM_DALC();
        }

        public override DALCBase mainDALC
        {
            get { return this._dalc; }
        }

        public override void Update(DomainObject aDomainObject)
        {
        }

        /// <summary>
        /// Callers get null instead of an inserted object.
        /// </summary>
        public override DomainObject Insert(DomainObject aDomainObject)
        {
            return null;
        }

        public override void Delete(DomainObject domainObject)
        {
        }

        public IList<PRICING_CONDITION_PARAM> LoadParameterTypes()
        {
            const string SQL_QUERY = "select * from PRICING_CONDITION_PARAM";

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                // Reads the whole table with no filter or ordering; an empty table yields an empty
                // list.
                return connection.Query<PRICING_CONDITION_PARAM>(SQL_QUERY).ToList();
            }
        }
    }
}
