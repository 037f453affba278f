namespace ralraRex.ARMCasher.BusinessLogic
{
    /// <summary>
    /// Настройки регистратора выбытия лекарственных препаратов (настройки кассы с приставкой Rv).
    /// </summary>
    public class RegistratorSettings
    {
        /// <summary>Работа с регистратором выбытия включена.</summary>
        public bool RvEnabled { get; set; }

        /// <summary>Драйвер регистратора.</summary>
        public string Driver { get; set; }

        public string Server { get; set; }

        /// <summary>Порт (драйвер регистратора принимает его строкой).</summary>
        public string Port { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        /// <summary>Токен контроля регистратора.</summary>
        public string ControlToken { get; set; }

        /// <summary>Номер регистратора выбытия.</summary>
        public string NumberRegistrator { get; set; }
    }
}
