namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Канал обмена (порт или сокет); конец ответа определяет Verifier.
    /// </summary>
    public interface IDataTransmitter : IDataSender
    {
        IDataVerifier Verifier { get; set; }
    }
}
