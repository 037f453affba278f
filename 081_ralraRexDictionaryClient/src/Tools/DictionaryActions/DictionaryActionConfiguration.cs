using ralraRex.Controls.Windows;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.Tools.DictionaryActions
{
    /// <summary>
    /// Базовый класс, конфигурирующий действие относительно конкретного справочника
    /// </summary>
    public abstract class DictionaryActionConfiguration
    {
        /// <summary>
        /// Создать форму редактирования записи справочника
        /// </summary>
        public abstract DialogBase CreateNewEditForm();

        /// <summary>
        /// Интерфейс бизнес-логики
        /// </summary>
        public abstract IDictionaryBL BusinessLogicInterface { get; }
    }
}
