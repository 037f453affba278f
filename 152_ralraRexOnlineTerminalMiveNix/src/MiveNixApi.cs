using System;
using ralraRex.OnlineTerminal.Common;
using System.Net;

namespace ralraRex.OnlineTerminal.MiveNix
{
    public class MiveNixApi
    {
        static System.Net.Security.RemoteCertificateValidationCallback NotCheckServerSertificate;

        private MiveNixSettings settings = new MiveNixSettings();
        private RequestManager manager = new RequestManager();

        public MiveNixApi(MiveNixSettings settings)
        {
            this.settings = settings;
            manager.Timeout = settings.TimeOutInSeconds;
        }

        public Response SendRequestAndGetResponse<T>(Order requestOrder) where T : ISetRequest
        {
            //Проверяем нужно ли сертификаты сервера
            ServerCertificateValidationCallBackSetting();

            var request = Activator.CreateInstance<T>();
            request.SetRequest(requestOrder, settings);

            var response = manager.GetResponse<Response>(request);
            return response;
        }

        private void ServerCertificateValidationCallBackSetting()
        {
            if (settings.NotCheckSertificatesServer)
            {
                ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => true;
            }
        }
    }
}
