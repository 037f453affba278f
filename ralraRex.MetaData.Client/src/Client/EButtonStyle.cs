namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Кнопки поля выбора из плагина.
    /// </summary>
    public enum EButtonStyle
    {
        /// <summary>Без кнопок (только просмотр).</summary>
        NONE = 0,

        /// <summary>Кнопка выбора.</summary>
        Select = 1,
        Standard = Select,
        Simple = Select,
        ELLIPSIS = Select,
        DefaultButton = Select,

        /// <summary>Кнопки выбора и очистки.</summary>
        SelectClear = 2,

        /// <summary>Кнопка открытия формы плагина окном.</summary>
        OpenForm = 3
    }
}
