/*
 * Wraps the OKDP stored procedures in calls through CustomDataService that keep no state, so they
 * can be made in any order. LoadTree returns the first table of the tree procedure and Load maps
 * one record by id. Save sends the object as XML and writes the id the database hands back onto
 * the object. Delete and Restore pass only the row id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    public class OKDP_BL
    {
        public DataTable LoadTree()
        {
            return CustomDataService.ExecStoredProc("USP_OKDP_TREE").AsDataSet().Tables[0];
        }

        public OKDPObject Load(Int32 id)
        {
            // Indexes the first loaded element directly with no count check, so an id that matches
            // no row does not yield null here.
            return CustomDataService.ExecStoredProc("USP_OKDP_LOAD",
                    CustomDataService.CreateSqlParameter("@ID_OKDP", SqlDbType.Int, id)).
                        AsCustomDataServiceReader<GenericCollectionDataLoader<OKDPObject>>().
                            Collection[0];
        }

        public void Save(OKDPObject obj)
        {
            SqlParameter idOKDPParam = CustomDataService.CreateSqlParameter("@ID_OKDP", SqlDbType.Int, obj.ID_OKDP);
            // InputOutput sends the object's current ID_OKDP in and lets the procedure return the
            // id it settles on, which is copied back onto obj after the call.
            idOKDPParam.Direction = ParameterDirection.InputOutput;

            CustomDataService.ExecStoredProc("USP_OKDP_SAVE",
                idOKDPParam,
                CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(obj).InnerXml)).AsNonQuery();

            // The cast expects the procedure to leave an int in the parameter; a DBNull value
            // there would make it throw.
            obj.ID_OKDP = (Int32)idOKDPParam.Value;        
        }

        public void Delete(DataRowItem dataRowItem)
        {
            CustomDataService.ExecStoredProc("USP_OKDP_DELETE",
                CustomDataService.CreateSqlParameter("@ID_OKDP", SqlDbType.Int, dataRowItem.Id)).AsNonQuery();
        }

        public void Restore(DataRowItem dataRowItem)
        {
            CustomDataService.ExecStoredProc("USP_OKDP_RESTORE",
                CustomDataService.CreateSqlParameter("@ID_OKDP", SqlDbType.Int, dataRowItem.Id)).AsNonQuery();
        }
    }
}
