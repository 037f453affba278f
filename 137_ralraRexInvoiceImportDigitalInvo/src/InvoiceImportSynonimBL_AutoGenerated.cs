/*
 * Persists InvoiceImportSynonim rows through stored procedures named in Resources and keeps a DAO
 * cache in step. Each row carries a database timestamp used as a row version. Insert and Update
 * send it as an InputOutput parameter and copy any byte array the procedure returns back onto the
 * item. Update and Delete throw when the procedure reports a row count other than one; Delete
 * removes the cache entry only after that check passes. Read methods go to _dao, except GetBO,
 * which calls the GetById procedure directly.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    public partial class InvoiceImportSynonimBL
    {
        #region public methods
        public void Insert(InvoiceImportSynonim item)
        {
            
                // A new Guid is assigned on every insert, replacing any Id already on the item, so
                // the key is chosen here rather than by the database.
                item.Id = Guid.NewGuid();
            
            #region copy properties to BO
                SqlParameter id = CustomDataService.CreateSqlParameter ("@ID", System.Data.SqlDbType.UniqueIdentifier, item.Id);
                // The audit columns are passed as they stand on the item; this method does not
                // fill them in.
                SqlParameter created = CustomDataService.CreateSqlParameter ("@created", System.Data.SqlDbType.DateTime, item.Created);
                SqlParameter createdby = CustomDataService.CreateSqlParameter ("@createdby", System.Data.SqlDbType.NVarChar, item.Createdby.NullForEmpty ());
                SqlParameter changed = CustomDataService.CreateSqlParameter ("@changed", System.Data.SqlDbType.DateTime, item.Changed);
                SqlParameter changedby = CustomDataService.CreateSqlParameter ("@changedby", System.Data.SqlDbType.NVarChar, item.Changedby.NullForEmpty ());
                SqlParameter timestamp = CustomDataService.CreateSqlParameter ("@timestamp", System.Data.SqlDbType.Timestamp, item.Timestamp);
                // InputOutput lets the procedure hand back the new row version.
                timestamp.Direction = System.Data.ParameterDirection.InputOutput;
                SqlParameter word = CustomDataService.CreateSqlParameter ("@WORD", System.Data.SqlDbType.NVarChar, item.Word.NullForEmpty ());
                SqlParameter synonim = CustomDataService.CreateSqlParameter ("@SYNONIM", System.Data.SqlDbType.NVarChar, item.Synonim.NullForEmpty ());
                SqlParameter use_regex = CustomDataService.CreateSqlParameter ("@USE_REGEX", System.Data.SqlDbType.Bit, item.UseRegex);
                SqlParameter is_exclusion = CustomDataService.CreateSqlParameter ("@IS_EXCLUSION", System.Data.SqlDbType.Bit, item.IsExclusion);
            #endregion

            #region Interceptor -> OnBeforeInsert
            #endregion

            ExecProcedure(Resources.InvoiceImportSynonim_Insert, id,created,createdby,changed,changedby,timestamp,word,synonim,use_regex,is_exclusion);
            // If the output is anything but a byte array, such as DBNull, item.Timestamp keeps its
            // previous value.
            if (timestamp.Value is byte[])
                item.Timestamp = (byte[])timestamp.Value;

            #region Interceptor -> OnAfterInsert
            #endregion

            // The cache call comes after the timestamp refresh, so the item handed to it already
            // carries the new version.
            _dao.InsertCache(item);
        }

        public void Update(InvoiceImportSynonim item)
        {
            #region copy properties to BO
                SqlParameter id = CustomDataService.CreateSqlParameter ("@ID", System.Data.SqlDbType.UniqueIdentifier, item.Id);
                SqlParameter created = CustomDataService.CreateSqlParameter ("@created", System.Data.SqlDbType.DateTime, item.Created);
                SqlParameter createdby = CustomDataService.CreateSqlParameter ("@createdby", System.Data.SqlDbType.NVarChar, item.Createdby.NullForEmpty ());
                SqlParameter changed = CustomDataService.CreateSqlParameter ("@changed", System.Data.SqlDbType.DateTime, item.Changed);
                SqlParameter changedby = CustomDataService.CreateSqlParameter ("@changedby", System.Data.SqlDbType.NVarChar, item.Changedby.NullForEmpty ());
                // The item's current timestamp is sent along with the id, and the row count
                // returned decides the outcome below.
                SqlParameter timestamp = CustomDataService.CreateSqlParameter ("@timestamp", System.Data.SqlDbType.Timestamp, item.Timestamp);
                timestamp.Direction = System.Data.ParameterDirection.InputOutput;
                SqlParameter word = CustomDataService.CreateSqlParameter ("@WORD", System.Data.SqlDbType.NVarChar, item.Word.NullForEmpty ());
                SqlParameter synonim = CustomDataService.CreateSqlParameter ("@SYNONIM", System.Data.SqlDbType.NVarChar, item.Synonim.NullForEmpty ());
                SqlParameter use_regex = CustomDataService.CreateSqlParameter ("@USE_REGEX", System.Data.SqlDbType.Bit, item.UseRegex);
                SqlParameter is_exclusion = CustomDataService.CreateSqlParameter ("@IS_EXCLUSION", System.Data.SqlDbType.Bit, item.IsExclusion);
            #endregion

            #region Interceptor -> OnBeforeUpdate
            #endregion

            // The refreshed timestamp is copied back to item, so a second Update with the same
            // object passes the current value.
            int rowsAffected = ExecProcedure(Resources.InvoiceImportSynonim_Update, id,created,createdby,changed,changedby,timestamp,word,synonim,use_regex,is_exclusion);
            if (timestamp.Value is byte[])
                item.Timestamp = (byte[])timestamp.Value;

            #region Interceptor -> OnAfterSuccessfulUpdate
            #endregion

            // Any count other than one raises the exception, and by then the timestamp copy above
            // has already run.
            if (rowsAffected != 1)
            {
                throw new Exception (string.Format(@"Concurrent update exception: (Class name = ""InvoiceImportSynonim"", Id = {0}", item.Id));
            }

            #region Interceptor -> OnAfterUpdate
            #endregion
        }

        public void Delete(InvoiceImportSynonim item)
        {
            // Only the Id is used.
            Delete(item.Id);
        }
	    public void Delete(Guid Id)
        {
            #region create parameters
                SqlParameter id = CustomDataService.CreateSqlParameter ("@ID", System.Data.SqlDbType.UniqueIdentifier, Id);
            #endregion

            #region Interceptor -> OnBeforeDelete
            #endregion

            int rowsAffected = ExecProcedure(Resources.InvoiceImportSynonim_Delete, id);

            #region Interceptor -> OnAfterSuccessfulDelete
            #endregion

            // On failure the exception fires before RemoveFromCache, so the cache entry stays in
            // place.
            if (rowsAffected != 1)
            {
                throw new Exception (String.Format ("Entity with Id {0} haven't been deleted", Id));
            }

            #region Interceptor -> OnAfterDelete
            #endregion

            _dao.RemoveFromCache(Id);
        }


        public InvoiceImportSynonim GetBO(Guid id)
        {
            // Builds the entity from the first row the procedure returns, without going through
            // _dao.
            return Create(ExecProcedure(Resources.InvoiceImportSynonim_GetById, 
                CustomDataService.CreateSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, id)
                )[0]);
        }

        
        public InvoiceImportSynonim GetDataFromBD(Guid id)
		{
			return _dao.GetDataFromBD(id);
		}

		public InvoiceImportSynonim GetById(Guid id)
		{
			return _dao.GetById(id);
		}

		public List<InvoiceImportSynonim> GetAll()
		{
			List<InvoiceImportSynonim> res = _dao.GetAll();
			return res;
		}


        #endregion

        #region public properties
        /// <summary>
        /// Proxies the DAO's IsCasheEnabled flag; the BL stores no copy of it.
        /// </summary>
        public bool IsCacheEnabled
        {
            get
            {
                return _dao.IsCasheEnabled;
            }
            set
            {
                _dao.IsCasheEnabled = value;
            }
        }
        #endregion
    }

}
