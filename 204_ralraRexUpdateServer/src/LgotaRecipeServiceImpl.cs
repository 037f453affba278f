/*
 * Serves recipe operations over remoting, split between the local database and a remote recipe
 * service. Import, Reserve, UnReserve, GetInfo, the delay record, the reservation sweeps, registry
 * import and the last exchange date all run stored procedures through CustomDataService, and
 * DeleteLocalRecipe runs two DELETE statements. The other service methods take the DownloadManager
 * from the shared HostClientCollection on every call and forward to its recipe service connector;
 * with no DownloadManager, QueryRecipe and ImportWithGetRecipeStatus return an ArmError status
 * while the rest throw. DelayRecipe does both: it calls the remote service first and records the
 * delay locally only after that call returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using ralraRex.Hosts;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer
{
    internal class LgotaRecipeServiceImpl : MarshalByRefObject, ILgotaRecipeService
    {
        /// <summary>
        /// Carries the notes the caller sent with GetInfo over onto the statuses read back from the
        /// database.
        /// </summary>
        class LgotaRecipeStatusLoader : GenericCollectionDataLoader<LgotaRecipeStatus>
        {
            private readonly Dictionary<string, string> _notes = new Dictionary<string, string>();

            public LgotaRecipeStatusLoader(LgotaRecipeStatus[] statuses)
            {
                foreach (var status in statuses)
                {
                    // With duplicate series numbers in the received array, the first note is kept
                    // and the later ones are ignored.
                    if (!_notes.ContainsKey(status.SeriaNumber))
                        _notes.Add(status.SeriaNumber, status.Note);
                }
            }
            protected override void InternalRead(SqlDataReader reader)
            {
                while (reader.Read())
                {
                    var status = Create();
                    // A received note replaces the one the created status holds, so received "A1"
                    // with note "x" makes the row for "A1" carry "x"; rows for other series
                    // numbers keep what Create gave them.
                    if (_notes.ContainsKey(status.SeriaNumber))
                        status.Note = _notes[status.SeriaNumber];
                    Collection.Add(status);
                }
            }
        }

        /// <summary>
        /// Read again on each remote call, so whichever DownloadManager it holds at that moment is
        /// used.
        /// </summary>
        private readonly HostClientCollection _clientCollection;

        public LgotaRecipeServiceImpl(HostClientCollection clientCollection)
        {
            _clientCollection = clientCollection;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Import(string seriaNumber, string s)
        {
            try
            {
                CustomDataService.ExecStoredProc("lgota_recipe_import",
                                                 CustomDataService.CreateSqlParameter("@seria_number", SqlDbType.VarChar, seriaNumber),
                                                 CustomDataService.CreateSqlParameter("@xmldata", SqlDbType.Xml, s)).AsNonQuery();
            }
            catch (SqlException ex)
            {
                // Only SqlException is converted; any other failure passes through unchanged.
                throw new LgotaRecipeImportException(ex);
            }
        }

        public void Reserve(string seriaNumber)
        {
            try
            {
                CustomDataService.ExecStoredProc("lgota_recipe_reserve",
                                                 CustomDataService.CreateSqlParameter("@seria_number", SqlDbType.VarChar, seriaNumber)).AsNonQuery();
            }
            catch (SqlException ex)
            {
                // Reserve reports database failures with the same import exception type as Import.
                throw new LgotaRecipeImportException(ex);            
            }
        }

        public LgotaRecipeStatus[] GetInfo(LgotaRecipeStatus[] recieved, bool includeChanged,
                                           DateTime lastExchangeDate, DateTime saleDate)
        {
            // The loader must be built from the received statuses before the query runs, because
            // it merges their notes while reading rows.
            var loader = new LgotaRecipeStatusLoader(recieved);
            CustomDataService.ExecStoredProc("lgota_recipe_get_info",
                                             CustomDataService.CreateSqlParameter("@received", SqlDbType.NText, ObjectXmlSerializer.ToXml(recieved, "RECIPE").InnerXml),
                                             CustomDataService.CreateNullableSqlParameter("@include_changed", SqlDbType.Bit, includeChanged),
                                             CustomDataService.CreateNullableSqlParameter("@last_exchange_date", SqlDbType.DateTime, lastExchangeDate),
                                             CustomDataService.CreateNullableSqlParameter("@sale_date", SqlDbType.DateTime, saleDate)).AsCustomDataServiceReader(loader);
            // The result holds one status per row returned by the procedure, in the order read,
            // with notes merged as described in the loader.
            return loader.Collection.ToArray();
        }

        public void ReserveDelayed()
        {
            // Runs without parameters, and database errors are not converted here.
            CustomDataService.ExecStoredProc("lgota_recipe_reserve_delayed").AsNonQuery();
        }

        public void UnReserveExpired()
        {
            CustomDataService.ExecStoredProc("lgota_recipe_unreserve_expired").AsNonQuery();
        }

        public void UnReserve(string seriaNumber)
        {
            try
            {
                CustomDataService.ExecStoredProc("lgota_recipe_unreserve",
                                                 CustomDataService.CreateSqlParameter("@seria_number", SqlDbType.VarChar, seriaNumber)).AsNonQuery();
            }
            catch (SqlException ex)
            {
	            // Unlike Reserve, this reports failures as LgotaServiceException.
	            throw new LgotaServiceException("Не удалось снять резерв с рецепта", ex);
            }
        }

        public void DeleteLocalRecipe(string seriaNumber)
        {
            try
            {
                using (var db = new CustomDataService())
                {
                    // The link rows in lgota_recipe_2_cheque are deleted before the recipe row
                    // itself, both through one CustomDataService instance.
                    db.ExecuteNonQuery(
						CustomDataService.CreateCommandText(@"
         DELETE FROM lgota_recipe_2_cheque
         WHERE seria_number = @seriaNumber",
            CustomDataService.CreateSqlParameter("@seriaNumber", SqlDbType.VarChar, seriaNumber)));

                    db.ExecuteNonQuery(
						CustomDataService.CreateCommandText(@"
         DELETE FROM lgota_recipe
         WHERE seria_number = @seriaNumber",
            CustomDataService.CreateSqlParameter("@seriaNumber", SqlDbType.VarChar, seriaNumber)));
                }
            }
            catch (SqlException ex)
            {
                throw new LgotaServiceException("Не удалось удалить рецепт", ex);
            }
        }

        #region Методы для работы с сервисом рецептов в новом формате
        public LgotaRecipeStatus QueryRecipe(string seriaNumber, DateTime saleDate)
        {
            var wrapper = _clientCollection.DownloadManager;
            // With no DownloadManager this returns an ArmError status rather than throwing, so
            // callers always receive a status.
            if (wrapper == null)
                return LgotaRecipeStatus.Create(
                    seriaNumber, LgotaRecipeStatusCode.ArmError, "Не удалось подключиться к сервису");

            var connector = wrapper.GetLgotaRecipeServiceConnector();
            return connector.QueryRecipe(seriaNumber, saleDate);
        }

        public LgotaRecipe[] RecipePatientRequest(LgotaRecipePatientParam patientParam)
        {
            var wrapper = _clientCollection.DownloadManager;
            // Fails with a plain Exception when no DownloadManager is available.
            if (wrapper == null)
                throw new Exception("Не удалось подключиться к сервису");

            var connector = wrapper.GetLgotaRecipeServiceConnector();
            return connector.RecipePatientRequest(patientParam);
        }

        public void CreateRecipe(BarcodeRecipe recipe)
        {
            var wrapper = _clientCollection.DownloadManager;
            if (wrapper == null)
                throw new Exception("Не удалось подключиться к сервису");

            var connector = wrapper.GetLgotaRecipeServiceConnector();
            connector.CreateRecipe(recipe);
        }

        public string RecipeCheck(string seriaNumber, DateTime saleDate)
        {
            var wrapper = _clientCollection.DownloadManager;
            if (wrapper == null)
                throw new Exception("Не удалось подключиться к сервису");

            var connector = wrapper.GetLgotaRecipeServiceConnector();
            return connector.RecipeCheck(seriaNumber, saleDate);
        }
        #endregion

        #region IExchange Members

        public void DelayRecipe(string seriaNumber, DateTime date, string contact)
        {
            var wrapper = _clientCollection.DownloadManager;
            if (wrapper == null)
                throw new Exception("Не удалось подключиться к сервису");

            var connector = wrapper.GetLgotaRecipeServiceConnector();
            // The remote delay comes first, so a remote failure leaves the local data untouched;
            // the contact is not sent to the remote service.
            connector.DelayRecipe(seriaNumber, date);

            // Reached only after the remote call returned, and stores the contact together with
            // the date.
            DelayRecipeLocal(seriaNumber, date, contact);
        }

        public bool CanModifyRecipe(string seriaNumber)
        {
            var wrapper = _clientCollection.DownloadManager;
            if (wrapper == null)
                throw new Exception("Не удалось подключиться к сервису");

            var connector = wrapper.GetLgotaRecipeServiceConnector();
            return connector.CanModifyRecipe(seriaNumber);
        }

        public LgotaRecipeStatus ImportWithGetRecipeStatus(string seriaNumber, DateTime saleDate)
        {
            var wrapper = _clientCollection.DownloadManager;
            // Same fallback as QueryRecipe: a missing DownloadManager gives an ArmError status
            // instead of an exception.
            if (wrapper == null)
                return LgotaRecipeStatus.Create(
                    seriaNumber, LgotaRecipeStatusCode.ArmError, "Не удалось подключиться к сервису");

            var connector = wrapper.GetLgotaRecipeServiceConnector();
            return connector.ImportWithGetRecipeStatus(seriaNumber, saleDate);
        }

        #endregion

        #region ILgotaRecipeService Members

        /// <summary>
        /// Shared by the getter and setter of LastExchangeDate so that a stored value parses back;
        /// it keeps milliseconds, so finer ticks are lost on a round trip.
        /// </summary>
        static string dateFormat = "yyyy-MM-ddTHH:mm:ss.fff";

        public DateTime LastExchangeDate
        {
            get
            {
				// The date lives as text under the key LAST_EXCHANGE_DATE in the settings
				// procedure, not in a date column.
				var obj = CustomDataService.ExecStoredProc("lgota_recipe_settings_get",
                    CustomDataService.CreateSqlParameter("@key", SqlDbType.VarChar, "LAST_EXCHANGE_DATE")).AsScalar();
                // A missing row, a database null, text not in dateFormat, or a value at or beyond
                // either SqlDateTime limit all read as DateTime.MinValue, which therefore means no
                // date.
                if (obj == null)
                    return DateTime.MinValue;

                if (obj == DBNull.Value)
                    return DateTime.MinValue;

                DateTime value;
                if (!DateTime.TryParseExact(obj.ToString(), dateFormat, null, DateTimeStyles.None, out value))
                    return DateTime.MinValue;

                if (value <= SqlDateTime.MinValue.Value || SqlDateTime.MaxValue.Value <= value)
                    return DateTime.MinValue;

                return value;
            }
            set
            {
                string v;
                // DateTime.MinValue and values at or beyond the SqlDateTime limits are stored as
                // null, which the getter reads back as DateTime.MinValue.
                if (value == DateTime.MinValue)
                    v = null;
                else if (value <= SqlDateTime.MinValue.Value || SqlDateTime.MaxValue.Value <= value)
                    v = null;
                else
                    v = value.ToString(dateFormat);

				CustomDataService.ExecStoredProc("lgota_recipe_settings_set",
                    CustomDataService.CreateSqlParameter("@key", SqlDbType.VarChar, "LAST_EXCHANGE_DATE"),
                    CustomDataService.CreateNullableSqlParameter("@value", SqlDbType.VarChar, v)).AsNonQuery();
            }
        }

        public void ImportRecipeReestr(string s)
        {
            // The registry text goes to the procedure as an XML parameter, and database errors are
            // not converted here.
            CustomDataService.ExecStoredProc("lgota_recipe_import_reestr",
                                             CustomDataService.CreateSqlParameter("@xmldata", SqlDbType.Xml, s)).AsNonQuery();
        }

        #endregion

        private void DelayRecipeLocal(string seriaNumber, DateTime date, string contact)
        {
            CustomDataService.ExecStoredProc("lgota_recipe_delay",
                                             CustomDataService.CreateSqlParameter("@seria_number", SqlDbType.VarChar, seriaNumber),
                                             CustomDataService.CreateSqlParameter("@date", SqlDbType.DateTime, date),
                                             CustomDataService.CreateSqlParameter("@contact", SqlDbType.VarChar, contact)).AsNonQuery();
        }
    }
}
