/*
 * Defines the operations a registrator driver exposes: connection and credential settings, device
 * setup, marking code checks, registrator registration, state and property queries, and disposal
 * reporting, plus a log message event.
 */
using ralraRex.RegistratorWrapper.TransferDataObjects.ResponseObjects;
using System;

namespace ralraRex.RegistratorWrapper
{
    public interface IRegistratorDriver
    {
        /// <summary>
        /// These six properties have setters only, so code that uses only this interface cannot
        /// read the values back.
        /// </summary>
        string Port { set; }
        string Server { set; }
        string Login { set; }
        string Password { set; }
        string ControlToken { set; }
        string RegistratorId { set; }

        /// <summary>
        /// Declared directly rather than inherited from IDisposable, so a variable of this
        /// interface type cannot be placed in a using statement.
        /// </summary>
        void Dispose();
        void Initialize();
        void SetCredentials();
        bool CheckMarkingsCodes(string kiz, int timeout = 10);
        string RegisterRegistrator(string controlToken);
        RegistratorState RequestState();
        /// <summary>
        /// The parameterless RequestState is the overload without the Obsolete mark.
        /// </summary>
        [Obsolete]
        RegistratorState RequestState(int timeout);
        RegistratorInfoDevices RequestProperties();
        ReportForDocumentOut MakeRegistrationOfDisposalByDocumentsRequisites(ReportForDocumentOut document, int timeout = 10);

        event Action<string> OnLogMessage;
    }
}
