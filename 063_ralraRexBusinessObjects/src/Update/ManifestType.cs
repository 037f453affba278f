namespace ralraRex.BusinessObjects.Update
{
    /// <summary>
    /// Типы манифеста
    /// </summary>
    public enum ManifestType
    {
        /// <summary>
        /// Серверная часть
        /// </summary>
        Server = 0,
        /// <summary>
        /// Клиентская часть
        /// </summary>
        Client = 1
    }
}
