/*
 * Runs the loyalty Web API as a Windows service. OnStart reads the connection string and host
 * address from appSettings, refuses to start when either is missing, builds a self-hosted server
 * with Basic authentication checked by AuthValidator, and blocks until it is listening. OnStop
 * closes that server if one was opened.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceProcess;
using System.Web.Http;
using System.Web.Http.SelfHost;

namespace ralraRex.Loyalty.Domestic.Service
{
    /// <summary>
    /// Служба собственной программы лояльности: Web API api/Ld/{action} по адресу host из файла
    /// конфигурации, пользователи проверяются по хэш-коду пароля.
    /// </summary>
    public class LoyaltyDomesticService : ServiceBase
    {
        private System.ComponentModel.IContainer components;
        private HttpSelfHostServer _server;

        public LoyaltyDomesticService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // A missing or empty value, or the literal value @CONNECTION_STRING@, stops the
                // start with a message.
                var connectionString = ConfigurationManager.AppSettings["ServerConnectionString"];
                if (string.IsNullOrEmpty(connectionString) || connectionString == "@CONNECTION_STRING@")
                {
                    throw new Exception("Необходимо задать строку подключения к БД, в файле конфигурации.");
                }

                var host = ConfigurationManager.AppSettings["host"];
                if (string.IsNullOrEmpty(host))
                {
                    throw new Exception("Необходимо задать адрес сервиса (host), в файле конфигурации.");
                }

                // The host value becomes the base address the server listens on.
                var config = new HttpSelfHostConfiguration(host);
                config.UserNamePasswordValidator = new AuthValidator(new LoyaltyDomesticBl());
                config.ClientCredentialType = HttpClientCredentialType.Basic;
                // Routes by controller and action name, so a request to api/Ld/X reaches action X
                // of the Ld controller.
                config.Routes.MapHttpRoute("ld", "api/{controller}/{action}");

                _server = new HttpSelfHostServer(config);
                // Waiting keeps OnStart from returning before the server listens, and a failure to
                // open surfaces here and reaches the catch.
                _server.OpenAsync().Wait();
            }
            catch (Exception ex)
            {
                Logger.Message("Ошибка инициализации сервиса: " + ex.Message);
                // Rethrowing makes the service fail to start instead of running without a server.
                throw;
            }
        }

        protected override void OnStop()
        {
            // The server is null when the start failed or a stop already ran; clearing it makes a
            // repeated stop do nothing.
            if (_server != null)
            {
                _server.CloseAsync().Wait();
                _server = null;
            }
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
            this.ServiceName = "LoyaltyDomesticService";
        }
    }
}
