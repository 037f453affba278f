/*
 * Runs a Web API self-host server inside a Windows service. OnStart calls StartWebService, which
 * first reads the base address and the message size limits from app settings. It then requires
 * Basic authentication checked by AuthValidator, maps the routes to controllers and actions, and
 * logs whether the SQL Server in the ConnectionString setting can be opened. Only after that does
 * it open the server. A failed SQL check is only logged, but any other startup failure is logged
 * and rethrown, so the service fails to start.
 */
using ralraRex.prinoTo.API.DAL;
using System;
using System.Configuration;
using System.IdentityModel.Selectors;
using System.ServiceModel;
using System.ServiceProcess;
using System.Web.Http;
using System.Web.Http.SelfHost;

namespace ralraRex.prinoTo.API.Host
{
    class PrinoToAPIService : ServiceBase
    {
        private System.ComponentModel.IContainer components;

        public PrinoToAPIService()
        {
            InitializeComponent();
        }

        public void StartWebService()
        {
            try
            {
                // Base address for the listener; when the Host setting is missing, the server
                // listens on localhost port 8732.
                string host = ConfigurationManager.AppSettings["Host"] ?? "http://localhost:8732/";

                var config = new HttpSelfHostConfiguration(host);

                long maxReceivedMessageSize;
                // TryParse fails on a missing or non-numeric setting, and zero or negative values
                // are also rejected, so each of these cases falls back to 1048576 bytes.
                if (long.TryParse(ConfigurationManager.AppSettings["MaxReceivedMessageSize"], out maxReceivedMessageSize) && maxReceivedMessageSize > 0)
                {
                    config.MaxReceivedMessageSize = maxReceivedMessageSize;              
                }
                else
                {
                    config.MaxReceivedMessageSize = 1048576;
                }

                int maxBufferSize;
                // Same fallback rule as the receive size; for example, MaxBufferSize set to "0" or
                // "abc" gives 1048576.
                if (int.TryParse(ConfigurationManager.AppSettings["MaxBufferSize"], out maxBufferSize) && maxBufferSize > 0)
                {
                    config.MaxBufferSize = maxBufferSize;
                }
                else
                {
                    config.MaxBufferSize = 1048576;
                }

                // Basic credentials sent by clients are checked by AuthValidator before requests
                // reach the controllers.
                config.UserNamePasswordValidator = new AuthValidator();
                config.ClientCredentialType = HttpClientCredentialType.Basic;

                SetupRoutes(config);

                // Passing false means an unreachable database is only logged and startup goes on
                // to open the server.
                CheckSqlConnection(false);

                var server = new HttpSelfHostServer(config);
                // Wait blocks OnStart until the listener is open, so a failure to open the address
                // surfaces here, wrapped in an AggregateException, and is caught below.
                server.OpenAsync().Wait();
            }
            catch (Exception ex)
            {
                // Only the message is logged; the rethrow lets the exception leave OnStart, so the
                // service start is reported as failed.
                Logger.Error("Ошибка инициализации сервиса: " + ex.Message);

                // no reason to continue service if we can't initialize it
                throw;
            }
        }

        public void StopWebService()
        {
            
        }

        /// <summary>
        /// The whole startup runs synchronously here, including the SQL check and opening the
        /// listener.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            StartWebService();
        }

        protected override void OnStop()
        {
            StopWebService();
        }

