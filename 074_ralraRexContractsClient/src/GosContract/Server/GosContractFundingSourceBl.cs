/*
 * Load, save, delete and restore calls for state contract funding sources, each mapped to one
 * stored procedure keyed by an integer id. Save sends the object serialized to XML and reads the
 * id back through an input/output parameter, so a new item carries its database id after the call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData;

namespace ralraRex.Contracts.Client.GosContract.Server
{
    public class GosContractFundingSourceBl
    {
        public GosContractFundingSource Load(int id, bool isCopy)
        {
            // Both id and isCopy go through the nullable parameter factory, and the result is the
            // loader's Single value.
            return CustomDataService.ExecStoredProc("USP_GOS_CONTRACT_FUNDING_SOURCE_LOAD",
            new[] { 
                                        
                                        CustomDataService.CreateNullableSqlParameter(
                                                "@ID", SqlDbType.Int
                                                , id),
                                        CustomDataService.CreateNullableSqlParameter(
                                                "@IS_COPY", SqlDbType.Bit
                                                , isCopy)
          }).AsCustomDataServiceReader<GenericCollectionDataLoader<GosContractFundingSource>>().Single;
        }

        public void Save(GosContractFundingSource item)
        {
            // An Id of zero or less marks a new record and is sent as NULL. For example, Id 0
            // sends NULL, and if the procedure sets @ID to 12, item.Id becomes 12.
            object idValue = DBNull.Value;
            if (item.Id > 0)
                idValue = item.Id;

            var Id = new SqlParameter("@ID", SqlDbType.Int);
            Id.Value = idValue;
            Id.Direction = ParameterDirection.InputOutput;

            CustomDataService.ExecStoredProc("USP_GOS_CONTRACT_FUNDING_SOURCE_SAVE",
                                               new[]{
                            Id
    						, CustomDataService.CreateNullableSqlParameter(
                                    "@XMLDATA", SqlDbType.NText
                                    , ObjectXmlSerializer.ToXml(item).InnerXml)
                          }
                      ).AsNonQuery();

            // Reading back requires the procedure to leave an integer in @ID, because the object
            // is unboxed directly to int.
            item.Id = (int) Id.Value;
        }

        public void Delete(DataRowItem item)
        {
			// Unlike GosContractBl.Delete, a null item is not skipped but sent as id 0. The long
			// Id is narrowed to int.
			int id = (item == null) ? 0 : (int)item.Id;
            CustomDataService.ExecStoredProc("USP_GOS_CONTRACT_FUNDING_SOURCE_DEL",
                new[] { 
                        	CustomDataService.CreateNullableSqlParameter(
                                   "@ID", SqlDbType.Int
                           , id)
                                }).AsNonQuery();
        }

        public void Restore(DataRowItem item)
        {
            int id = (item == null) ? 0 : (int)item.Id;
            CustomDataService.ExecStoredProc("USP_GOS_CONTRACT_FUNDING_SOURCE_RESTORE",
                 new[]{
                      CustomDataService.CreateNullableSqlParameter(
                         "@ID", SqlDbType.Int
                         , id)
                      }).AsNonQuery();
        }
    }
}
