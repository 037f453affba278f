using System;
using System.Collections.Generic;
using System.Xml;

namespace ralraRex.ImportExport.SpravkaExport.Client
{
    /// <summary>
    /// Интерфейс экспортного обработчика
    /// </summary>
    public interface IExtRefExporter: ICloneable, System.Collections.IEnumerator
    {
        /// <summary>
        /// Получить каталог экспорта
        /// </summary>
        String DestinationFolder { get; }

        /// <summary>
        /// Получить имя файла экспорта
        /// </summary>
        String DestinationFileName { get; }

        /// <summary>
        /// Признак переопределения имени файла экспорта
        /// </summary>
        Boolean FileNameOverrides { get; }

        /// <summary>
        /// Признак переопределения имени каталога экспорта
        /// </summary>
        Boolean FolderOverrides { get; }

        /// <summary>
        /// Событие переопределения имени файла экспорта
        /// </summary>
        event EventHandler FileNameOverrided;

        /// <summary>
        /// Событие переопределения имени каталога экспорта
        /// </summary>
        event EventHandler FolderOverrided;

        /// <summary>
        /// Получить элемент управления для настройки обработчика для конкретного типа экспорта
        /// </summary>
        IHandlerSettingsControl HandlerSettingsControl { get; }

        /// <summary>
        /// Получить элемент управления для выбора обработчика для конкретного типа экспорта
        /// </summary>
        IHandlerSelectionControl HandlerSelectionControl { get; }


        /// <summary>
        /// Сериализовать данные обработчика
        /// </summary>
        void Serialize(XmlNode root);

        /// <summary>
        /// Десериализовать данные обработчика
        /// </summary>
        void Deserialize(XmlNode root);

        /// <summary>
        /// Отложить сохранение состояния обработчика
        /// </summary>
        void DeferredSettingsSave(Guid IdExtRefGlobal);

        /// <summary>
        /// Отложить загрузку состояния обработчика
        /// </summary>
        void DeferredSettingsLoad(Guid IdExtRefGlobal);

        /// <summary>
        /// Выполнить экспорт текущего параметра
        /// </summary>
        Boolean ExportCurrent(XmlDocument doc, out string err, out string tempFilePath);

        /// <summary>
        /// Получить текущие параметры обработчика экспорта
        /// </summary>
        XmlDocument GetCurrentParams(out XmlNode root);
    }

    /// <summary>
    /// Интерфейс элемента управления для настройки обработчика для конкретного типа экспорта
    /// </summary>
    public interface IHandlerSettingsControl
    {
        /// <summary>
        /// Инициализировать
        /// </summary>
        void Init(IExtRefExporter handler);

        /// <summary>
        /// Сохранить состояние обработчика
        /// </summary>
        Boolean Save();
    }

    /// <summary>
    /// Интерфейс элемента управления для выбора обработчика для конкретного типа экспорта
    /// </summary>
    public interface IHandlerSelectionControl
    {
        /// <summary>
        /// Инициализировать
        /// </summary>
        void Init(IExtRefExporter handler);

        /// <summary>
        /// Получить экземпляр обработчика
        /// </summary>
        IExtRefExporter GetState(IExtRefExporter handler);
    }
}
