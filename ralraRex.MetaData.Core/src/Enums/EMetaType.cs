namespace ralraRex.MetaData.Core.Enums
{
    /// <summary>
    /// Вид объекта метаданных.
    /// </summary>
    public enum EMetaType
    {
        None = 0,

        /// <summary>Интерфейс пользователя (меню и панель инструментов).</summary>
        MetaUserInterface = 1,
        UI = MetaUserInterface,

        /// <summary>Форма плагина.</summary>
        MetaPlugin = 2,
        Plugin = MetaPlugin,

        /// <summary>Набор кнопок с картинками.</summary>
        ButtonGroup = 3,
        ButtonCollection = ButtonGroup,

        /// <summary>Таблица редактора строк документа.</summary>
        TableEditor = 4,

        /// <summary>Параметры приложения (настройки и календарь).</summary>
        Application = 5,
        MetaApplication = Application
    }
}
