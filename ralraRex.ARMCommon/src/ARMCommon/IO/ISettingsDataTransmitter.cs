namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Общие настройки канала обмена с устройством.
    /// </summary>
    public interface ISettingsDataTransmitter
    {
        DataTransmitionType TransmitionType { get; set; }

        /// <summary>Пауза между попытками чтения ответа, мс.</summary>
        int SleepTime { get; set; }

        /// <summary>Время ожидания ответа, с.</summary>
        int Timeout { get; set; }

        /// <summary>Писать обмен в журнал KKMLogger.</summary>
        bool WriteLog { get; set; }
    }
}
