/*
 * Holds the connection settings for an external recipe API and an optional gateway as a
 * serializable business object, with string properties mapped to data columns and XML elements by
 * DataProperty and XmlProperty. The timeout and the flags are stored as raw strings and exposed
 * through computed properties that parse them on every read. IsServiceInstalled and IsToken derive
 * readiness checks from the stored values, and the IBusinessObject members return fixed values.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using System.Diagnostics.CodeAnalysis;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.RecipeAPI.Server.Settings {
    [Serializable()]
    public class RetailRecipeSettings : IBusinessObject {
        #region Private

        /// <summary>
        /// Backing fields hold the raw text as loaded; no property validates or trims it.
        /// </summary>
        private string _clientId;
        private string _login;
        private string _password;
        private string _timeout;
        private string _token;
        private string _url;
        private string _urlGateway;
        private string _useExternalAPI;
        private string _useGateway;
        #endregion

        #region IBusinessObject

        /// <summary>
        /// The row identity is constant: RowGuid is Guid.Empty, RowId is 1 and RowText is empty for
        /// every instance.
        /// </summary>
        public Guid RowGuid {
            get { return Guid.Empty; }
        }

        public long RowId {
            get { return 1L; }
        }

        public string RowText {
            get { return string.Empty; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Идентификатор клиента
        /// </summary>
        [DataProperty("CLIENT_ID")]
        [XmlProperty("CLIENT_ID")]
        public string ClientId {
            get { return _clientId; }
            set { _clientId = value; }
        }

        /// <summary>
        /// Url Внешнего Р-АПИ
        /// </summary>

        [DataProperty("URL")]
        [XmlProperty("URL")]
        public string Url {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Логин
        /// </summary>
        [DataProperty("LOGIN")]
        [XmlProperty("LOGIN")]
        public string Login {
            get { return _login; }
            set { _login = value; }
        }

        /// <summary>
        /// Пароль
        /// </summary>
        [DataProperty("PASSWORD")]
        [XmlProperty("PASSWORD")]
        public string Password {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Токен
        /// </summary>
        [DataProperty("TOKEN")]
        [XmlProperty("TOKEN")]
        public string Token {
            get { return _token; }
            set { _token = value; }
        }

        /// <summary>
        /// Таймаут подключения
        /// </summary>
        [DataProperty("TIMEOUT")]
        [XmlProperty("TIMEOUT")]
        public string Timeout {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// Parses Timeout on each read and carries no mapping attribute, so it is derived only.
        /// Text that does not parse, or a null or empty value, gives 0 because TryParse leaves the
        /// out value at 0 on failure: "30" gives 30, "30s" gives 0.
        /// </summary>
        public Int32 ConnectionTimeout {
            get {
                int.TryParse(_timeout, out var time);
                return time;
            }
        }

        /// <summary>
        /// Используется Внешнее API
        /// </summary>
        [XmlProperty("USE_EXTERNAL_API")]
        [DataProperty("USE_EXTERNAL_API")]
        public string _UseExternalAPI {
            // The attributes map this string form; the bool UseExternalAPI converts it with
            // Utils.GetBool on each read.
            get { return _useExternalAPI; }
            set { _useExternalAPI = value; }
        }

        // ReSharper disable InconsistentNaming
        public bool UseExternalAPI => Utils.GetBool(_UseExternalAPI);
        // ReSharper restore InconsistentNaming

        /// <summary>
        /// Используется Шлюз
        /// </summary>
        [XmlProperty("USE_GATEWAY")]
        [DataProperty("USE_GATEWAY")]
        public string _UseGateway {
            // Raw text behind UseGateway, converted the same way.
            get { return _useGateway; }
            set { _useGateway = value; }
        }

        // ReSharper disable once InconsistentNaming
        public bool UseGateway => Utils.GetBool(_UseGateway);

        /// <summary>
        /// Url Шлюза
        /// </summary>
        [XmlProperty("URL_GATEWAY")]
        [DataProperty("URL_GATEWAY")]
        public string UrlGateway {
            // Stored separately from Url; IsServiceInstalled counts the service as installed
            // whenever UseGateway is true, regardless of this URL, and otherwise only when both
            // Url and ClientId are non-empty.
            get { return _urlGateway; }
            set { _urlGateway = value; }
        }

        /// <summary>
        /// Служба РЕЦЕПТЫ установлена
        /// </summary>
        public bool IsServiceInstalled => UseGateway || (!string.IsNullOrEmpty(Url) && !string.IsNullOrEmpty(ClientId));

        /// <summary>
        /// Указан токен
        /// </summary>
        public bool IsToken => !string.IsNullOrWhiteSpace(Token);

        #endregion
    }
}
