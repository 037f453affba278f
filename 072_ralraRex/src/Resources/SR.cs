/*
 * Each static member of SR fetches one string through the nested Keys class, which owns a
 * ResourceManager over the embedded ralraRex.Resources.SR resources and a shared culture setting.
 * Plain properties return the string as stored. Methods that take arguments pass them to
 * string.Format in parameter order. The culture is kept in one static field, so setting it changes
 * the language for all threads and all later lookups. While it is null, the ResourceManager uses
 * the calling thread's current UI culture.
 */
namespace ralraRex.Resources
{
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// Typed access to localized strings in the ralraRex.Resources.SR resource set; each property
    /// looks up its string on every access.
    /// </summary>
    public class SR
    {
        /// <summary>
        /// Forwards to Keys.Culture; null means the calling thread's current UI culture decides.
        /// </summary>
        public static CultureInfo Culture
        {
            get
            {
                return Keys.Culture;
            }
            set
            {
                Keys.Culture = value;
            }
        }

        /// <summary>
        /// Like every plain property here, this returns null when the key is not found anywhere in
        /// the culture fallback chain.
        /// </summary>
        public static string ApplicationError
        {
            get
            {
                return Keys.GetString(Keys.ApplicationError);
            }
        }

        public static string ApplySecurity
        {
            get
            {
                return Keys.GetString(Keys.ApplySecurity);
            }
        }

        public static string AskForDeletePrescriptFromSession
        {
            get
            {
                return Keys.GetString(Keys.AskForDeletePrescriptFromSession);
            }
        }

        public static string AskForDeleteSession
        {
            get
            {
                return Keys.GetString(Keys.AskForDeleteSession);
            }
        }

        /// <summary>
        /// CanNot and Cannot differ in case across these names. The key strings carry the same
        /// spelling, and ResourceManager matches names case-sensitively unless IgnoreCase is set.
        /// </summary>
        public static string CanNotCheckSelectedSession
        {
            get
            {
                return Keys.GetString(Keys.CanNotCheckSelectedSession);
            }
        }

        public static string CannotDeletePrescriptFromSession
        {
            get
            {
                return Keys.GetString(Keys.CannotDeletePrescriptFromSession);
            }
        }

        public static string CannotDeleteSelectedSession
        {
            get
            {
                return Keys.GetString(Keys.CannotDeleteSelectedSession);
            }
        }

        public static string CanNotSendRepeatRequest
        {
            get
            {
                return Keys.GetString(Keys.CanNotSendRepeatRequest);
            }
        }

        public static string CannotSendSelectedSession
        {
            get
            {
                return Keys.GetString(Keys.CannotSendSelectedSession);
            }
        }

        public static string ClosedSession3
        {
            get
            {
                return Keys.GetString(Keys.ClosedSession3);
            }
        }

        public static string CODParametersIsNotDefined
        {
            get
            {
                return Keys.GetString(Keys.CODParametersIsNotDefined);
            }
        }

        /// <summary>
        /// Because nothing is cached, a Culture change between two reads of the same property
        /// yields strings in different languages.
        /// </summary>
        public static string CTLCheckForCODResponseException
        {
            get
            {
                return Keys.GetString(Keys.CTLCheckForCODResponseException);
            }
        }

        public static string CTLCreationError
        {
            get
            {
                return Keys.GetString(Keys.CTLCreationError);
            }
        }

        public static string CTLErrorParseException
        {
            get
            {
                return Keys.GetString(Keys.CTLErrorParseException);
            }
        }

        public static string CTLFtpSendError
        {
            get
            {
                return Keys.GetString(Keys.CTLFtpSendError);
            }
        }

        public static string CTLOpenSessionException
        {
            get
            {
                return Keys.GetString(Keys.CTLOpenSessionException);
            }
        }

        public static string DifferentSID
        {
            get
            {
                return Keys.GetString(Keys.DifferentSID);
            }
        }

        /// <summary>
        /// The resource key is lower-case "ralraRex", not the property name; the names differ in
        /// case.
        /// </summary>
        public static string RalraRex
        {
            get
            {
                return Keys.GetString(Keys.RalraRex);
            }
        }

        public static string ErrorDeleteSession
        {
            get
            {
                return Keys.GetString(Keys.ErrorDeleteSession);
            }
        }

        public static string ErrorInsertSession
        {
            get
            {
                return Keys.GetString(Keys.ErrorInsertSession);
            }
        }

