namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Настройка - для запуска задачи по отзыву документа
    /// </summary>
    public class GTINCancelPeriodSeconds : ConfigSetting<int>
    {
        /// <summary>
        /// The default is 600 seconds, so the cancel task runs every 10 minutes.
        /// </summary>
        public GTINCancelPeriodSeconds()
            : base(600)
        {
        }
    }
}
