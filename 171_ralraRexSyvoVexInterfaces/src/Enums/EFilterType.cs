namespace ralraRex.SyvoVex.Interfaces.Enums
{
    /// <summary>
    /// How the search query is read; the numeric values may be sent as text in FilterType, so keep
    /// them stable.
    /// </summary>
    public enum EFilterType
    {
        // Синонимы (те же виды поиска под именами вызывающих). Имя уходит в запрос через ToString,
        // который берет имя по отсортированному списку значений (двоичный поиск), поэтому часть
        // синонимов стоит до основных имен: так ToString дает основное имя. Порядок не менять.
        ByRecipeGuid = RecipeGuid,
        ByPeopleCredential = Passport,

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
        QRCode = 5,

        Guid = RecipeGuid,
        ByPeopleSnils = Snils,
        ByPeopleId = Id,
        IdPatient = Id,
        Credential = Passport,
        QrCode = QRCode
    }
}
