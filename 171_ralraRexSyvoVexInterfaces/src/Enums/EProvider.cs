namespace ralraRex.SyvoVex.Interfaces.Enums
{
    /// <summary>
    /// Chooses whether search and supply use only ES or sources other than ES.
    /// </summary>
    public enum EProvider
    {
        // Синоним ЕМИАС (ЕС) стоит до основного имени: имя уходит в запрос через ToString, и так
        // ToString дает основное имя (ES). Порядок не менять.
        Emias = ES,

        // poиск/поставка только из ЕС
        ES = 0,
        // поиск/поставка из отичных от ЕС источников 
        noES = 1,

        // Синоним: аптека (не ЕС).
        Pharmacy = noES
    }
}
