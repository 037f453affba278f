/*
 * For a hospital-pharmacy store whose invoice has KIZ items, sends every mark of the invoice to
 * the registrator as a disposal report. A failed response becomes this error's message. Marks
 * returned with a successful response are written to the database. Building this error therefore
 * performs network calls and database writes. Every early exit leaves the message unset, so the
 * validation passes: no store, no settings, registrator unavailable, no marks, or a null response.
 */
using ralraRex.CommonEx.Base.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Dictionary.Server;
using ralraRex.Registrator.Server;
using ralraRex.RegistratorWrapper;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;

namespace ralraRex.InvoiceOut.Validation
{
    class InvalidRegistratorResponseValidationError : BaseValidationError
    {
        public InvalidRegistratorResponseValidationError(INVOICE_OUT obj)
        {
            var store = new STORE_BL().Load(obj.ID_STORE) as Dictionary.BusinessObjects.STORE;
            if (store != null && store.IS_HOSPITAL_APTEKA)
            {
                if (obj.Items.Any(i => i.IS_KIZ))
                {
                    var reg = Registrator_BL.LoadSettings(obj.ID_STORE);
                    // Only the first settings record for the store is used; with none, the check
                    // is skipped.
                    var curreg = reg.FirstOrDefault();
                    if (curreg != null)
                    {
                        var registrator = new RegistratorDriver();
                        registrator.Login = curreg.LOGIN;
                        registrator.Password = curreg.PASSWORD;
                        registrator.Server = curreg.SERVER;
                        registrator.Port = curreg.PORT.ToString();

                        // Driver log messages are routed to Logger.Error regardless of their
                        // content.
                        registrator.OnLogMessage += message => { Logger.Error(message); };

                        // Initialize and SetCredentials run before Available is queried, so
                        // connection settings must be assigned first, as above.
                        registrator.Initialize();
                        registrator.SetCredentials();

                        if (registrator.Available())
                        {
                            var request = new ReportForDocumentOut();
                            request.Type = 0;
                            request.Date = obj.DATE;
                            request.CodeName = obj.MNEMOCODE;
                            // CodeName and Number both take the invoice's MNEMOCODE.
                            request.Number = obj.MNEMOCODE;
                            request.Marks = new List<ReportForDocumentOut.Mark>();

                            // Marks are gathered from all items into one flat list, so one request
                            // covers the whole invoice.
                            var result = new List<KizItem>();
                            foreach (INVOICE_OUT_ITEM item in obj.Items)
                            {
                                result.AddRange(item.Kiz);
                            }

                            // If no item carries marks, no request is sent and no message is set.
                            if (result.Count > 0)
                            {
                                // Ids run from 1 across the whole invoice; for example, two items
                                // with 2 and 3 marks give ids 1 to 5. Each mark also gets a
                                // freshly generated IdKizMarkGlobal.
                                int id = 1;
                                foreach (var kiz in result)
                                {
                                    var mark = new ReportForDocumentOut.Mark
                                    {
                                        Id = id++,
                                        IdKizMarkGlobal = Guid.NewGuid(),
                                        IdKizGlobal = kiz.ID_KIZ_GLOBAL,
                                        MarkValue = kiz.BARCODE,
                                        Numerator = kiz.NUMERATOR.ToString(),
                                        Denominator = kiz.DENOMINATOR.ToString(),
                                        IdDocumentGlobal = obj.ID_INVOICE_OUT_GLOBAL,
                                        IdDocumentItemGlobal = kiz.ID_DOCUMENT_ITEM
                                    };
                                    request.Marks.Add(mark);
                                }

                                var response = registrator.MakeRegistrationOfDisposalByDocumentsRequisites(request, 60);
                                if (response != null)
                                {
                                    if (!response.IsSuccess) { _message = response.ErrorMessage; }
                                    else
                                    {
                                        // Marks are persisted only on success and only when the
                                        // response returns at least one.
                                        if (response.Marks.Count > 0)
                                        {
                                            Registrator_BL.StoreMarksToDb(response.Marks);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
