using System;
using System.ComponentModel;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.QueryExecutor.BusinessObject
{
    /// <summary>
    /// Роль
    /// </summary>
    public interface IRole
    {
        /// <summary>
        /// Возвращает преобразованное значение для сохранения в БД
        /// </summary>
        int Permissions { get; set; }
    }
    /// <summary>
    /// Режим выполнения запроса
    /// </summary>
    public enum QueryExecuteMode
    {
        /// <summary>
        /// Выполнение
        /// </summary>
        [Description("Выполнение")]
        Execute = 0x0,
        /// <summary>
        /// Успешное завершение
        /// </summary>
        [Description("Успешное завершение")]
        Success = 0x1,
        /// <summary>
        /// Ошибка
        /// </summary>
        [Description("Ошибка")]
        Error = 0x2,
        /// <summary>
        /// Прервано пользователем
        /// </summary>
        [Description("Прервано пользователем")]
        Break = 0x3
    }
    /// <summary>
    /// Режимы выполнения запроса
    /// </summary>
    [Flags]
    public enum QueryExecuteResultMode
    {
        /// <summary>
        /// Успех пре обработки
        /// </summary>
        PreSuccess = 0x2,
        /// <summary>
        /// Провал пре обработки
        /// </summary>
        PreError = 0x4,
        /// <summary>
        /// Прерывание пре обработки
        /// </summary>
        PreAbort = 0x8,
        /// <summary>
        /// Успех запроса
        /// </summary>
        SqlSuccess = 0x10,
        /// <summary>
        /// Провал запроса
        /// </summary>
        SqlError = 0x20,
        /// <summary>
        /// Прерывание запроса
        /// </summary>
        SqlAbort = 0x40,
        /// <summary>
        /// Успех пост обработки
        /// </summary>
        PostSuccess = 0x80,
        /// <summary>
        /// Провал пост обработки
        /// </summary>
        PostError = 0x100,
        /// <summary>
        /// Прерывание пост обработки
        /// </summary>
        PostAbort = 0x200
    }
    /// <summary>
    /// Режимы журналирования
    /// </summary>
    [Flags]
    public enum QueryLogMode
    {
        /// <summary>
        /// Сохранение
        /// </summary>
        [Description("Сохранение")]
        Save = 0x1,
        /// <summary>
        /// Акцептация
        /// </summary>
        [Description("Акцептация")]
        Proc = 0x2,
        /// <summary>
        /// Отмена акцептации
        /// </summary>
        [Description("Отмена акцептации")]
        Unproc = 0x4,
        /// <summary>
        /// Удаление
        /// </summary>
        [Description("Удаление")]
        Del = 0x8,
        /// <summary>
        /// Выполнение
        /// </summary>
        [Description("Выполнение")]
        Exec = 0x10
    }
}
