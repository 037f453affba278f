namespace ralraRex.SyvoVex.Interfaces.Entities
{
    /// <summary>
    /// Sent with every request through ERecipeBaseRequest.SoftwareInfo.
    /// </summary>
    public class SoftwareInfo
    {
        /// <summary>
        /// Название ПО
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Версия ПО
        /// </summary>
        public string Version { get; set; }

    }
}
