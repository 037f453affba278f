/*
 * Runs a Windows service that checks module licensing, reads a database connection string from
 * configuration and opens a self-hosted Web API server with HTTP Basic authentication. The
 * business-logic object built from that connection string supplies both the listening address and
 * the credential check, so it must exist before the server configuration. The installer class
 * registers the service.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Configuration.Install;
using System.ServiceModel;
using System.ServiceProcess;
using System.IdentityModel.Selectors;
using System.Web.Http;
using System.Web.Http.SelfHost;
using ralraRex.MetaData;

namespace ralraRex.ChainStock.WebService
{
    public class ChainStockService : ServiceBase
    {
        private ChainStockBl _chainStockBl;
        private System.ComponentModel.IContainer components;

        public ChainStockService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                LicenseChecker.ThrowError = true;
                // Startup continues if either stock module is licensed; the exception is thrown
                // only when both checks fail.
                if (LicenseChecker.TryModuleLicensed(LicensedModules.Stocks) == false &&
                    LicenseChecker.TryModuleLicensed(LicensedModules.StocksAtDrugstores) == false)
                {
                    throw new Exception("Отсутствует лицензия на модуль \"Остатки по сети\"");
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка проверки файла лицензии: " + ex.Message);
                // Any failure is logged and rethrown, so OnStart fails and the service does not
                // start.
                throw ex;
            }

            try
            {
                // Rejects an empty value or one still equal to the literal token before any
                // database access.
                if (string.IsNullOrEmpty(AppConfig.ConnectionString) || AppConfig.ConnectionString == "@CONNECTION_STRING@")
                {
                    throw new Exception("Необходимо задать строку подключения к БД, в файле конфигурации.");
                }

                _chainStockBl = new ChainStockBl(AppConfig.ConnectionString);
                var chainStockSettings = _chainStockBl.GetChainStockSettings();
                // The listening address comes from settings stored in the database, not from the
                // config file.
                var config = new HttpSelfHostConfiguration(chainStockSettings.ServiceHost);
                config.UserNamePasswordValidator = new AuthValidator(_chainStockBl);
                config.ClientCredentialType = HttpClientCredentialType.Basic;

                // A request to api/X/Y selects controller X and action Y.
                config.Routes.MapHttpRoute("getStockInfo", "api/{controller}/{action}");
                var server = new HttpSelfHostServer(config);
                // Waits until the server is listening, so binding errors are caught and logged
                // below.
                server.OpenAsync().Wait();
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка инициализации сервиса: " + ex.Message);
                throw ex;
            }

        }

        protected override void OnStop()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }
    }

    /// <summary>
    /// RunInstaller(true) lets installation tools find this class and register the service as
    /// ChainStockService.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private System.ComponentModel.IContainer components;
        private System.ServiceProcess.ServiceProcessInstaller chainStockServiceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller chainStockServiceInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chainStockServiceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.chainStockServiceInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // chainStockServiceProcessInstaller
            // 
            this.chainStockServiceProcessInstaller.Password = null;
            this.chainStockServiceProcessInstaller.Username = null;
            // 
            // chainStockServiceInstaller
            // 
            this.chainStockServiceInstaller.DisplayName = "еФарма2 - Сервис поиска товара в сети аптек";
            this.chainStockServiceInstaller.ServiceName = "ChainStockService";
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.chainStockServiceProcessInstaller,
            this.chainStockServiceInstaller});

        }
    }
}
