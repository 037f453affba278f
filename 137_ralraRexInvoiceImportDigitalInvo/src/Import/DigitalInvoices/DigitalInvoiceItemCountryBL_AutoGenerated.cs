/*
 * Persists DigitalInvoiceItemCountry records through stored procedures named in Resources and
 * keeps a DAO-side cache in step with the database. Insert, Update and Delete each build
 * SqlParameters from the entity, run the matching procedure, and then act on the cache. Update and
 * Delete treat any row count other than one as failure and throw; Delete throws before it touches
 * the cache. Read methods delegate to _dao, except GetBO, which queries the procedure directly.
 * The empty Interceptor regions mark the points before and after each call.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.DigitalInvoices
{
    public partial class DigitalInvoiceItemCountryBL
    {
        #region public methods
        public void Insert(DigitalInvoiceItemCountry item)
        {
            // The id comes from GetNextId before any parameter is built, so the @ID value sent and
            // the id later cached are the same.
            item.Id = GetNextId();
            #region copy properties to BO
                SqlParameter id = CustomDataService.CreateSqlParameter ("@ID", System.Data.SqlDbType.BigInt, 0);
                // @ID is InputOutput, but its returned value is not read back here; item.Id keeps
                // the GetNextId value.
                id.Direction = System.Data.ParameterDirection.InputOutput;
                id.Value = item.Id;
                SqlParameter id_digital_invoice_item = CustomDataService.CreateSqlParameter ("@ID_DIGITAL_INVOICE_ITEM", System.Data.SqlDbType.BigInt, item.IdDigitalInvoiceItem);
                SqlParameter id_countries = CustomDataService.CreateSqlParameter ("@ID_COUNTRIES", System.Data.SqlDbType.BigInt, item.IdCountries);
                // Text fields pass through NullForEmpty before binding, in Insert and Update
                // alike, so both write these values in the same form.
                SqlParameter customs_num = CustomDataService.CreateSqlParameter ("@CUSTOMS_NUM", System.Data.SqlDbType.NVarChar, item.CustomsNum.NullForEmpty ());
                SqlParameter number_claus = CustomDataService.CreateSqlParameter ("@NUMBER_CLAUS", System.Data.SqlDbType.NVarChar, item.NumberClaus.NullForEmpty ());
            #endregion

            #region Interceptor -> OnBeforeInsert
            #endregion

            ExecProcedure(Resources.DigitalInvoiceItemCountry_Insert, id,id_digital_invoice_item,id_countries,customs_num,number_claus);

            #region Interceptor -> OnAfterInsert
            #endregion

            // The cache is updated only after the procedure returns, so an insert that throws
            // leaves the cache untouched.
            _dao.InsertCache(item);
        }

        public void Update(DigitalInvoiceItemCountry item)
        {
            #region copy properties to BO
                SqlParameter id = CustomDataService.CreateSqlParameter ("@ID", System.Data.SqlDbType.BigInt, item.Id);
                SqlParameter id_digital_invoice_item = CustomDataService.CreateSqlParameter ("@ID_DIGITAL_INVOICE_ITEM", System.Data.SqlDbType.BigInt, item.IdDigitalInvoiceItem);
                SqlParameter id_countries = CustomDataService.CreateSqlParameter ("@ID_COUNTRIES", System.Data.SqlDbType.BigInt, item.IdCountries);
                SqlParameter customs_num = CustomDataService.CreateSqlParameter ("@CUSTOMS_NUM", System.Data.SqlDbType.NVarChar, item.CustomsNum.NullForEmpty ());
                SqlParameter number_claus = CustomDataService.CreateSqlParameter ("@NUMBER_CLAUS", System.Data.SqlDbType.NVarChar, item.NumberClaus.NullForEmpty ());
            #endregion

            #region Interceptor -> OnBeforeUpdate
            #endregion

            // This row count is the basis of the concurrency check below.
            int rowsAffected = ExecProcedure(Resources.DigitalInvoiceItemCountry_Update, id,id_digital_invoice_item,id_countries,customs_num,number_claus);

            #region Interceptor -> OnAfterSuccessfulUpdate
            #endregion

            if (rowsAffected != 1)
            {
                throw new Exception (string.Format(@"Concurrent update exception: (Class name = ""DigitalInvoiceItemCountry"", Id = {0}", item.Id));
            }

            #region Interceptor -> OnAfterUpdate
            #endregion
        }

        public void Delete(DigitalInvoiceItemCountry item)
        {
            // Forwards to the id overload; only item.Id is used.
            Delete(item.Id);
        }
	    public void Delete(long Id)
        {
            #region create parameters
                SqlParameter id = CustomDataService.CreateSqlParameter ("@ID", System.Data.SqlDbType.BigInt, Id);
            #endregion

            #region Interceptor -> OnBeforeDelete
            #endregion

            int rowsAffected = ExecProcedure(Resources.DigitalInvoiceItemCountry_Delete, id);

            #region Interceptor -> OnAfterSuccessfulDelete
            #endregion

            // When the count is not exactly one, the exception fires before RemoveFromCache, so
            // the cached entry stays in place.
            if (rowsAffected != 1)
            {
                throw new Exception (String.Format ("Entity with Id {0} haven't been deleted", Id));
            }

            #region Interceptor -> OnAfterDelete
            #endregion

            _dao.RemoveFromCache(Id);
        }


        public DigitalInvoiceItemCountry GetBO(long id)
        {
            // Bypasses _dao: runs the GetById procedure and builds the entity from the first
            // returned row only.
            return Create(ExecProcedure(Resources.DigitalInvoiceItemCountry_GetById, 
                CustomDataService.CreateSqlParameter("@ID", System.Data.SqlDbType.BigInt, id)
                )[0]);
        }

        
        /// <summary>
        /// Both this and GetById hand the call to _dao; any difference in how they use the cache
        /// lies there.
        /// </summary>
        public DigitalInvoiceItemCountry GetDataFromBD(long id)
		{
			return _dao.GetDataFromBD(id);
		}

		public DigitalInvoiceItemCountry GetById(long id)
		{
			return _dao.GetById(id);
		}

		public List<DigitalInvoiceItemCountry> GetAll()
		{
			List<DigitalInvoiceItemCountry> res = _dao.GetAll();
			return res;
		}

		/// <summary>
		/// The Find form returns a single match and the List form all matches for the same key;
		/// both are resolved in _dao.
		/// </summary>
		public DigitalInvoiceItemCountry FindByIdCountries(System.Nullable<long> idCountries)
		{
			return _dao.FindByIdCountries(idCountries);
		}
		public List<DigitalInvoiceItemCountry> ListByIdCountries(System.Nullable<long> idCountries)
		{
			return _dao.ListByIdCountries(idCountries);
		}
		public DigitalInvoiceItemCountry FindByIdDigitalInvoiceItem(long idDigitalInvoiceItem)
		{
			return _dao.FindByIdDigitalInvoiceItem(idDigitalInvoiceItem);
		}
		public List<DigitalInvoiceItemCountry> ListByIdDigitalInvoiceItem(long idDigitalInvoiceItem)
		{
			return _dao.ListByIdDigitalInvoiceItem(idDigitalInvoiceItem);
		}

        #endregion

        #region public properties
        /// <summary>
        /// Reads and writes the DAO's IsCasheEnabled flag directly; the BL keeps no flag of its
        /// own.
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
