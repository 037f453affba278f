namespace ralraRex.EDM.Common.Interfaces
{
    /// <summary>
    ///     Клиент сервиса удалённого подписания документов ЭДО
    /// </summary>
    public interface IEdmApiClient
    {
        byte[] GetSignature(byte[] content);
        void Sign(string id);
    }
}
