namespace ralraRex.SyvoVex.Interfaces.Enums
{
    /// <summary>
    /// Chooses whether search and supply use only ES or sources other than ES.
    /// </summary>
    public enum EProvider
    {
        // poиск/поставка только из ЕС
        ES = 0,
        // поиск/поставка из отичных от ЕС источников 
        noES = 1
    }
}
