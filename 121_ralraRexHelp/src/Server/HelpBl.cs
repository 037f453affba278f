/*
 * Server-side operations for help requests, mostly thin wrappers over stored procedures run
 * through CustomDataService: load one, list failed ones, save as XML, delete, restore and count.
 * SendMail ties them together. It picks the mail access point and builds a message from the item's
 * fields plus VersionInfo. It then tries to send, records SENT or ERROR in STATUS, appends the
 * body to a dated log file after a successful send, and persists the item with Save. Save writes
 * back the ID returned by the procedure, so the caller's item carries it afterwards.
 */
using System;
using System.Net.Mail;
using System.Collections.Generic;
using System.Text;
using ralraRex.CommonEx;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Help.BusinessObjects;
using System.Data.SqlClient;
using System.Data;
using System.Xml.Serialization;


namespace ralraRex.Help.Server
{
    /// <summary>
    /// Описывает Обслуживание и поддержка
    /// </summary>
    public class HelpBl
    {

        /// <summary>
        /// Получить код контрагента по умолчанию из настроек
        /// </summary>
        /// <returns></returns>
        public long? DefaultContractorId()
        {
            // Reads the single value of a one-column query; the cast to long? requires the scalar
            // to be a boxed long or null.
            long? result = (long?) CustomDataService.ExecText(
                "select DBO.FN_CONST_CONTRACTOR_SELF()").AsScalar();
            return result;
        }

        /// <summary>
        /// Возвращает версию программного обеспечения, версию и размер базы данных, сведения о сервере БД и ОС
        /// </summary>
        /// <returns></returns>
        public string VersionInfo()
        {   
            // The version comes from the entry executable's file resources, not from this
            // library's assembly.
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetEntryAssembly();
            System.Diagnostics.FileVersionInfo myFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(myAssembly.Location);
            string fileVersion = myFileVersionInfo.FileVersion;

            DataSet ds = CustomDataService.ExecStoredProc(
                "HELP_INFO").AsDataSet();

            // An empty result from HELP_INFO gives an empty string, so SendMail then appends
            // nothing to the mail body.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return string.Empty;
            }

            // Only the first row is read, and these casts require non-null values of exactly these
            // types, with db_size as an int.
            string dbVersion = (string)ds.Tables[0].Rows[0]["db_version"];
            int dbSize = (int)ds.Tables[0].Rows[0]["db_size"];
            string sqlVersion = (string)ds.Tables[0].Rows[0]["sql_version"];
            string sqlLevel = (string)ds.Tables[0].Rows[0]["sql_level"];
            string sqlEdition = (string)ds.Tables[0].Rows[0]["sql_edition"];


            // For example, a 512 MB database prints "Размер БД 512 МБ". The trailing newline ends
            // the mail body that SendMail builds.
            return string.Format(
                "(ПО {0}; Версия БД {1}; Сервер БД {2} {3} {4}; Размер БД {5} МБ; ОС {6})\n",
                fileVersion, dbVersion, sqlVersion, sqlLevel, sqlEdition, dbSize,
                Environment.OSVersion.ToString());
        }

        /// <summary>
        /// Passes isCopy to HELP_LOAD as a bit. Any row count other than exactly one, whether zero
        /// or several, returns null instead of throwing.
        /// </summary>
        public BusinessObjects.Help Load(Guid id, bool isCopy)
        {
            string procedureName = "HELP_LOAD";
            List<BusinessObjects.Help> hlpList =
                CustomDataService.ExecStoredProc(procedureName,
                                                 CustomDataService.CreateNullableSqlParameter(
                                                     "@ID",
                                                     SqlDbType.UniqueIdentifier,
                                                     id),
                                                 CustomDataService.CreateNullableSqlParameter(
                                                     "@IS_COPY",
                                                     SqlDbType.Bit,
                                                     isCopy)
                ).AsCustomDataServiceReader<GenericCollectionDataLoader<BusinessObjects.Help>>().Collection;
            if (hlpList.Count != 1)
                return null;
            else
                return hlpList[0];

        }

