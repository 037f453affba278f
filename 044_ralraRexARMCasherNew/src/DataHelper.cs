using ralraRex.ARMCasher.BusinessLogic;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Настройки кассы для экрана продажи, читаемые при его создании.
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// Настройки категорийных групп: POPUP_REMINDER — напоминать кассиру всплывающей
        /// подсказкой о категорийной группе товара (настройка CategoricalGroupPopupReminder; без
        /// работы с категорийными группами — нет).
        /// </summary>
        public static CATEGORICAL_GROUP_SETTINGS CategoricalGroupSettings()
        {
            return new CATEGORICAL_GROUP_SETTINGS
            {
                POPUP_REMINDER = AppConfigurator.WorkWithCategoricalGroups
                    && AppConfigurator.GetBool("CategoricalGroupPopupReminder", false)
            };
        }
    }

    /// <summary>Настройки категорийных групп экрана продажи.</summary>
    public class CATEGORICAL_GROUP_SETTINGS
    {
        public bool POPUP_REMINDER { get; set; }
    }
}
