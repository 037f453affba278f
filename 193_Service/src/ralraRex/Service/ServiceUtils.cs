/*
 * Reports this installation's license and environment to a Redmine issue in the background, unless
 * the service database already holds a report date from the last seven days. SendLicenseInfo
 * starts SendLicenseInfoInternal on a task. That method reads the license file and database
 * values, then updates the issue whose number was stored earlier or creates a new issue and stores
 * its number. FillCustomFields and GetLicIssueDescription turn those values into the issue's
 * custom fields and description. Any exception in the background work is caught and simply ends
 * that run, so the caller never sees a result or an error.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData;
using Redmine.Net.Api;
using Redmine.Net.Api.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace ralraRex.Service
{
    public static class ServiceUtils
    {
        /// <summary>
        /// Returns as soon as the task is queued, so the caller never waits on the database or the
        /// network calls. The task itself is not returned.
        /// </summary>
        public static void SendLicenseInfo()
        {
            Task.Factory.StartNew(SendLicenseInfoInternal);
        }

        private static void SendLicenseInfoInternal()
        {
            try
            {
                // With no license file there is nothing to report, so the run stops before the
                // database is opened.
                var licFile = LicenseChecker.GetLicenseFile();

                if (licFile == null)
                    return;

                var bl = new BL.ServiceBL(MultiServerBL.ServerConnectionString);

                // Each entry pairs a nullable date (Item1) with a nullable issue number (Item2).
                // Both are used below.
                var lic_list = bl.GetLicList();

                // Skips the run when any stored date falls within the last seven days. For
                // example, an entry dated three days ago stops the run here, while one dated ten
                // days ago does not.
                if (lic_list.Any(l => l.Item1.HasValue && l.Item1.Value > DateTime.Now.AddDays(-7)))
                    return;

                int? issueID = null;

                // Takes the issue number from the first entry that has one, and leaves it null
                // when no entry has a number.
                var v = lic_list.FirstOrDefault(l => l.Item2.HasValue);
                if (v != null)
                    issueID = v.Item2;

                // Runs before any tracker request, so it happens even when a later request throws
                // and the outer catch ends the run.
                bl.UpdateLicInfo(issueID);

                RedmineManager manager = new RedmineManager(@"http://redmine.example:8080", @"YOUR_REDMINE_API_KEY");

                Issue issue = null;

                // A stored number is only a hint. If fetching it fails with a RedmineException,
                // issue stays null and the code falls through to creating a new issue. Other
                // exceptions reach the outer catch instead.
                if (issueID.HasValue)
                {
                    try
                    {
                        issue = manager.GetObject<Issue>(Convert.ToString(issueID.Value), null);
                    }
                    catch (RedmineException)
                    {
                        issue = null;
                    }
                }

                // data is read by position up to index 5, so it must hold at least six items.
                // Fewer makes ElementAt throw, and the outer catch ends the run.
                var ver = bl.GetCurrentVersion();
                var data = bl.GetContractorSelfInfo();
                var cnt = bl.GetReplConfigActiveRecords();
                var ip = bl.GetSQLServerIP();
                var patches = bl.GetInstalledPatches();

                if (issue != null)
                {
                    // Update path: the subject, description and custom fields are overwritten with
                    // the current values, and the issue is saved under its existing Id.
                    issue.Subject = data.ElementAt(0);
                    issue.Description = GetLicIssueDescription(licFile.License, ip, data.ElementAt(1));

                    // The data items passed here are in the positions that FillCustomFields
                    // expects: indexes 2, 3 and 4 become its inn, kpp and legalPersShort, and
                    // index 5 becomes kizCode.
                    FillCustomFields(issue, licFile.License, ver, cnt, data.ElementAt(2), data.ElementAt(3), data.ElementAt(4), patches, data.ElementAt(5));

                    manager.UpdateObject(Convert.ToString(issue.Id), issue);
                }
                else
                {
                    // Create path: project, tracker, status and priority are given fixed Ids. The
                    // subject and description are built the same way as on the update path.
                    issue = new Issue()
                    {
                        Subject = data.ElementAt(0),
                        Project = new IdentifiableName() { Id = 20 },
                        Tracker = new IdentifiableName() { Id = 4 },
                        Status = new IdentifiableName() { Id = 1 },
                        Priority = new IdentifiableName() { Id = 2 },
                        Description = GetLicIssueDescription(licFile.License, ip, data.ElementAt(1)),
                    };

                    FillCustomFields(issue, licFile.License, ver, cnt, data.ElementAt(2), data.ElementAt(3), data.ElementAt(4), patches, data.ElementAt(5));

                    // The object returned by CreateObject carries the Id assigned by the server.
                    // That Id is then stored through UpdateIssue, so the next run can find this
                    // issue and update it.
                    issue = manager.CreateObject(issue);

                    bl.UpdateIssue(issue.Id);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the issue's custom field list from the license and the values gathered by the
        /// caller. Each field holds exactly one string value.
        /// </summary>
        private static void FillCustomFields(Issue issue,
                                             License lic,
                                             string currentVersion,
                                             int activeReplRecords,
                                             string inn,
                                             string kpp,
                                             string legalPersShort,
                                             string patches,
                                             string kizCode)
        {
            // When either the issue or the license is null, the method does nothing and leaves any
            // existing custom fields as they were.
            if (issue != null && lic != null)
            {
                // Replaces any custom fields already on the issue, so only the fields added below
                // are sent.
                issue.CustomFields = new List<IssueCustomField>();
                issue.CustomFields.Add(new IssueCustomField() { Id = 17, Values = new List<CustomFieldValue> { new CustomFieldValue() { Info = currentVersion } } });
                // One flag per module: a field is "1" when the license lists that module at least
                // once, and "0" otherwise.
                issue.CustomFields.Add(CreateBoolCustomField(18, lic.LicensedModules.Any(lm => lm == LicensedModules.Reception)));
                issue.CustomFields.Add(CreateBoolCustomField(19, lic.LicensedModules.Any(lm => lm == LicensedModules.WmsSave)));
                issue.CustomFields.Add(CreateBoolCustomField(20, lic.LicensedModules.Any(lm => lm == LicensedModules.WmsRegistry)));
                issue.CustomFields.Add(CreateBoolCustomField(21, lic.LicensedModules.Any(lm => lm == LicensedModules.Certif)));
                issue.CustomFields.Add(CreateBoolCustomField(22, lic.LicensedModules.Any(lm => lm == LicensedModules.DoorIntegra)));
                issue.CustomFields.Add(CreateBoolCustomField(23, lic.LicensedModules.Any(lm => lm == LicensedModules.PackingList)));
                issue.CustomFields.Add(CreateBoolCustomField(24, lic.LicensedModules.Any(lm => lm == LicensedModules.SertifSave)));
                issue.CustomFields.Add(CreateBoolCustomField(25, lic.LicensedModules.Any(lm => lm == LicensedModules.SaveDocs)));
                issue.CustomFields.Add(CreateBoolCustomField(26, lic.LicensedModules.Any(lm => lm == LicensedModules.PartnerAccounting)));
                issue.CustomFields.Add(CreateBoolCustomField(27, lic.LicensedModules.Any(lm => lm == LicensedModules.Outsales)));
                issue.CustomFields.Add(CreateBoolCustomField(28, lic.LicensedModules.Any(lm => lm == LicensedModules.PartnerAccountingNd)));
                issue.CustomFields.Add(CreateBoolCustomField(29, lic.LicensedModules.Any(lm => lm == LicensedModules.CisternSend)));
                issue.CustomFields.Add(CreateBoolCustomField(30, lic.LicensedModules.Any(lm => lm == LicensedModules.EdoLite)));
                issue.CustomFields.Add(CreateBoolCustomField(31, lic.LicensedModules.Any(lm => lm == LicensedModules.Edo)));
                issue.CustomFields.Add(CreateBoolCustomField(32, lic.LicensedModules.Any(lm => lm == LicensedModules.CrptRP)));
                issue.CustomFields.Add(CreateBoolCustomField(33, lic.LicensedModules.Any(lm => lm == LicensedModules.CrptLP)));
                issue.CustomFields.Add(CreateBoolCustomField(34, lic.LicensedModules.Any(lm => lm == LicensedModules.NdCabinet)));
                issue.CustomFields.Add(CreateBoolCustomField(35, lic.LicensedModules.Any(lm => lm == LicensedModules.AppConfig)));

                // The plain-text fields start here. The numeric count is converted to a string
                // because every field value is text.
                issue.CustomFields.Add(new IssueCustomField() { Id = 36, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = Convert.ToString(activeReplRecords) } } });
                issue.CustomFields.Add(new IssueCustomField() { Id = 37, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = inn } } });
                issue.CustomFields.Add(new IssueCustomField() { Id = 38, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = kpp } } });
                issue.CustomFields.Add(new IssueCustomField() { Id = 39, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = legalPersShort } } });
                // The support expiry date is written as year-month-day with a four-digit year and
                // two-digit month and day, so its form does not depend on the current culture.
                issue.CustomFields.Add(new IssueCustomField() { Id = 40, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = lic.SupportExpireDate.ToString("yyyy-MM-dd") } } });
                // Machine name and OS version come from the process running this code, not from
                // the database.
                issue.CustomFields.Add(new IssueCustomField() { Id = 42, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = System.Environment.MachineName } } });
                issue.CustomFields.Add(new IssueCustomField() { Id = 43, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = Environment.OSVersion.ToString() } } });
                issue.CustomFields.Add(CreateBoolCustomField(44, lic.Corporate));
                issue.CustomFields.Add(new IssueCustomField() { Id = 46, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = patches } } });
                issue.CustomFields.Add(new IssueCustomField() { Id = 47, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = lic.LicenseGenerator } } });
                issue.CustomFields.Add(new IssueCustomField() { Id = 48, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = lic.LicenseNumber } } });
                issue.CustomFields.Add(new IssueCustomField() { Id = 49, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = lic.Version } } });
                // This reports the version of the assembly running this code, which can differ
                // from lic.Version above and from the database version passed in as
                // currentVersion.
                issue.CustomFields.Add(new IssueCustomField() { Id = 50, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() } } });
                issue.CustomFields.Add(new IssueCustomField() { Id = 56, Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = kizCode } } });
            }
        }

        /// <summary>
        /// Encodes a flag as the single value "1" for true or "0" for false.
        /// </summary>
        private static IssueCustomField CreateBoolCustomField(int id, bool value)
        {
            return new IssueCustomField()
            {
                Id = id,
                Values = new List<CustomFieldValue>() { new CustomFieldValue() { Info = value ? "1" : "0" } },
            };
        }
        /// <summary>
        /// Builds the issue description from labelled lines joined with CRLF. Boolean license
        /// settings are shown as "Да" or "Нет".
        /// </summary>
        private static string GetLicIssueDescription(License lic, string ip, string selfFullName)
        {
            // Placeholders {0} to {12} match the thirteen arguments in order. The ValidFrom and
            // ValidTo dates use the default formatting of string.Format, so their text follows the
            // current culture.
            return string.Format("Полное наименование контрагента МЫ: {0}\r\n" +
                                "Кому выдана: {1}\r\n" +
                                "ИНН: {2}\r\n" +
                                "Действует с: {3}\r\n" +
                                "Действует по: {4}\r\n" +
                                "Игнорировать цифровую подпись: {5}\r\n" +
                                "Проверять количество одновременно запущенных копий: {6}\r\n" +
                                "Максимальное количество одновременно запущенных копий: {7}\r\n" +
                                "Признак сетевой лицензии: {8}\r\n" +
                                "Номер лицензии: {9}\r\n" +
                                "Версия лицензии: {10}\r\n" +
                                "Кем сгенерирована: {11}\r\n" +
                                "IP SQL Server: {12}",
                                selfFullName,
                                lic.CustomerOwner,
                                lic.CustomerInn,
                                lic.ValidFrom,
                                lic.ValidTo,
                                lic.IgnoreSignature ? "Да" : "Нет",
                                lic.InstanceCountCheck ? "Да" : "Нет",
                                lic.InstanceCount,
                                lic.IsNetwork ? "Да" : "Нет",
                                lic.LicenseNumber,
                                lic.Version,
                                lic.LicenseGenerator,
                                ip);
        }
    }
}
