/*
 * Sends a file as an e-mail through the access point's SMTP server. The three-argument Send builds
 * a message from the point's sender, recipient, subject and body, then either attaches the file
 * or, when MAIL_FILE_AS_BODY is set, puts the file's text into the body, and sends it with a new
 * SmtpClient. No connection is kept between calls, so StartSession and EndSession do nothing.
 * Receive, Delete, Exists, GetFiles, GetDirectories and CreateRemoteFolder all throw
 * NotSupportedException naming the point's MNEMOCODE.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace ralraRex.CommonEx.AccessPoint
{
    /// <summary>
    /// Точка доступа - почта: файл уходит письмом (вложением или, при MAIL_FILE_AS_BODY, телом
    /// письма) через SMTP-сервер точки на адрес MAIL_TO. Почтой можно только отправлять.
    /// </summary>
    public class AccessPointManagerMail : AccessPointManager
    {
        public AccessPointManagerMail(ACCESS_POINT accessPoint)
            : base(accessPoint, true)
        {
        }

        private SmtpClient CreateClient()
        {
            // A port of zero or less falls back to 25, the standard SMTP port; for example,
            // MAIL_SMTP_SERVER_PORT 0 connects on 25.
            SmtpClient client = new SmtpClient(AccessPoint.MAIL_SMTP_SERVER, AccessPoint.MAIL_SMTP_SERVER_PORT > 0 ? AccessPoint.MAIL_SMTP_SERVER_PORT : 25);
            // Credentials are set here only when a user name is given, and then with
            // MAIL_SMTP_PASSWORD as the password.
            if (!string.IsNullOrEmpty(AccessPoint.MAIL_SMTP_USER))
                client.Credentials = new NetworkCredential(AccessPoint.MAIL_SMTP_USER, AccessPoint.MAIL_SMTP_PASSWORD);
            return client;
        }

        /// <summary>
        /// Письмо файла: тема и текст точки; файл вложением, а при MAIL_FILE_AS_BODY - его текст
        /// телом (без файла - тело MAIL_BODY).
        /// </summary>
        public MailMessage CreateMessage(string localFile, string remoteName)
        {
            // The subject falls back from MAIL_SUBJECT to the remote name, then to an empty
            // string; subject and body are both encoded as UTF-8.
            MailMessage message = new MailMessage(AccessPoint.MAIL_FROM, AccessPoint.MAIL_TO)
            {
                Subject = AccessPoint.MAIL_SUBJECT ?? remoteName ?? string.Empty,
                Body = AccessPoint.MAIL_BODY ?? string.Empty,
                BodyEncoding = Encoding.UTF8,
                SubjectEncoding = Encoding.UTF8
            };
            // Without a local file the message carries only MAIL_BODY.
            if (!string.IsNullOrEmpty(localFile))
            {
                // As a body, the file's whole text replaces MAIL_BODY. As an attachment, it takes
                // remoteName, or the local file's own name when remoteName is empty: C:\out\a.xml
                // with no remote name is attached as a.xml.
                if (AccessPoint.MAIL_FILE_AS_BODY)
                    message.Body = File.ReadAllText(localFile);
                else
                    message.Attachments.Add(new Attachment(localFile) { Name = string.IsNullOrEmpty(remoteName) ? Path.GetFileName(localFile) : remoteName });
            }
            return message;
        }

        public void Send(MailMessage message)
        {
            // A client is created for each message and disposed after sending; the message itself
            // stays the caller's to dispose.
            using (SmtpClient client = CreateClient())
                client.Send(message);
        }

        public override void StartSession()
        {
        }

        public override void EndSession()
        {
        }

        /// <summary>
        /// remoteFolder is not used, since the recipient is always MAIL_TO; disposing the message
        /// after sending also disposes its attachment.
        /// </summary>
        public override void Send(string localFile, string remoteFolder, string remoteName)
        {
            using (MailMessage message = CreateMessage(localFile, remoteName))
                Send(message);
        }

        /// <summary>
        /// Only builds the exception, so that each unsupported member throws it itself.
        /// </summary>
        private NotSupportedException ReadOnlySend()
        {
            return new NotSupportedException(string.Format("Через почтовую точку доступа {0} можно только отправлять", AccessPoint.MNEMOCODE));
        }

        public override void Receive(string remoteName, string localFile)
        {
            throw ReadOnlySend();
        }

        public override void Delete(string remoteName)
        {
            throw ReadOnlySend();
        }

        public override bool Exists(string remoteName)
        {
            throw ReadOnlySend();
        }

        public override List<string> GetFiles(string mask)
        {
            throw ReadOnlySend();
        }

        public override List<string> GetDirectories()
        {
            throw ReadOnlySend();
        }

        public override void CreateRemoteFolder(string root, string name)
        {
            throw ReadOnlySend();
        }
    }
}
