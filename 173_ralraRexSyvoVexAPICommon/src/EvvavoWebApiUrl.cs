namespace ralraRex.SyvoVexAPI.Common
{
    /// <summary>
    /// Статические константы и методы для формирования URL запросов к API рецептов.
    /// </summary>
    public static class EvvavoWebApiUrl
    {
        /// <summary>
        /// Имя метода API для авторизации в web-приложении
        /// </summary>
        public const string PatientLoginCommandName = "patient-login";

        /// <summary>
        /// Имя метода API для получения списка рецептов
        /// </summary>
        public const string ListRetailRecipeCommandName = "list-retail-recipe";

        /// <summary>
        /// Имя метода API для сохранения реализации по рецепту
        /// </summary>
        public const string RetailRecipeSaleCommandName = "upsert-retail-recipe-sale";

        /// <summary>
        /// Имя метода API для выполнения операции смены состояния рецепта
        /// </summary>
        public const string RetailRecipeStateChangeCommandName = "change-state-retail-recipe";

        /// <summary>
        /// Получить url для авторизации в web-приложении
        /// </summary>
        /// <param name="url">Базовый URL</param>
        /// <returns></returns>
        public static string GetPatientLoginUrl(string url)
        {
            return string.Format("{0}/api/Patient/{1}", url, PatientLoginCommandName);
        }

        /// <summary>
        /// Получить url списка рецептов
        /// </summary>
        /// <param name="url">Базовый URL</param>
        /// <returns></returns>
        public static string GetListRetailRecipeUrl(string url)
        {
            return string.Format("{0}/api/RetailRecipe/{1}", url, ListRetailRecipeCommandName);
        }

        /// <summary>
        /// Получить url для сохранения реализации по рецепту
        /// </summary>
        /// <param name="url">Базовый URL</param>
        /// <returns></returns>
        public static string GetRetailRecipeSaleUrl(string url)
        {
            // This goes to the upsert command, so the sale call should insert or update.
            return string.Format("{0}/api/RetailRecipe/{1}", url, RetailRecipeSaleCommandName);
        }

        /// <summary>
        /// Получить url для выполнения операции смены состояния рецепта
        /// </summary>
        /// <param name="url">Базовый URL</param>
        /// <returns></returns>
        public static string GetRetailRecipeStateChangeUrl(string url)
        {
            // Same /api/RetailRecipe prefix as the other recipe commands; only the command name
            // differs.
            return string.Format("{0}/api/RetailRecipe/{1}", url, RetailRecipeStateChangeCommandName);
        }
    }
}
