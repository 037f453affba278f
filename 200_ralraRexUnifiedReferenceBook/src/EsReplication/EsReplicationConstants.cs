using System;

namespace ralraRex.UnifiedReferenceBook.EsReplication
{
    /// <summary>
    /// Константы подсистемы обмена данными с ЕС
    /// </summary>
    public static class EsReplicationConstants
    {
        /// <summary>
        /// Идентификатор приложения в PRM_LOCAL_INFO для хранения настроек 
        /// </summary>
        public const String APP_CODE = "EF2";

        #region ProgessBar

        /// <summary>
        /// Максимальное значение
        /// </summary>
        public const Int32 PROGRESS_MAX = 100;

        /// <summary>
        /// Шаг ProgessBar'a
        /// </summary>
        public const Int32 PROGRESS_STEP = 10;

        #endregion

        #region Messages

        /// <summary>
        /// Заголовок диалога при отображении ошибки
        /// </summary>
        public const String TITLE_ERROR = "Ошибка";
        /// <summary>
        /// Заголовок диалога для подтверждения
        /// </summary>
        public const String TITLE_CONFIRM = "Подтверждение";

        /// <summary>
        /// Сообщение об ошибке: Не заполнен адрес web-сервиса для обмена с единым справочником
        /// </summary>
        public const String ERR_EMPTY_URL = "Не заполнен адрес web-сервиса для обмена с единым справочником";

        /// <summary>
        /// Сообщение об ошибке: Не удалось создать URL для веб-службы {0}
        /// {1}
        /// </summary>
        public const String ERR_URL = "Не удалось создать URL для веб-службы {0}\r\n{1}";

        /// <summary>
        /// Сообщение об ошибке: Не задан адрес для загрузки данных в конфиг файле
        /// </summary>
        public const String ERR_CONFIG_URL = "Не задан адрес для загрузки данных в конфиг файле";

        /// <summary>
        /// Сообщение об ошибке: Не найден конфигурационный файл [{0}]
        /// </summary>
        public const String ERR_CONFIG_FILE = "Не найден конфигурационный файл[{0}]";

        /// <summary>
        /// Сообщение об ошибке: Ошибка автоматического обмена данными с единым справочником
        /// </summary>
        public const String ERR_SESSION = "Ошибка автоматического обмена данными с единым справочником";

        /// <summary>
        /// Сообщение об ошибке: В процессе обмена данными с "{0}" произошла ошибка: {1}
        /// </summary>
        public const String ERR_EXCHANGE = "В процессе обмена данными с \"{0}\" произошла ошибка: {1}";

        /// <summary>
        /// Сообщение об ошибке: Ошибка соединения с web-сервером "{0}": {1}
        /// </summary>
        public const String ERR_CONNECTION = "Ошибка соединения с web-сервером \"{0}\": {1}";

        /// <summary>
        /// Сообщение: Адрес web-сервера: "{0}"
        /// </summary>
        public const String MSG_URL = "Адрес web-сервера: \"{0}\"";

        /// <summary>
        /// Сообщение: Подключение к web-серверу: "{0}"
        /// </summary>
        public const String MSG_CONNECT_URL = "Подключение к web-серверу: \"{0}\"";

        /// <summary>
        /// Сообщение для подтверждения повторной попытки обмена: {0}
        /// Хотите повторить попытку ?
        /// </summary>
        public const String ASK_RETRY = "{0}\r\nХотите повторить попытку ?";

        /// <summary>
        /// Сообщение для подтверждения повторной попытки обмена
        /// </summary>
        public const String MSG_RETRY = "Повтор попытки обмена";

        /// <summary>
        /// Сообщение о ходе выполнения обмена : Обмен данными: {0}
        /// </summary>
        public const String MSG_EXCHANGE = "Обмен данными: {0}";

        /// <summary>
        /// Сообщение для подтверждения прерывания процесса обмена
        /// </summary>
        public const String ASK_EXCHANGE_END = "Вы уверены, что хотите прервать обмен данными ?";

        /// <summary>
        /// Сообщение: Обмен данными с единым справочником завершен
        /// </summary>
        public const String MSG_EXCHANGE_END = "Обмен данными с единым справочником завершен";

        /// <summary>
        /// Сообщение: Подождите, выполняется прерывание загрузки
        /// </summary>
        public const String MSG_EXCHANGE_CANCELING = "Подождите, выполняется прерывание загрузки...";

        /// <summary>
        /// Сообщение: Обмен данными с единым справочником прерван пользователем
        /// </summary>
        public const String MSG_EXCHANGE_CANCEL = "Обмен данными с единым справочником прерван пользователем";

        /// <summary>
        /// Сообщение: Автоматическая выгрузка данных в единый справочник
        /// </summary>
        public const String MSG_EXPORT_START = "Автоматическая выгрузка данных в единый справочник";

        /// <summary>
        /// Сообщение: Автоматическая загрузка данных из единого справочника
        /// </summary>
        public const String MSG_IMPORT_START = "Автоматическая загрузка данных из единого справочника";

        /// <summary>
        /// Сообщение: Автоматическая выгрузка данных в единый справочник завершена
        /// </summary>
        public const String MSG_EXPORT_END = "Автоматическая выгрузка данных в единый справочник завершена";

        /// <summary>
        /// Сообщение: Автоматическая загрузка данных из единого справочника завершена
        /// </summary>
        public const String MSG_IMPORT_END = "Автоматическая загрузка данных из единого справочника завершена";

        /// <summary>
        /// Сообщение: Автоматическая выгрузка данных в единый справочник прервана пользователем
        /// </summary>
        public const String MSG_EXPORT_CANCEL = "Автоматическая выгрузка данных в единый справочник прервана пользователем";

        /// <summary>
        /// Сообщение: Автоматическая загрузка данных из единого справочника прервана пользователем
        /// </summary>
        public const String MSG_IMPORT_CANCEL = "Автоматическая загрузка данных из единого справочника прервана пользователем";

        #endregion
    }
}