        public static string ExitConfirm
        {
            get
            {
                return Keys.GetString(Keys.ExitConfirm);
            }
        }

        /// <summary>
        /// count becomes args[0], so {0} in the resource receives it. It is formatted with the
        /// current culture because no format provider is passed.
        /// </summary>
        public static string FreePresctiptCount(int count)
        {
            return Keys.GetString(Keys.FreePresctiptCount, new object[] { count });
        }

        /// <summary>
        /// The InvalidCOD properties return plain strings without string.Format, so any braces in
        /// these resources come back unchanged.
        /// </summary>
        public static string InvalidCODFtpPath
        {
            get
            {
                return Keys.GetString(Keys.InvalidCODFtpPath);
            }
        }

        public static string InvalidCODFtpUrl
        {
            get
            {
                return Keys.GetString(Keys.InvalidCODFtpUrl);
            }
        }

        /// <summary>
        /// departamentId is args[0] and codId is args[1]; for example, with 12 and 34, a format
        /// "{0}/{1}" would give "12/34".
        /// </summary>
        public static string InvalidCODId(long departamentId, long codId)
        {
            return Keys.GetString(Keys.InvalidCODId, new object[] { departamentId, codId });
        }

        public static string InvalidCODPassword
        {
            get
            {
                return Keys.GetString(Keys.InvalidCODPassword);
            }
        }

        public static string InvalidCODTempDir
        {
            get
            {
                return Keys.GetString(Keys.InvalidCODTempDir);
            }
        }

        public static string InvalidCODUserName
        {
            get
            {
                return Keys.GetString(Keys.InvalidCODUserName);
            }
        }

        public static string InvalidCODWinRARPassowrd
        {
            get
            {
                return Keys.GetString(Keys.InvalidCODWinRARPassowrd);
            }
        }

        public static string InvalidCODZvonilkaWorkDirs
        {
            get
            {
                return Keys.GetString(Keys.InvalidCODZvonilkaWorkDirs);
            }
        }

        /// <summary>
        /// fileName fills the {0} placeholder of the resource string.
        /// </summary>
        public static string InvalidCTLReportFileName(string fileName)
        {
            return Keys.GetString(Keys.InvalidCTLReportFileName, new object[] { fileName });
        }

        /// <summary>
        /// expected fills {0} and actual fills {1}, in that order.
        /// </summary>
        public static string InvalidCTLReportHeader(string expected, string actual)
        {
            return Keys.GetString(Keys.InvalidCTLReportHeader, new object[] { expected, actual });
        }

        public static string InvalidCTLReportMap
        {
            get
            {
                return Keys.GetString(Keys.InvalidCTLReportMap);
            }
        }

        public static string InvalidDepartamentId
        {
            get
            {
                return Keys.GetString(Keys.InvalidDepartamentId);
            }
        }

        public static string InvalidWinRARPath
        {
            get
            {
                return Keys.GetString(Keys.InvalidWinRARPath);
            }
        }

        public static string InvalidZvonilkaExe
        {
            get
            {
                return Keys.GetString(Keys.InvalidZvonilkaExe);
            }
        }

        /// <summary>
        /// Read through the single-argument GetString, so a missing key gives null here instead of
        /// the exception the formatting methods raise.
        /// </summary>
        public static string LoadingUserProfile
        {
            get
            {
                return Keys.GetString(Keys.LoadingUserProfile);
            }
        }

        public static string LoadProfileError
        {
            get
            {
                return Keys.GetString(Keys.LoadProfileError);
            }
        }

        public static string NoPrescriptForSession
        {
            get
            {
                return Keys.GetString(Keys.NoPrescriptForSession);
            }
        }

        public static string OpenSession2
        {
            get
            {
                return Keys.GetString(Keys.OpenSession2);
            }
        }

        /// <summary>
        /// count is boxed into args[0] and fills {0}.
        /// </summary>
        public static string OpenSessionCount(int count)
        {
            return Keys.GetString(Keys.OpenSessionCount, new object[] { count });
        }

        public static string SessionIsNotSent1
        {
            get
            {
                return Keys.GetString(Keys.SessionIsNotSent1);
            }
        }

        /// <summary>
        /// The long sid fills {0} and is formatted with the current culture.
        /// </summary>
        public static string UnknownSID(long sid)
        {
            return Keys.GetString(Keys.UnknownSID, new object[] { sid });
        }

