using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Проверка лицензии: файл лицензии из папки программы, подпись его XML (открытым ключом
    /// производителя), сроки действия и поддержки, модули. Без лицензии, с неподписанной или
    /// непроверенной лицензией программа ничего не получает: проверки отказывают.
    /// </summary>
    public static partial class LicenseChecker
    {
        /// <summary>
        /// Ресурс этой сборки с открытым ключом проверки подписи лицензий (RSAKeyValue). Ключ
        /// выдаёт производитель; без него ни одна лицензия проверку не проходит.
        /// </summary>
        public const string PublicKeyResource = "ralraRex.MetaData.LicensePublicKey.xml";

        /// <summary>Как часто Start перечитывает файл лицензии.</summary>
        private static readonly TimeSpan ReloadInterval = TimeSpan.FromMinutes(10);

        private static readonly object locker = new object();
        private static License license;
        private static string licenseFileName;
        private static string error = "Лицензия не загружена";
        private static bool loaded;
        private static System.Threading.Timer reloadTimer;

        /// <summary>Ошибки лицензии - исключением (службы), а не сообщением пользователю.</summary>
        public static bool ThrowError { get; set; }

        /// <summary>Идёт ли загрузка снимка данных репликации.</summary>
        public static EStatusSnapShotLoading StatusSnapShotLoading { get; set; }

        /// <summary>Файл, из которого прочитана лицензия; null, если его нет.</summary>
        public static string LicenseFileName
        {
            get
            {
                EnsureLoaded();
                return licenseFileName;
            }
        }

        /// <summary>Проверенная лицензия; null, если лицензии нет или она не прошла проверку.</summary>
        public static License License
        {
            get
            {
                EnsureLoaded();
                return license;
            }
        }

        /// <summary>Почему лицензии нет (текст последней ошибки проверки); null, если она есть.</summary>
        public static string LicenseError
        {
            get
            {
                EnsureLoaded();
                return error;
            }
        }

        private static void EnsureLoaded()
        {
            if (!loaded)
                ReloadLicenseFile();
        }

        /// <summary>
        /// Перечитывает файл лицензии из папки программы и проверяет его.
        /// </summary>
        public static void ReloadLicenseFile()
        {
            License checkedLicense = null;
            string fileName = null;
            string message = null;
            try
            {
                LicenseFile file = GetLicenseFile();
                if (file == null)
                    throw new LicenseException("Файл лицензии не найден в папке программы");
                fileName = file.FileName;
                CheckLicenseFile(file.License);
                checkedLicense = file.License;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                Logger.Error("Лицензия: " + ex.Message);
            }
            lock (locker)
            {
                license = checkedLicense;
                licenseFileName = fileName;
                error = message;
                loaded = true;
            }
        }

        /// <summary>
        /// Проверяет лицензию: подпись производителя и срок действия. Не прошла - LicenseException.
        /// </summary>
        public static void CheckLicenseFile(License checkedLicense)
        {
            if (checkedLicense == null)
                throw new LicenseException(error ?? "Лицензия не найдена");
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.XmlResolver = null;
            doc.LoadXml(checkedLicense.ToXmlString());
            VerifySignature(doc);
            DateTime today = DateTime.Today;
            if (checkedLicense.ValidFrom != DateTime.MinValue && today < checkedLicense.ValidFrom.Date)
                throw new LicenseException(string.Format("Лицензия действует с {0:dd.MM.yyyy}", checkedLicense.ValidFrom));
            if (checkedLicense.ValidTo != DateTime.MinValue && today > checkedLicense.ValidTo.Date)
                throw new LicenseException(string.Format("Срок действия лицензии истёк {0:dd.MM.yyyy}", checkedLicense.ValidTo));
        }

        /// <summary>
        /// Подпись XML лицензии (элемент Signature, enveloped) должна сходиться с открытым ключом
        /// производителя.
        /// </summary>
        private static void VerifySignature(XmlDocument doc)
        {
            XmlNodeList signatures = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count != 1)
                throw new LicenseException("Лицензия не подписана");
            RSA key = LoadPublicKey();
            if (key == null)
                throw new LicenseException("Нет ключа проверки подписи лицензии: подпись не может быть проверена");
            SignedXml signedXml = new SignedXml(doc);
            signedXml.LoadXml((XmlElement)signatures[0]);
            if (!signedXml.CheckSignature(key))
                throw new LicenseException("Подпись лицензии неверна");
        }

        private static RSA LoadPublicKey()
        {
            using (Stream stream = typeof(LicenseChecker).Assembly.GetManifestResourceStream(PublicKeyResource))
            {
                if (stream == null)
                    return null;
                using (StreamReader reader = new StreamReader(stream))
                {
                    RSA rsa = RSA.Create();
                    rsa.FromXmlString(reader.ReadToEnd());
                    return rsa;
                }
            }
        }

        /// <summary>Действует ли лицензия (с сообщением пользователю, если нет).</summary>
        public static bool CheckLicense()
        {
            return CheckLicense(null, true);
        }

        /// <summary>
        /// Действует ли лицензия: файл перечитывается и проверяется заново. Нет - сообщение
        /// (или LicenseException при ThrowError) и false.
        /// </summary>
        public static bool CheckLicense(string connectionString, bool online)
        {
            ReloadLicenseFile();
            if (License != null)
                return true;
            ShowMessage("Лицензия не прошла проверку: {0}", error);
            return false;
        }

        /// <summary>Проверяет лицензию перед работой с базой; не прошла - LicenseException.</summary>
        public static void RegisterLicense(bool online)
        {
            RegisterLicense(null, online);
        }

        public static void RegisterLicense(string connectionString, bool online)
        {
            ReloadLicenseFile();
            if (License == null)
                throw new LicenseException(string.Format("Лицензия не прошла проверку: {0}", error));
        }

        /// <summary>Начинает периодически перечитывать файл лицензии (заменённая лицензия подхватывается).</summary>
        public static void Start()
        {
            lock (locker)
            {
                if (reloadTimer == null)
                    reloadTimer = new System.Threading.Timer(state => ReloadLicenseFile(), null, ReloadInterval, ReloadInterval);
            }
        }

        /// <summary>Прекращает периодическую проверку.</summary>
        public static void Stop(string connectionString)
        {
            lock (locker)
            {
                if (reloadTimer != null)
                {
                    reloadTimer.Dispose();
                    reloadTimer = null;
                }
            }
        }

        /// <summary>
        /// Истекла ли поддержка для программы с датой сборки programDate: Item1 - истекла (или
        /// лицензии нет), Item2 - пояснение. showMessage - показать пояснение, throwError - бросить
        /// LicenseException вместо ответа.
        /// </summary>
        public static Tuple<bool, string> IsLicenseSupportExpired(DateTime programDate, bool showMessage = false, bool throwError = false)
        {
            License current = License;
            string message = null;
            if (current == null)
                message = string.Format("Лицензия не прошла проверку: {0}", error);
            else if (current.SupportExpireDate == DateTime.MinValue)
                message = "В лицензии не указан срок лицензионной поддержки";
            else if (programDate.Date > current.SupportExpireDate.Date)
                message = string.Format("Срок лицензионной поддержки истёк {0:dd.MM.yyyy}: эта версия программы ({1:dd.MM.yyyy}) лицензией не покрыта",
                    current.SupportExpireDate, programDate);
            if (message == null)
                return Tuple.Create(false, (string)null);
            if (throwError)
                throw new LicenseException(message);
            if (showMessage)
                ShowMessage(message);
            return Tuple.Create(true, message);
        }

        /// <summary>Даёт ли действующая лицензия модуль.</summary>
        public static bool TryModuleLicensed(LicensedModules module)
        {
            License current = License;
            return current != null && current.LicensedModules.Contains(module);
        }

        /// <summary>Даёт ли действующая лицензия часть программы.</summary>
        public static bool TryModuleLicensed(LicensedProgramModules module)
        {
            License current = License;
            return current != null && current.ProgramModules.Contains(module);
        }

        /// <summary>Модуль должен быть в лицензии; нет - LicenseException.</summary>
        public static bool IsModuleLicensed(LicensedModules module)
        {
            if (TryModuleLicensed(module))
                return true;
            throw new LicenseException(string.Format("Модуль \"{0}\" не предусмотрен лицензией", module));
        }

        /// <summary>Разрешён ли лицензией обмен с ЕС.</summary>
        public static bool IsEnabledExchangeES()
        {
            return TryModuleLicensed(LicensedModules.ExchangeES);
        }

        public static bool IsEnabledExchangeES(object context)
        {
            return IsEnabledExchangeES();
        }

        /// <summary>
        /// Сообщение о лицензии: в журнал и пользователю (при ThrowError - LicenseException).
        /// </summary>
        public static void ShowMessage(string format, params object[] args)
        {
            string text = args == null || args.Length == 0 ? format : string.Format(format, args);
            if (ThrowError)
                throw new LicenseException(text);
            Logger.Warn(text);
            if (Environment.UserInteractive || IsWindowedProgram())
                MessageBox.Show(text, "Лицензия", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Программа с окнами: сборка запуска собрана как WinExe (подсистема Windows GUI в
        /// заголовке PE), а не служба или консольная программа.
        /// </summary>
        private static bool IsWindowedProgram()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry == null || string.IsNullOrEmpty(entry.Location))
                return false;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(entry.Location)))
            {
                reader.BaseStream.Position = 0x3C;
                // Подпись PE (4 байта), заголовок файла (20), смещение Subsystem в необязательном заголовке (68).
                reader.BaseStream.Position = reader.ReadInt32() + 4 + 20 + 68;
                return reader.ReadUInt16() == 2;
            }
        }
    }
}
