namespace ralraRex.SyvoVex.Interfaces.Enums
{
    /// <summary>
    /// How the search query is read; the numeric values may be sent as text in FilterType, so keep
    /// them stable.
    /// </summary>
    public enum EFilterType
    {
        // поиск по номеру и серии рецепта
        RecipeSN = 0,
        // поиск по гуид рецепта. Используется при закрытии рецептов в продаже
        RecipeGuid = 1,
        // поиск по СНИЛС пациента
        Snils = 2,
        // поиск по ID ЕСИА пациента
        Id = 3,
        // поиск по серии и номеру паспорта пациента
        Passport = 4,
        /// <summary>
        /// Найти рецепт по QR коду
        /// </summary>
        QRCode = 5
    }
}