        /// <summary>
        /// The constants hold the resource names. Being const, their values are compiled into every
        /// piece of code that uses them.
        /// </summary>
        public class Keys
        {
            public const string ApplicationError = "ApplicationError";
            public const string ApplySecurity = "ApplySecurity";
            public const string AskForDeletePrescriptFromSession = "AskForDeletePrescriptFromSession";
            public const string AskForDeleteSession = "AskForDeleteSession";
            public const string CanNotCheckSelectedSession = "CanNotCheckSelectedSession";
            public const string CannotDeletePrescriptFromSession = "CannotDeletePrescriptFromSession";
            public const string CannotDeleteSelectedSession = "CannotDeleteSelectedSession";
            public const string CanNotSendRepeatRequest = "CanNotSendRepeatRequest";
            public const string CannotSendSelectedSession = "CannotSendSelectedSession";
            public const string ClosedSession3 = "ClosedSession3";
            public const string CODParametersIsNotDefined = "CODParametersIsNotDefined";
            public const string CTLCheckForCODResponseException = "CTLCheckForCODResponseException";
            public const string CTLCreationError = "CTLCreationError";
            public const string CTLErrorParseException = "CTLErrorParseException";
            public const string CTLFtpSendError = "CTLFtpSendError";
            public const string CTLOpenSessionException = "CTLOpenSessionException";
            public const string DifferentSID = "DifferentSID";
            public const string RalraRex = "ralraRex";
            public const string ErrorDeleteSession = "ErrorDeleteSession";
            public const string ErrorInsertSession = "ErrorInsertSession";
            public const string ExitConfirm = "ExitConfirm";
            public const string FreePresctiptCount = "FreePresctiptCount";
            public const string InvalidCODFtpPath = "InvalidCODFtpPath";
            public const string InvalidCODFtpUrl = "InvalidCODFtpUrl";
            public const string InvalidCODId = "InvalidCODId";
            public const string InvalidCODPassword = "InvalidCODPassword";
            public const string InvalidCODTempDir = "InvalidCODTempDir";
            public const string InvalidCODUserName = "InvalidCODUserName";
            public const string InvalidCODWinRARPassowrd = "InvalidCODWinRARPassowrd";
            public const string InvalidCODZvonilkaWorkDirs = "InvalidCODZvonilkaWorkDirs";
            public const string InvalidCTLReportFileName = "InvalidCTLReportFileName";
            public const string InvalidCTLReportHeader = "InvalidCTLReportHeader";
            public const string InvalidCTLReportMap = "InvalidCTLReportMap";
            public const string InvalidDepartamentId = "InvalidDepartamentId";
            public const string InvalidWinRARPath = "InvalidWinRARPath";
            public const string InvalidZvonilkaExe = "InvalidZvonilkaExe";
            public const string LoadingUserProfile = "LoadingUserProfile";
            public const string LoadProfileError = "LoadProfileError";
            public const string NoPrescriptForSession = "NoPrescriptForSession";
            public const string OpenSession2 = "OpenSession2";
            public const string OpenSessionCount = "OpenSessionCount";
            public const string SessionIsNotSent1 = "SessionIsNotSent1";
            public const string UnknownSID = "UnknownSID";
            /// <summary>
            /// Created once when Keys is first used. It resolves ralraRex.Resources.SR in the
            /// assembly containing SR, and in its satellite assemblies for other cultures.
            /// </summary>
            private static ResourceManager resourceManager = new ResourceManager("ralraRex.Resources.SR", typeof(SR).Assembly);
            /// <summary>
            /// Null by default, so lookups follow CurrentUICulture until Culture is set.
            /// </summary>
            private static CultureInfo _culture = null;

            public static CultureInfo Culture
            {
                get
                {
                    return _culture;
                }
                set
                {
                    _culture = value;
                }
            }

            public static string GetString(string key)
            {
                // Returns null for an unknown key, and throws MissingManifestResourceException
                // when no resources with this base name can be found at all.
                return resourceManager.GetString(key, _culture);
            }

            public static string GetString(string key, object[] args)
            {
                string format = resourceManager.GetString(key, _culture);
                // If the key is missing, format is null here and string.Format throws
                // ArgumentNullException. A placeholder index beyond args, such as {2} with two
                // arguments, throws FormatException.
                format = string.Format(format, args);
                return format;
            }
        }
    }
}