        /// <summary>
        /// Прочитать все записи из хранимки
        /// </summary>
        /// <returns></returns>
        public List<BusinessObjects.Help> LoadError()
        {
            // Returns every row the procedure yields, possibly an empty list, with no filtering
            // here.
            string procedureName = "HELP_LOAD_ERROR";
            List<BusinessObjects.Help> hlpList =
                CustomDataService.ExecStoredProc(procedureName)
                .AsCustomDataServiceReader<GenericCollectionDataLoader<BusinessObjects.Help>>().Collection;
            return hlpList;
        }

        /// <summary>
        /// Пересохранить запись (поменяет ID)
        /// </summary>
        /// <param name="item"></param>
        public void Save(BusinessObjects.Help item)
        {
            // @ID is InputOutput: the current ID_HELP_GLOBAL goes in, and whatever value the
            // procedure leaves in it comes back out.
            SqlParameter guidParameter = new SqlParameter("@ID", SqlDbType.UniqueIdentifier);
            guidParameter.Direction = ParameterDirection.InputOutput;
            guidParameter.Value = item.ID_HELP_GLOBAL;


            string storedProc = "HELP_SAVE";
            CustomDataService.ExecStoredProc(storedProc,
                                             guidParameter,
                                             CustomDataService.CreateNullableSqlParameter(
                                                 "@XMLDATA",
                                                 SqlDbType.NText,
                                                 ObjectXmlSerializer.ToXml(item).InnerXml)
                ).AsNonQuery();
            // Done after the call so the caller's item holds the ID the procedure returned; the
            // cast requires a non-null GUID to come back.
            item.ID_HELP_GLOBAL = (Guid)guidParameter.Value;
        }

        /// <summary>
        /// Delete and Restore send only the row's Guid; what each one changes is decided inside its
        /// stored procedure.
        /// </summary>
        public void Delete(DataRowItem item)
        {
            string storedProc = "HELP_DELETE";
            CustomDataService.ExecStoredProc(storedProc,
                                             CustomDataService.CreateNullableSqlParameter(
                                                 "@ID",
                                                 SqlDbType.UniqueIdentifier,
                                                 item.Guid)
                ).AsNonQuery();
        }

        public void Restore(DataRowItem item)
        {
            string storedProc = "HELP_RESTORE";
            CustomDataService.ExecStoredProc(storedProc,
                                             CustomDataService.CreateNullableSqlParameter(
                                                 "@ID",
                                                 SqlDbType.UniqueIdentifier,
                                                 item.Guid)
                ).AsNonQuery();
        }

        /// <summary>
        /// The procedure returns a count. Any positive value means not empty, while zero or a
        /// negative value is reported as empty.
        /// </summary>
        public bool IsTableEmpty()
        {
            int count = (int) CustomDataService.ExecStoredProc("HELP_IsTableEmpty").AsScalar();

            if (count > 0)
                return false;
            else
                return true;
        }


