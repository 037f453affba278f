/*
 * Reads the integration settings from a SQL Server database through Dapper. It gets the own
 * contractor id from a database function, then that contractor's token, region code and pharmacy
 * code from CONTRACTOR_ATTRIBUTES, then two XML values from SYS_OPTION for the proxy and the API
 * options. Load runs these steps in that order and must be called before Settings, Proxy, BaseUrl
 * or Credentials are read. Malformed option XML falls back to default objects, but a missing
 * contractor token throws. Credentials are taken from the user-info part of the API address.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System;
using System.Linq;
using System.Data.SqlClient;
using Dapper;
using System.Xml;
using System.Net;
using System.Data;

namespace ralraRex.NortaVel.Api
{
    public class NortavelDbSettings
    {
        /// <summary>
        /// Connection string used by every query in this class.
        /// </summary>
        private string connStr;
        public ContractorSettings Settings { get; set; }
        public ProxySettings Proxy { get; set; }
        public SysOptionNortavel GlobalNortavelOptions { get; set; }
        public string BaseUrl { get; set; }
        public NetworkCredential Credentials { get; set; }
        /// <summary>
        /// Id of the contractor whose settings were last loaded successfully, so a repeated load
        /// for the same id skips the query. It stays null until one load succeeds.
        /// </summary>
        private long? lastContractorId = null;

        /// <summary>
        /// Field names equal the selected column names, which is how Dapper maps the row onto them.
        /// </summary>
        public class ContractorSettings
        {
            public string ZDR_TOKEN;
            public string ZDR_REGION_CODE;
            public string ZDR_APT_CODE;
        }

        public NortavelDbSettings(string connectionString = "")
        {
            // Only an exactly empty string selects the DataService_BL connection string; null is
            // stored as given.
            if (connectionString == "")
                connStr = new DataService_BL().ConnectionString;
            else
                connStr = connectionString;
        }

        public void ParseSysOptionsProxySettings(string xml)
        {
             XmlDocument doc = new XmlDocument();;
             // Any failure from parsing or deserializing leaves Proxy as a default object,
             // including a null xml when the option row is missing.
             try
             {
                doc.LoadXml(xml);
                Proxy = (ralraRex.CommonEx.ProxySettings)ObjectXmlSerializer.FromXml(doc, typeof(ralraRex.CommonEx.ProxySettings));
             }
             catch
             { 
               Proxy = new ProxySettings();
             }
        }

        public void ParseSysOptionsNortavelSettings(string xml)
        {
            GlobalNortavelOptions = GetSysOptionNortavel(xml);
            
            // The Uri constructor throws on a null or relative address, and nothing here catches
            // it, so Load fails in that case.
            Uri baseAddress = new Uri(GlobalNortavelOptions.ApiAddress);
            if (baseAddress.UserInfo != "")
            {
                var parts = baseAddress.UserInfo.Split(':');
                if (parts.Length > 0)
                    Credentials = new NetworkCredential(parts[0], parts.Length > 1 ? parts[1] : "");
            }

            BaseUrl = baseAddress.AbsoluteUri;
        }

        /// <summary>
        /// Malformed or missing XML gives a default SysOptionNortavel instead of an exception.
        /// </summary>
        public SysOptionNortavel GetSysOptionNortavel(string xml)
        {
            SysOptionNortavel options = null;
            try
            {
              options = SysOptionNortavel.FromXml(xml);
            }
            catch
            {
              options = new SysOptionNortavel();
            }
            return options;
        }


        public void Load()
        {
            //Settings loading
            LoadContractorSettings(GetContractorSelf());

            //Options loading
            string optionProxy = GetLocalSysOption("PROXY_SERVER");
            ParseSysOptionsProxySettings(optionProxy);

            string optionNortavel = GetLocalSysOption("NORTAVEL");
            ParseSysOptionsNortavelSettings(optionNortavel);
        }

        private string GetLocalSysOption(string name)
        {
            using (var conn = new SqlConnection(connStr))
            {
                conn.Open();
                var p = new DynamicParameters();
                p.Add("@ID", name, DbType.String, ParameterDirection.Input);
                // SingleOrDefault returns null when no row has this code and throws when more than
                // one row does.
                return conn.Query<string>("select VALUE FROM SYS_OPTION where CODE=@ID", p).SingleOrDefault();
            }
        }

        private void LoadContractorSettings(long? contractorId)
        {
          // A null id, or the same id as the last successful load, leaves Settings unchanged.
          if (lastContractorId != contractorId)
          {
            if (contractorId != null)
            {
                using (var conn = new SqlConnection(this.connStr))
                {
                    conn.Open();
                    var p = new DynamicParameters();

                    p.Add("@ID", contractorId, DbType.Int64, ParameterDirection.Input);
                    // If the join yields several rows, only the first is used.
                    this.Settings = conn.Query<ContractorSettings>(
                        @"select ZDR_TOKEN, ZDR_REGION_CODE, ZDR_APT_CODE FROM CONTRACTOR_ATTRIBUTES CA inner join CONTRACTOR C on C.ID_CONTRACTOR_GLOBAL = CA.ID_CONTRACTOR_GLOBAL where ID_CONTRACTOR=@ID"
                        , p).FirstOrDefault();
                    // Throws when there is no row or the token is empty. lastContractorId is then
                    // not updated, so the next load queries again.
                    if (this.Settings == null || this.Settings.ZDR_TOKEN == "")
                        throw new Exception("Для контрагента не заданы настройки Здравсити (токен)");

                    lastContractorId = contractorId;
                }
            }
          }
        }

        public long GetContractorSelf()
        {
            using (var conn = new SqlConnection(this.connStr))
            {
                conn.Open();
                // QuerySingleOrDefault<long> yields 0 when the function returns no row.
                return conn.QuerySingleOrDefault<long>("select dbo.fn_const_contractor_self()");
            }
        }

       
    }
}