        /// <summary>
        ///  Проверить доступность Sql сервера
        /// </summary>
        private void CheckSqlConnection(bool throwError)
        {
            // The connection string is read from appSettings rather than the connectionStrings
            // section; the using block closes the connection once the check ends.
            using (var connection = new System.Data.SqlClient.SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]))
            {
                string dbDescr = null;

                try
                {
                    // Built before Open so that the failure log line can still name the data
                    // source and database; if this line itself throws, the description stays null.
                    dbDescr = string.Format("DataSource: {0}, Database: {1}", connection.DataSource, connection.Database);
                    connection.Open();
                    Logger.Info(string.Format("Sql соединение успешно установлено, {0}", dbDescr));
                }
                catch (Exception ex)
                {
                    // Failures are logged at Info level, as the exception message followed by the
                    // data source description.
                    Logger.Info(string.Format("{0}, {1}", ex.Message, dbDescr));
                    // Only callers passing true see the exception; StartWebService passes false.
                    if (throwError)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Maps fixed URL paths to controller actions. PrinoToAPI serves invoice status, goods
        /// existence and the SyncData tables, and ProApteka serves the upload, session and commit
        /// calls. Each route name must be unique within the route collection, and a request is
        /// matched against the routes in the order they are added.
        /// </summary>
        private void SetupRoutes(HttpSelfHostConfiguration config)
        {
            config.Routes.MapHttpRoute("getInvoiceStatus", "api/getInvoiceStatus", new { controller = "PrinoToAPI", action = "GetInvoiceStatus" });
            config.Routes.MapHttpRoute("checkGoodsListExist", "api/checkGoodsExist", new { controller = "PrinoToAPI", action = "CheckGoodsExist" });
            config.Routes.MapHttpRoute("GetSyncDataBarCode", "api/SyncData/BAR_CODE", new { controller = "PrinoToAPI", action = "GetSyncDataBarCode" });
            config.Routes.MapHttpRoute("GetSyncDataContractor", "api/SyncData/CONTRACTOR", new { controller = "PrinoToAPI", action = "GetSyncDataContractor" });
            config.Routes.MapHttpRoute("GetSyncDataGoods", "api/SyncData/GOODS", new { controller = "PrinoToAPI", action = "GetSyncDataGoods" });
            config.Routes.MapHttpRoute("GetSyncDataLot", "api/SyncData/LOT", new { controller = "PrinoToAPI", action = "GetSyncDataLot" });
            config.Routes.MapHttpRoute("GetSyncDataProducer", "api/SyncData/PRODUCER", new { controller = "PrinoToAPI", action = "GetSyncDataProducer" });
            config.Routes.MapHttpRoute("GetSyncDataScalingRatio", "api/SyncData/SCALING_RATIO", new { controller = "PrinoToAPI", action = "GetSyncDataScalingRatio" });
            config.Routes.MapHttpRoute("GetSyncDataScalingSeries", "api/SyncData/SERIES", new { controller = "PrinoToAPI", action = "GetSyncDataSeries" });
            config.Routes.MapHttpRoute("GetSyncDataStorePlace", "api/SyncData/STORE_PLACE", new { controller = "PrinoToAPI", action = "GetSyncDataStorePlace" });
            config.Routes.MapHttpRoute("GetSyncDataStore", "api/SyncData/STORE", new { controller = "PrinoToAPI", action = "GetSyncDataStore" });
            config.Routes.MapHttpRoute("GetSyncDataUnit", "api/SyncData/UNIT", new { controller = "PrinoToAPI", action = "GetSyncDataUnit" });


            config.Routes.MapHttpRoute("uploadDepartment", "api/proapteka/uploadDepartment", new { controller = "ProApteka", action = "UploadDepartment" });
            config.Routes.MapHttpRoute("uploadCompany", "api/proapteka/uploadCompany", new { controller = "ProApteka", action = "UploadCompany" });
            config.Routes.MapHttpRoute("uploadDistributor", "api/proapteka/uploadDistributor", new { controller = "ProApteka", action = "UploadDistributor" });
            config.Routes.MapHttpRoute("uploadMarketingContract", "api/proapteka/uploadMarketingContract", new { controller = "ProApteka", action = "UploadMarketingContract" });
            config.Routes.MapHttpRoute("uploadMarketingEvent", "api/proapteka/uploadMarketingEvent", new { controller = "ProApteka", action = "UploadMarketingEvent" });
            config.Routes.MapHttpRoute("uploadFacingPlace", "api/proapteka/uploadFacingPlace", new { controller = "ProApteka", action = "UploadFacingPlace" });
            config.Routes.MapHttpRoute("uploadGoodsCategory", "api/proapteka/uploadGoodsCategory", new { controller = "ProApteka", action = "UploadGoodsCategory" });
            // The flag segment is optional, so the path reaches SetAnalogGroupOptions both with
            // and without a trailing value.
            config.Routes.MapHttpRoute("setAnalogGroupOptions", "api/proapteka/SetAnalogGroupOptions/{flag}", new { controller = "ProApteka", action = "SetAnalogGroupOptions", flag = RouteParameter.Optional });
            config.Routes.MapHttpRoute("uploadBonusUnit", "api/proapteka/uploadBonusUnit", new { controller = "ProApteka", action = "UploadBonusUnit" });
            config.Routes.MapHttpRoute("UploadMarketingActualGoods", "api/proapteka/UploadMarketingActualGoods", new { controller = "ProApteka", action = "UploadMarketingActualGoods" });
            config.Routes.MapHttpRoute("uploadMarketingKeyPhraseType", "api/proapteka/uploadMarketingKeyPhraseType", new { controller = "ProApteka", action = "UploadMarketingKeyPhraseType" });
            config.Routes.MapHttpRoute("uploadMarketingKeyPhrase", "api/proapteka/uploadMarketingKeyPhrase", new { controller = "ProApteka", action = "UploadMarketingKeyPhrase" });
            config.Routes.MapHttpRoute("uploadAssortmentPlan", "api/proapteka/uploadAssortmentPlan", new { controller = "ProApteka", action = "UploadAssortmentPlan" });
            config.Routes.MapHttpRoute("uploadOptimalPrice", "api/proapteka/uploadOptimalPrice", new { controller = "ProApteka", action = "UploadOptimalPrice" });
            config.Routes.MapHttpRoute("uploadCompensatedDiscountList", "api/proapteka/uploadCompensatedDiscountList", new { controller = "ProApteka", action = "UploadCompensatedDiscountList" });
			config.Routes.MapHttpRoute("uploadCompensatedDiscountSingle", "api/proapteka/uploadCompensatedDiscountSingle", new { controller = "ProApteka", action = "UploadCompensatedDiscountSingle" });
			config.Routes.MapHttpRoute("uploadCompensatedDiscountItemList", "api/proapteka/uploadCompensatedDiscountItemList", new { controller = "ProApteka", action = "UploadCompensatedDiscountItemList" });
			// The discountId segment may be omitted; when present, it is bound to the action's
			// discountId parameter.
			config.Routes.MapHttpRoute("commitCompensatedDiscountSingle", "api/proapteka/commitCompensatedDiscountSingle/{discountId}", new { controller = "ProApteka", action = "CommitCompensatedDiscountSingle", discountId = RouteParameter.Optional });
            config.Routes.MapHttpRoute("uploadPromotionSingle", "api/proapteka/uploadPromotionSingle", new { controller = "ProApteka", action = "UploadPromotionSingle" });
            config.Routes.MapHttpRoute("UploadFactMarketing", "api/proapteka/UploadFactMarketing", new { controller = "ProApteka", action = "UploadFactMarketing" });
            config.Routes.MapHttpRoute("UploadMarketingEventPlanDepartment", "api/proapteka/UploadMarketingEventPlanDepartment", new { controller = "ProApteka", action = "UploadMarketingEventPlanDepartment" });
            config.Routes.MapHttpRoute("UploadProductPhotos", "api/proapteka/UploadProductPhotos", new { controller = "ProApteka", action = "UploadProductPhotos" });
            config.Routes.MapHttpRoute("UploadMarketingEventPlanPhoto", "api/proapteka/UploadMarketingEventPlanPhoto", new { controller = "ProApteka", action = "UploadMarketingEventPlanPhoto" });
            config.Routes.MapHttpRoute("openSession", "api/proapteka/openSession", new { controller = "ProApteka", action = "OpenSession" });
            config.Routes.MapHttpRoute("closeSession", "api/proapteka/closeSession", new { controller = "ProApteka", action = "CloseSession" });

            // These two routes give no action, so Web API chooses the controller action from the
            // HTTP method.
            config.Routes.MapHttpRoute("ChangeLog", "api/ChangeLog", new { controller = "ChangeLog" });
            config.Routes.MapHttpRoute("RootLot", "api/ProApteka/RootLot", new { controller = "ProApteka" });
        }

        /// <summary>
        /// Releases the component container when one is present, then lets ServiceBase release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName is the name by which the service control manager identifies this service.
        /// </summary>
        private void InitializeComponent()
        {
            ServiceName = "PrinoToAPIService";
        }
    }
}
