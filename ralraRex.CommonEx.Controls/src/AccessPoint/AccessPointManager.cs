/*
 * Gives one front for sending, receiving, listing and deleting files at an access point, whatever
 * its protocol. The public constructors load or take the ACCESS_POINT record and build a protocol
 * object for it through Create, and each file operation is forwarded to that object. An object
 * built through the protected constructor has no protocol, so it must override the operations
 * itself; any operation it does not override throws NotSupportedException. ExecuteTest shows the
 * order of calls: StartSession, then the operations, then EndSession in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.CommonEx.AccessPoint
{
    /// <summary>
    /// Передача файлов через точку доступа: по её протоколу работает каталог
    /// (AccessPointManagerFile), FTP (AccessPointManagerFtp), HTTP (AccessPointManagerHttp) или
    /// почта (AccessPointManagerMail). Между StartSession и EndSession соединение держится
    /// открытым.
    /// </summary>
    public class AccessPointManager : IAccessPointManager
    {
        /// <summary>
        /// The record the manager was built for; it is never null, because both constructors check
        /// it.
        /// </summary>
        private readonly ACCESS_POINT accessPoint;
        /// <summary>
        /// The object that does the transfers; it is null when this object was built through the
        /// protected constructor.
        /// </summary>
        private readonly AccessPointManager protocol;

        /// <summary>
        /// Точка доступа по мнемокоду из таблицы ACCESS_POINT.
        /// </summary>
        public AccessPointManager(string mnemocode)
            : this(new ACCESS_POINT_BL().Load(mnemocode, true))
        {
        }

        /// <summary>
        /// Точка доступа по мнемокоду; showForm - как у Send: передача идёт без окна хода.
        /// </summary>
        public AccessPointManager(string mnemocode, bool showForm)
            : this(mnemocode)
        {
        }

        public AccessPointManager(ACCESS_POINT accessPoint)
        {
            if (accessPoint == null)
                throw new ArgumentNullException("accessPoint");
            this.accessPoint = accessPoint;
            // The protocol is chosen once, here, so a record without a supported protocol fails at
            // construction rather than on the first transfer.
            protocol = Create(accessPoint);
        }

        /// <summary>
        /// Конструктор протокола: он сам делает работу.
        /// </summary>
        protected AccessPointManager(ACCESS_POINT accessPoint, bool isProtocol)
        {
            if (accessPoint == null)
                throw new ArgumentNullException("accessPoint");
            this.accessPoint = accessPoint;
        }

        private static AccessPointManager Create(ACCESS_POINT accessPoint)
        {
            // LOCAL and Mail share their values with FILE and SMTP, so they land in the same
            // cases; NULL or an unknown value throws.
            switch (accessPoint.ActiveProtocolEnum)
            {
                case AccessPointProtocol.FILE:
                    return new AccessPointManagerFile(accessPoint);
                case AccessPointProtocol.FTP:
                    return new AccessPointManagerFtp(accessPoint);
                case AccessPointProtocol.HTTP:
                    return new AccessPointManagerHttp(accessPoint);
                case AccessPointProtocol.SMTP:
                    return new AccessPointManagerMail(accessPoint);
                default:
                    throw new NotSupportedException(string.Format("У точки доступа {0} не задан протокол ({1})",
                        accessPoint.MNEMOCODE, accessPoint.ACTIVE_PROTOCOL));
            }
        }

        public ACCESS_POINT AccessPoint
        {
            get { return accessPoint; }
        }

        /// <summary>
        /// Точка как каталог; null, если протокол точки не FILE.
        /// </summary>
        public AccessPointManagerFile AsFile
        {
            // Works both on a wrapper, through its protocol, and on a file manager itself.
            get { return (this as AccessPointManagerFile) ?? (protocol as AccessPointManagerFile); }
        }

        private AccessPointManager Protocol
        {
            get
            {
                // Reached only by an object from the protected constructor when its subclass did
                // not override the operation called.
                if (protocol == null)
                    throw new NotSupportedException(string.Format("Протокол {0} точки доступа {1} не поддерживает эту операцию",
                        accessPoint.ACTIVE_PROTOCOL, accessPoint.MNEMOCODE));
                return protocol;
            }
        }

        public virtual void StartSession()
        {
            // Without a protocol the base session calls do nothing, whereas the file operations
            // throw.
            if (protocol != null)
                protocol.StartSession();
        }

        public virtual void EndSession()
        {
            if (protocol != null)
                protocol.EndSession();
        }

        public void Send(string localFile, string remoteName)
        {
            // A null remoteFolder sends the file into the access point's own directory.
            Send(localFile, null, remoteName);
        }

        /// <summary>
        /// showForm оставлен для вызывающих: передача идёт без окна хода.
        /// </summary>
        public void Send(string localFile, string remoteName, bool showForm)
        {
            Send(localFile, null, remoteName);
        }

        /// <summary>
        /// Отправляет файл в подкаталог точки (относительный или полный путь; null - сам каталог).
        /// </summary>
        public virtual void Send(string localFile, string remoteFolder, string remoteName)
        {
            Protocol.Send(localFile, remoteFolder, remoteName);
        }

        public void Receive(string remoteName, string localFile, bool showForm)
        {
            Receive(remoteName, localFile);
        }

        public virtual void Receive(string remoteName, string localFile)
        {
            Protocol.Receive(remoteName, localFile);
        }

        public virtual void Delete(string remoteName)
        {
            Protocol.Delete(remoteName);
        }

        public virtual bool Exists(string remoteName)
        {
            return Protocol.Exists(remoteName);
        }

        public virtual List<string> GetFiles(string mask)
        {
            return Protocol.GetFiles(mask);
        }

        public virtual List<string> GetDirectories()
        {
            return Protocol.GetDirectories();
        }

        public virtual void CreateRemoteFolder(string root, string name)
        {
            Protocol.CreateRemoteFolder(root, name);
        }

        /// <summary>
        /// Проверка точки: читает список её файлов и сообщает пользователю, удалось ли.
        /// </summary>
        public void ExecuteTest()
        {
            try
            {
                // StartSession is inside the outer try, so a failure to connect is reported like
                // any other error.
                StartSession();
                try
                {
                    // Listing every file is the probe, and the count is shown to the user.
                    int count = GetFiles("*").Count;
                    MessageBox.Show(string.Format("Точка доступа {0} доступна, файлов: {1}", accessPoint.MNEMOCODE, count),
                        "Проверка точки доступа", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    // EndSession runs even when listing fails, so the session is not left open.
                    EndSession();
                }
            }
            catch (Exception ex)
            {
                // The error is shown to the user and not rethrown, so the method returns normally
                // either way.
                MessageBox.Show(string.Format("Точка доступа {0} недоступна:\r\n{1}", accessPoint.MNEMOCODE, ex.Message),
                    "Проверка точки доступа", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Имя в маске файлов (* - любые знаки, ? - один знак), без учёта регистра.
        /// </summary>
        public static bool MatchMask(string fileName, string mask)
        {
            // An empty mask and both wildcard forms match everything, so "*.*" also matches names
            // without a dot.
            if (string.IsNullOrEmpty(mask) || mask == "*" || mask == "*.*")
                return true;
            // Escape turns * and ? into \* and \?, which are then replaced by .* and ., while
            // every other character stays literal. Example: "*.txt" becomes ^.*\.txt$, which
            // matches "A.TXT" but not "a.txt.bak".
            string pattern = "^" + System.Text.RegularExpressions.Regex.Escape(mask).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(fileName, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
    }
}
