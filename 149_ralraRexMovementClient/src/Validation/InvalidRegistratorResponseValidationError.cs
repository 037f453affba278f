/*
 * Registers the disposal of a movement's KIZ codes with the registrator service when the
 * destination is a hospital pharmacy, and reports a refusal as an error. On success it also writes
 * the returned marks to the database, so building this check has side effects. It exits without an
 * error when the destination is not a hospital pharmacy, when there are no KIZ lines or
 * registrator settings, or when the service is unavailable.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Registrator.Server;
using ralraRex.RegistratorWrapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Movement.Client.Validation
{
    /// <summary>
    /// Проверка регистратора
    /// </summary>
    internal class InvalidRegistratorResponseValidationError : BaseValidationError
    {
        public InvalidRegistratorResponseValidationError(MOVEMENT obj)
        {
            var store = new STORE_BL().Load(obj.ID_STORE_TO) as STORE;
            if (store == null || !store.IS_HOSPITAL_APTEKA)
                return;

            if (!obj.Items.Any(i => i.IS_KIZ))
                return;

            var registratorSetting = Registrator_BL.LoadSettings(obj.ID_STORE_TO);
            // Only the first settings row for the destination store is used.
            var currentSetting = registratorSetting.FirstOrDefault();
            if (currentSetting == null)
                return;

            // The driver is configured from that settings row, and its log messages go to
            // Logger.Error; Initialize and SetCredentials run before Available is called.
            RegistratorDriver driver = new RegistratorDriver();
            driver.Login = currentSetting.LOGIN;
            driver.Password = currentSetting.PASSWORD;
            driver.Server = currentSetting.SERVER;
            driver.Port = currentSetting.PORT.ToString();
            driver.OnLogMessage += (message) => Logger.Error(message);
            driver.Initialize();
            driver.SetCredentials();
            var timeValue = 10;
            // An unavailable service is not an error, and the check passes without a message.
            if (!driver.Available())
                return;

            ReportForDocumentOut document = new ReportForDocumentOut();
            document.Type = ReportType.Main;
            document.Date = obj.DATE;
            // MNEMOCODE is used as both the code name and the number of the report.
            document.CodeName = obj.MNEMOCODE;
            document.Number = obj.MNEMOCODE;
            document.Marks = new List<ReportForDocumentOut.Mark>();

            List<KizItem> kizList = new List<KizItem>();

            // Codes are gathered from every line, not only from lines with IS_KIZ set.
            foreach (var item in obj.Items)
            {
                kizList.AddRange(item.Kiz);
            }

            if (kizList.Count <= 0)
                return;

            int idRow = 1;
            // Marks are numbered from 1 in the order they were gathered, and each gets a new GUID;
            // for example, lines with 2 and 1 codes yield marks 1, 2 and 3.
            foreach (var kiz in kizList)
            {
                ReportForDocumentOut.Mark mark = new ReportForDocumentOut.Mark();

                mark.Id = idRow++;
                mark.IdKizMarkGlobal = Guid.NewGuid();
                mark.IdKizGlobal = kiz.ID_KIZ_GLOBAL;
                mark.MarkValue = kiz.BARCODE;
                mark.Numerator = kiz.NUMERATOR.ToString();
                mark.Denominator = kiz.DENOMINATOR.ToString();
                mark.IdDocumentGlobal = obj.ID_MOVEMENT_GLOBAL;
                mark.IdDocumentItemGlobal = kiz.ID_DOCUMENT_ITEM;
                document.Marks.Add(mark);
            }

            // Posting creates this only after the other checks have passed. A null response is
            // not treated as an error.
            var regResponse = driver.MakeRegistrationOfDisposalByDocumentsRequisites(document, timeValue);
            if (regResponse == null)
                return;

            // The registrator's own error text becomes the message.
            if (!regResponse.IsSuccess)
            {
                _message = regResponse.ErrorMessage;
                return;
            }

            // Returned marks are stored only on success, and only when there are any.
            if (regResponse.Marks.Count > 0)
                Registrator_BL.StoreMarksToDb(regResponse.Marks);
        }
    }
}
