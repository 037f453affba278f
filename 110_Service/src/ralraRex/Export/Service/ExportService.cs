/*
 * Windows service that, when started, verifies that a database connection string is configured. It
 * then builds a self-hosted Web API configuration with Basic authentication checked by
 * AuthValidator, maps one flat route per EPharma action, and opens the server. Startup errors are
 * logged and rethrown, so the start itself fails. OnStop does nothing, and the server object is
 * held only in a local variable of OnStart.
 */
using System;
using System.IdentityModel.Selectors;
using System.ServiceModel;
using System.ServiceProcess;
using System.Web.Http;
using System.Web.Http.SelfHost;
using ralraRex.Export.BusinessLogic;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.Service
{
    public class ExportService : ServiceBase
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ExportService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // The literal template token counts as unset. A config file that still holds the
                // token stops the start just as an empty value does.
                if (string.IsNullOrEmpty(AppConfig.ConnectionString) || AppConfig.ConnectionString == "@CONNECTION_STRING@")
                {
                    throw new Exception("Необходимо задать строку подключения к БД, в файле конфигурации.");
                }

                // AppConfig.Host is the base address. Credentials from the Authorization header go
                // through AuthValidator before any controller action runs.
                var selfHostConfig =
                    new HttpSelfHostConfiguration(AppConfig.Host)
                    {
                        UserNamePasswordValidator = new AuthValidator(new ExportServiceBl()),
                        ClientCredentialType = HttpClientCredentialType.Basic
                    };
                
                // Api common
                selfHostConfig.Routes.MapHttpRoute("test", "test", new { controller = "EPharma", action = "test" });
                
                // Each route template equals its own path segment, so for example a POST to
                // {Host}/getKM6 reaches EPharmaController.GetKM6. The templates have no
                // placeholders, so a new action needs its own line here.
                selfHostConfig.Routes.MapHttpRoute("getRefundChequeList", "getRefundChequeList", new { controller = "EPharma", action = "GetRefundChequeList" });
                selfHostConfig.Routes.MapHttpRoute("getKM6", "getKM6", new { controller = "EPharma", action = "GetKM6" });
                selfHostConfig.Routes.MapHttpRoute("getCash", "getCash", new { controller = "EPharma", action = "GetCash" });
                selfHostConfig.Routes.MapHttpRoute("getInOut", "getInOut", new { controller = "EPharma", action = "GetInOut" });
                selfHostConfig.Routes.MapHttpRoute("getStock", "getStock", new { controller = "EPharma", action = "GetStock" });
                selfHostConfig.Routes.MapHttpRoute("getMargin", "getMargin", new { controller = "EPharma", action = "GetMargin" });
                selfHostConfig.Routes.MapHttpRoute("getRetailProceeds", "getRetailProceeds", new { controller = "EPharma", action = "GetRetailProceeds" });
                selfHostConfig.Routes.MapHttpRoute("getCashierReport", "getCashierReport", new { controller = "EPharma", action = "GetCashierReport" });
                selfHostConfig.Routes.MapHttpRoute("getWholesaleProceeds", "getWholesaleProceeds", new { controller = "EPharma", action = "GetWholesaleProceeds" });
                selfHostConfig.Routes.MapHttpRoute("getTradeReport", "getTradeReport", new { controller = "EPharma", action = "GetTradeReport" });

                var selfHost = new HttpSelfHostServer(selfHostConfig);

                // Wait blocks OnStart until the listener is open, so a failure to bind the address
                // fails the start here. A fault in the returned task arrives wrapped in an
                // AggregateException and is handled by the general catch.
                selfHost.OpenAsync().Wait();
            }
            catch (System.InvalidOperationException e)
            {
                // The log entry keeps only the message, and the rethrow lets the service control
                // manager see the start fail.
                Logger.Error("Ошибка инициализации сервиса: " + e.Message);
                throw e;
            }
            catch (Exception e)
            {
                Logger.Error("Ошибка инициализации сервиса: " + e.Message);
                throw e;
            }
        }

        protected override void OnStop()
        {
        }

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing"> true, если управляемый ресурс должен быть удален; иначе false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal. The finalizer path
            // leaves managed objects alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }

        #endregion
    }
}
