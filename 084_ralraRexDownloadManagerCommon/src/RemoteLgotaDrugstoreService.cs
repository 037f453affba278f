/*
 * Gives the rest of the assembly a client for the remote drugstore SOAP service. The constructor
 * builds one DrugstoreServiceSoapClient from a named binding and the drugstore URL in the
 * settings. Each public method forwards one call to that client and adds the configured ClientId
 * as the first argument. Any exception from a call is caught and rethrown as
 * RemoteLgotaServiceException with a method-specific message and the original as inner exception,
 * so callers handle one exception type. The client and settings are fixed at construction and
 * shared by every call.
 */
using System;
using System.ServiceModel;
using ralraRex.Hosts;
using ralraRex.DownloadManager.Common.LgotaDrugstoreServiceReference;

namespace ralraRex.DownloadManager.Common
{
    /// <summary>
    /// Wraps DrugstoreServiceSoapClient and handle all exceptions it can throw.
    /// </summary>
    internal class RemoteLgotaDrugstoreService
    {
        /// <summary>
        /// Key passed to BasicConfigurationUtils.Resolve; it is also set as the Name of the binding
        /// built here when that lookup returns null.
        /// </summary>
        private const string BindingName = "RemoteLgotaDrugstoreService";

        private readonly DrugstoreServiceSoapClient _remote;
        private readonly LgotaRecipeServiceSettings _settings;

        public RemoteLgotaDrugstoreService(LgotaRecipeServiceSettings settings)
        {
            _settings = settings;

            // A configured binding is preferred. The settings below are applied on top of it, so
            // UseDefaultWebProxy and, for https, Transport security override whatever the
            // configuration set.
            var basicHttpBinding = BasicConfigurationUtils.Resolve<BasicHttpBinding>(BindingName);
            if (basicHttpBinding == null)
            {
                basicHttpBinding = new BasicHttpBinding(BasicHttpSecurityMode.None)
                {
                    Name = BindingName
                };
            }

            basicHttpBinding.UseDefaultWebProxy = true;
            if (new Uri(_settings.LgotaDrugstoreServiceUrl).Scheme == "https")
            {
                basicHttpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            }

            var endpointAddress = new EndpointAddress(_settings.LgotaDrugstoreServiceUrl);
            _remote = new DrugstoreServiceSoapClient(basicHttpBinding, endpointAddress);
        }

        public bool ChangeReserveDays(int reserve, int delay)
        {
            try
            {
                // Only the reserve and delay values travel with the client id, and the boolean
                // comes back exactly as the service returns it.
                return _remote.ChangeReserveDays(_settings.ClientId, reserve, delay);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка в ChangeReserveDays", ex);
            }
        }

        public long RemainRequest()
        {
            try
            {
                return _remote.RemainRequest(_settings.ClientId);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка в RemainRequest", ex);
            }
        }
        
        public bool RemainResponse(long maxTs, Remain[] remain)
        {
            try
            {
                // The caller's maxTs and array are passed through unchanged, with no check for
                // null or empty input before the call.
                return _remote.RemainResponse(_settings.ClientId, maxTs, remain);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при отправке остатков", ex);
            }
        }

        public long ShipmentRequest()
        {
            try
            {
                return _remote.ShipmentRequest(_settings.ClientId);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка в ShipmentRequest", ex);
            }
        }

        public bool ShipmentResponse(long maxTs, Shipment[] shipment)
        {
            try
            {
                return _remote.ShipmentResponse(_settings.ClientId, maxTs, shipment);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при отправке отгрузок", ex);
            }
        }

        public string ReplicationResponse(string lastExportedSession, string lastReceivedSession, DateTime lastLoadDate)
        {
            try
            {
                return _remote.ReplicationResponse(_settings.ClientId, lastExportedSession, lastReceivedSession,
                    lastLoadDate);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при отправке информации о репликации", ex);
            }
        }

        public MedAppointmentResponseClosedOut[] MedAppointmentResponseClosed(MedAppointmentResponseClosed[] medAppointmentResponses)
        {
            try
            {
                return _remote.MedAppointmentResponseClosed(_settings.ClientId, medAppointmentResponses);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка в MedAppointmentResponseClosed", ex);
            }
        }

        public MedAppointmentRequestOut MedAppointmentRequest(long timeStamp)
        {
            try
            {
                return _remote.MedAppointmentRequest(_settings.ClientId, timeStamp);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка в MedAppointmentRequest", ex);
            }
        }
    }
}