        public HelpError SendMail(BusinessObjects.Help item)
        {
            HelpError result = HelpError.OK;


            // прочитаем настройки клиента
            ACCESS_POINT accessPoint = GetAccessPoint();
            // A null point returns NO_SERVER without saving. A point whose protocol is not MAIL
            // makes GetAccessPoint throw, so the item is likewise not saved.
            if (accessPoint == null)
            {
                return HelpError.NO_SERVER;
            }

            // A missing or empty SUPPORT_EMAIL option falls back to a built-in recipient.
            string supportEmail = SysOption.GetValue("SUPPORT_EMAIL");
            if(string.IsNullOrEmpty(supportEmail))
                supportEmail = "help@support.example";
            // настроим MailMessage
            MailMessage message = new MailMessage("ef2help@sender.example", supportEmail);
            // The subject is the short description with the "NEW_ " prefix.
            message.Subject = string.Format("NEW_ {0}", item.ShortDescription);
            // The body is three blocks of labelled lines followed by the VersionInfo line, and the
            // same text is later appended to the log file.
            string body = string.Format(
                "Дата: {0}\nНомер: {1}\nСтатус: {2}\nКонтрагент: {3}\nАдрес: {4}\n",
                item.DATE,
                item.NUMBER,
                item.STATUS,
                item.Contractor,
                item.Address
                );
            body += string.Format(
                "Телефон: {0}\nПочта: {1}\nФИО сотрудника: {2}\nКраткое описание: {3}\nПолное описание: {4}\n",
                item.Phone,
                item.MAIL,
                item.NAME,
                item.ShortDescription,
                item.FullDescription
                );
            // Only the date part of ContactDate and the time-of-day part of ContactTime are
            // printed, so a ContactTime at 14:30 shows as 14:30:00.
            body += string.Format(
                "Временная разница с МСК: {0}ч\nКонтактная дата: {1}\nКонтактное время: {2}\nФИО обслуживающего сотрудника: {3}\n",
                item.TimeShiftMoscow,
                item.ContactDate.Date.ToShortDateString(),
                item.ContactTime.TimeOfDay,
                item.ContactorName
                );
            body += VersionInfo();
            message.Body = body;

            // The item's AttachedFile object is added as it is, and only when HasAttachments is
            // true.
            if (item.HasAttachments)
            {
                message.Attachments.Add(item.AttachedFile);
            }
            // A send failure sets ERROR and NO_INTERNET. A file error after a successful send
            // leaves the item as SENT.
            try
            {
                // попытка отправить почту
                AccessPointManagerMail accessPointManager = new AccessPointManagerMail(accessPoint);
                accessPointManager.Send(message);
                // все ок, пометим item как отправленный
                item.STATUS = "SENT";
                // Swallowing WriteFile errors here also keeps the result OK after a successful
                // send.
                try
                {
                    WriteFile(item, body);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
                // пометим item как не отправленный
                item.STATUS = "ERROR";               
                result = HelpError.NO_INTERNET;
            }

            // Runs after both outcomes, persisting the new STATUS and replacing ID_HELP_GLOBAL
            // with the ID the procedure returns.
            Save(item);

            return result;
        }
		
        /*
         * Увы, приходиться доставать точку доступа для почты, 
         * так как есть еще одна точка доступа по основным серверам
         */
        private ACCESS_POINT GetAccessPoint()
        {
            // Uses the current mail point and throws InvalidOperationException, naming its
            // mnemocode and protocol, unless ACTIVE_PROTOCOL is exactly "MAIL". The comparison is
            // case-sensitive.
            ACCESS_POINT_BL accessPointBl = new ACCESS_POINT_BL();
            ACCESS_POINT accessPoint = accessPointBl.GetCurrentMailPoint();
            if (accessPoint.ACTIVE_PROTOCOL != "MAIL")
            {
                string message = "Конечная точка {0} не может быть использована для отправки писем, так как имеет неподходящий протокол {1}";
                throw new InvalidOperationException(String.Format(message, accessPoint.MNEMOCODE, accessPoint.ACTIVE_PROTOCOL));
            }
            return accessPoint;
        }

        /// <summary>
        /// Appends the mail body to a text file in a relative GTP directory, resolved against the
        /// process's current directory. If that directory does not exist, nothing is logged.
        /// </summary>
        private void WriteFile(BusinessObjects.Help item, string body)
        {
            string directory = @"GTP";
            if (!System.IO.Directory.Exists(directory))
                return;

            DateTime currentDateTime = DateTime.Now;
            // The file name is today's short date in the current culture's format, then a space
            // and the short description, giving GTP\<short date> <ShortDescription>.txt.
            string folder = currentDateTime.Date.ToShortDateString();
            string fileNameLog = string.Format(@"{0}\{1} {2}.txt", directory, folder, item.ShortDescription);
            // Both paths are made absolute, and the file must lie under GTP. The trailing
            // separator keeps a sibling such as GTP2 from matching. The case-insensitive prefix
            // check silently skips any ShortDescription whose dots or separators would lead
            // outside that directory.
            string directoryFullPath = System.IO.Path.GetFullPath(directory).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                + System.IO.Path.DirectorySeparatorChar;
            string fileFullPath = System.IO.Path.GetFullPath(fileNameLog);
            if (!fileFullPath.StartsWith(directoryFullPath, StringComparison.OrdinalIgnoreCase))
                return;
            // Any I/O failure is rethrown to the caller, and SendMail discards it.
            try
            {
                // Append creates the file if it is missing and writes at its end, while
                // FileShare.None blocks other opens during the write.
                using (System.IO.FileStream fs = System.IO.File.Open(fileNameLog, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None))
                {
                    // GetBytes emits no byte-order mark even with UTF8Encoding(true), so each
                    // entry is the body plus a line of asterisks as separator.
                    byte[] info = new System.Text.UTF8Encoding(true).GetBytes(body+"**************\n");
                    fs.Write(info, 0, info.Length);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
