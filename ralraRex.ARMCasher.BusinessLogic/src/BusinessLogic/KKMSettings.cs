namespace ralraRex.ARMCasher.BusinessLogic
{
    /// <summary>
    /// Настройки фискального регистратора и дисплея покупателя кассы (из настроек кассы в БД,
    /// имя настройки — имя поля). Поля в нижнем регистре названы так, как их читают вызывающие.
    /// </summary>
    public class KKMSettings
    {
        /// <summary>Работа с ККМ включена.</summary>
        public bool kkmEnable;

        /// <summary>Модель ККМ (из сборки с несколькими драйверами выбирает класс).</summary>
        public string Name;

        /// <summary>Сборка драйвера ККМ: имя сборки или путь к dll в папке программы.</summary>
        public string kkmDriverDllPath;

        public string password;

        public long baudRate;

        public int portNumber;

        public string ipAddress;

        public int ipPortNumber;

        /// <summary>Канал обмена с ККМ (COM, TCP...).</summary>
        public string connectionType;

        /// <summary>Писать обмен с ККМ в журнал.</summary>
        public bool writeLog;

        /// <summary>Пауза между попытками чтения ответа ККМ, мс.</summary>
        public int sleepTime;

        /// <summary>Время ожидания ответа ККМ, с.</summary>
        public int timeout;

        /// <summary>Текст в начале чека.</summary>
        public string HeaderText;

        /// <summary>Текст в конце чека.</summary>
        public string EndText;

        /// <summary>Печатать скидки в чеке.</summary>
        public bool DiscountPrinting;

        /// <summary>Печатать английские наименования товаров.</summary>
        public bool ShowEnglishDescription;

        /// <summary>Заводской номер ККМ.</summary>
        public string KkmSerialNumber;

        /// <summary>Папка (подразделение) смен кассы.</summary>
        public long idFolder;

        /// <summary>Дисплей покупателя подключён.</summary>
        public bool customerDisplayEnable;

        /// <summary>Тип дисплея покупателя (0, 1, 2 — набор команд и строк).</summary>
        public int customerDisplayType;

        /// <summary>COM-порт дисплея покупателя (0 — дисплей через драйвер).</summary>
        public int customerDisplayPort;

        public int customerDisplayRate;

        public int customerDisplayParity;

        /// <summary>Бегущая строка дисплея покупателя.</summary>
        public string DisplayText;

        /// <summary>Интервал бегущей строки, с.</summary>
        public int DisplayTextInterval;
    }
}
