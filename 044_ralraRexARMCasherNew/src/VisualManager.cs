using System.Drawing;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Оформление окон кассы: цвета и шрифты, общие для всех окон. Цвета задаёт Program при
    /// запуске (для аптек сети Гарделия — свои), шрифты — Init по размеру шрифта из настроек.
    /// </summary>
    public static class VisualManager
    {
        static VisualManager()
        {
            Init(8.25f, SystemColors.Highlight);
        }

        /// <summary>Основной цвет текста.</summary>
        public static Color ForeColor { get; set; } = Color.FromArgb(0, 77, 117);

        /// <summary>Цвет выделяемого текста (состояние связи, бонусы).</summary>
        public static Color ForeColor1 { get; set; } = Color.FromArgb(89, 186, 11);

        public static Color TableHeaderBackColor { get; set; } = Color.FromArgb(219, 232, 242);

        public static Color TableHeaderForeColor { get; set; } = Color.FromArgb(0, 77, 117);

        /// <summary>Фон поля ввода, в котором фокус.</summary>
        public static Color ActiveControlBackColor { get; set; } = Color.White;

        /// <summary>Фон кнопок и панелей.</summary>
        public static Color ControlBackColor { get; set; } = SystemColors.Control;

        /// <summary>Цвет выбранной строки таблиц.</summary>
        public static Color SelectedRecordColor { get; set; }

        public static Font DefaultFont { get; set; }

        public static Font DefaultColumnHeaderFont { get; set; }

        public static Font ControlFont { get; set; }

        public static Font ShortcutFont { get; set; }

        public static Font DiscountFont { get; set; }

        /// <summary>Шрифты по размеру fontSize (пункты) и цвет выбранной строки.</summary>
        public static void Init(float fontSize, Color selectedRecordColor)
        {
            if (fontSize <= 0)
                fontSize = 8.25f;
            SelectedRecordColor = selectedRecordColor;
            DefaultFont = new Font("Arial", fontSize, FontStyle.Regular, GraphicsUnit.Point, 204);
            ControlFont = new Font("Arial", fontSize + 1, FontStyle.Bold, GraphicsUnit.Point, 204);
            ShortcutFont = new Font("Arial", fontSize, FontStyle.Regular, GraphicsUnit.Point, 204);
            if (DefaultColumnHeaderFont == null)
                DefaultColumnHeaderFont = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 204);
            if (DiscountFont == null)
                DiscountFont = new Font("Arial", 9.75f, FontStyle.Bold);
        }
    }
}
