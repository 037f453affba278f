/*
 * Loads a single CONTRACTOR, either by its numeric or global ID or through a store that references
 * it. Each method formats the ID into a SQL text and runs it on the shared DataService_BL. It maps
 * the first table with a SqlLoader created for that same bl, then returns the first contractor or
 * null when there is none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;


namespace ralraRex.Dictionary.Server
{
    public class CONTRACTOR2_BL
    {
        /// <summary>
        /// Created by either constructor. Every load method runs its query through it and passes it
        /// to the SqlLoader it creates.
        /// </summary>
        private DataService_BL bl;

        public CONTRACTOR2_BL()
        {
            bl = new DataService_BL();
        }
        public CONTRACTOR2_BL(string connectionString)
        {
            bl = new DataService_BL(connectionString);
        }

        public CONTRACTOR Load(long idContractor)
        {
            SqlLoader<CONTRACTOR> loader = new SqlLoader<CONTRACTOR>(bl);

            // The using disposes the DataSet after the first contractor has been taken from the
            // mapped list.
            using (DataSet ds = bl.Execute(string.Format("SELECT * FROM CONTRACTOR WHERE ID_CONTRACTOR = {0}", idContractor)))
            {
                List<CONTRACTOR> contractors = loader.GetList(ds.Tables[0]);

                if (contractors.Count > 0)
                {
                    return contractors[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Same as the numeric overload, except that the Guid is quoted in the WHERE clause.
        /// </summary>
        public CONTRACTOR Load(Guid idContractorGlobal)
        {
            SqlLoader<CONTRACTOR> loader = new SqlLoader<CONTRACTOR>(bl);

            using (DataSet ds = bl.Execute(string.Format("SELECT * FROM CONTRACTOR WHERE ID_CONTRACTOR_GLOBAL = '{0}'", idContractorGlobal)))
            {
                List<CONTRACTOR> contractors = loader.GetList(ds.Tables[0]);

                if (contractors.Count > 0)
                {
                    return contractors[0];
                }
                return null;
            }
        }

        public CONTRACTOR LoadByStore(long idStore)
        {
            SqlLoader<CONTRACTOR> loader = new SqlLoader<CONTRACTOR>(bl);

            // TOP 1 keeps the subquery to a single ID_CONTRACTOR. An unknown store gives a NULL
            // subquery result, which matches no contractor, so null is returned.
            using (DataSet ds = bl.Execute(string.Format("SELECT * FROM CONTRACTOR(NOLOCK) WHERE ID_CONTRACTOR = (SELECT TOP 1 ID_CONTRACTOR FROM STORE(NOLOCK) WHERE ID_STORE = {0})", idStore)))
            {
                List<CONTRACTOR> contractors = loader.GetList(ds.Tables[0]);

                if (contractors.Count > 0)
                {
                    return contractors[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Same lookup through the store's global ID, with the Guid quoted in the subquery.
        /// </summary>
        public CONTRACTOR LoadByStore(Guid idStoreGlobal)
        {
            SqlLoader<CONTRACTOR> loader = new SqlLoader<CONTRACTOR>(bl);

            using (DataSet ds = bl.Execute(string.Format("SELECT * FROM CONTRACTOR(NOLOCK) WHERE ID_CONTRACTOR = (SELECT TOP 1 ID_CONTRACTOR FROM STORE(NOLOCK) WHERE ID_STORE_GLOBAL = '{0}')", idStoreGlobal)))
            {
                List<CONTRACTOR> contractors = loader.GetList(ds.Tables[0]);

                if (contractors.Count > 0)
                {
                    return contractors[0];
                }
                return null;
            }
        }
    }
}
