namespace ralraRex.AtolOnline.API
{
    /// <summary>
    /// Адреса запросов к сервису фискализации.
    /// </summary>
    public static class WebApiUrl
    {
        /// <summary>
        /// Получить url запроса для получения авторизационного токена.
        /// </summary>
        /// <param name="url">Адрес документооборота.</param>
        /// <param name="login">Логин</param>
        /// <param name="password">Пароль</param>
        /// <returns>Url.</returns>
        public static string GetTokenUrl(string url, string login, string password)
        {
            // Login and password are escaped before they go into the query string.
            return string.Format("{0}/possystem/v4/getToken?login={1}&pass={2}", url, System.Uri.EscapeDataString(login), System.Uri.EscapeDataString(password));
        }

        /// <summary>
        /// Получить url запроса регистрации документа.
        /// </summary>
        /// <param name="url">Адрес документооборота.</param>
        /// <param name="groupCode">Группа ККТ.</param>
        /// <param name="type">Тип документа.</param>
        /// <param name="token">Авторизационный токен.</param>
        /// <returns>Url.</returns>
        public static string RegistrationDocumentUrl(string url, string groupCode, string type, string token)
        {
            // Type is the operation path segment, such as a value from EOperation's descriptions.
            // Url should have no trailing slash, since one is inserted here.
            return string.Format("{0}/possystem/v4/{1}/{2}?token={3}", url, groupCode, type, token);
        }

        /// <summary>
        /// Получить url запроса получения статуса документа.
        /// </summary>
        /// <param name="url">Адрес документооборота.</param>
        /// <param name="groupCode">Группа ККТ.</param>
        /// <param name="uuid">Идентификатор регистрации.</param>
        /// <param name="token">Авторизационный токен.</param>
        /// <returns>Url.</returns>
        public static string GetFiscalDocumentUrl(string url, string groupCode, string uuid, string token)
        {
            // Uuid is the identifier returned by registration. It is used to ask for that
            // document's status.
            return string.Format("{0}/possystem/v4/{1}/report/{2}?token={3}", url, groupCode, uuid, token);
        }

        /// <summary>
        /// Получить url JSON-схемы для чеков прихода, расхода
        /// </summary>
        /// <returns>Url.</returns>
        public static string RegistrationDocumentSchemeUrl()
        {
            // The schema address is fixed and does not depend on the configured Url.
            return string.Format($"https://online.atol.ru/possystem/v4/schema/sell");
        }
    }
}
