/*
 * Property-grid models for elements of a label designer: each Space*Element class wraps one
 * on-screen Control and exposes editable settings for it. SpaceContainerElement shows the
 * control's position and size as percentages of its parent and converts them to pixels when set,
 * so the control is the single store for geometry. Text settings and the image path are kept in
 * fields and announced through events that pass the wrapped control as sender, leaving redrawing
 * to subscribers. The remaining element classes only hold values for later use.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    /// <summary>
    /// The percentage properties read ctrl and ctrl.Parent on every access, so they need an
    /// instance built with a control that already sits in a parent; the parameterless constructor
    /// leaves ctrl null.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class SpaceContainerElement : SpaceElement
    {
        public enum AlignmentEnum
        {
            [Description("По левому краю")]
            Left,
            [Description("По центру")]
            Center,
            [Description("По правому краю")]
            Right,
        }
        public enum BorderStyleEnum
        {
            [Description("Нет границы")]
            None,
            [Description("Сплошная линия")]
            Solid,
            [Description("Пунктирная линия")]
            Dashed,
        }

        /// <summary>
        /// Percent bounds shared by the geometry properties; sizes are clamped to 7..100 by
        /// ValidateSize.
        /// </summary>
        private const int MAX_PERCENT = 100;
        private const int MIN_PERCENT = 7;

        /// <summary>
        /// Raised by the Font, TextTemplate and Alignment setters on each assignment, even when the
        /// value is unchanged, with the wrapped control as sender rather than this element.
        /// </summary>
        public event EventHandler TextPropertyChanged;
        private Control ctrl;
        /// <summary>
        /// Unparented Label used only to hold the Font value.
        /// </summary>
        private Label lbl = new Label();

        private string textTemplate = "";
        private AlignmentEnum alignment = AlignmentEnum.Center;
        private BorderStyleEnum borderStyle;

        public SpaceContainerElement()
        {
        }
        public SpaceContainerElement(Control ctrl)
        {
            this.ctrl = ctrl;
        }

        [DisplayName("Шрифт")]
        [Category("Текст")]
        public Font Font
        {
            get
            {
                return lbl.Font;
            }
            set 
            {
                lbl.Font = value;
                if (TextPropertyChanged != null)
                    TextPropertyChanged(ctrl, new EventArgs());
            }
        }

        [Category("Текст")]
        [DisplayName("Шаблон")]
        public string TextTemplate
        {
            get { return textTemplate; }
            set { 
                textTemplate = value;
                if (TextPropertyChanged != null)
                    TextPropertyChanged(ctrl, new EventArgs());
            }
        }

        [DisplayName("Выравнивание")]
        [Category("Текст")]
        [TypeConverter(typeof(EnumTypeConverter))]
        public AlignmentEnum Alignment
        {
            get { return alignment; }
            set {
                alignment = value;
                if (TextPropertyChanged != null)
                    TextPropertyChanged(ctrl, new EventArgs());
            }
        }

        [Category("Расположение")]
        [DisplayName("Позиция X. %")]
        public int Left
        {
            get
            {
                // Pixel offset divided by pixels-per-percent: Left 50 in a 200-wide parent gives
                // 50 / 2 = 25. Convert.ToInt32 rounds half to even, and a zero-width parent yields
                // an infinite double, which makes the conversion throw.
                return Convert.ToInt32(Convert.ToDouble(ctrl.Left) / (Convert.ToDouble(ctrl.Parent.Width) / Convert.ToDouble(MAX_PERCENT)));
            }
            set
            {
                // Percent to pixels, then clamped so the control stays inside the parent: 25% of
                // 200 is 50, but a 170-wide control would end at 220, so ValidateLocation returns
                // 200 - 170 = 30.
                value = ValidateLocation(ctrl.Width, ctrl.Parent.Width, Convert.ToInt32(Convert.ToDouble(value) * (Convert.ToDouble(ctrl.Parent.Width) / Convert.ToDouble(MAX_PERCENT))));
                ctrl.Left = value;
            }
        }

        /// <summary>
        /// Clamps a pixel offset so that 0 &lt;= value and value + current &lt;= bound; if current
        /// exceeds bound the result is negative.
        /// </summary>
        private int ValidateLocation(int current, int bound, int value)
        {
            if (value < 0)
                return 0;
            else if (current + value > bound)
                return bound - current;
            else
                return value;

        }

        [DisplayName("Позиция Y. %")]
        [Category("Расположение")]
        public int Top
        {
            get { return Convert.ToInt32(Convert.ToDouble(ctrl.Top) / (Convert.ToDouble(ctrl.Parent.Height) / Convert.ToDouble(MAX_PERCENT))); }
            set
            {
                // Same conversion and clamping as Left, using heights.
                value = ValidateLocation(ctrl.Height, ctrl.Parent.Height, Convert.ToInt32(Convert.ToDouble(value) * (Convert.ToDouble(ctrl.Parent.Height) / Convert.ToDouble(MAX_PERCENT))));
                ctrl.Top = value;
            }
        }

        [Description("Высота элемента в процентах")]
        [DisplayName("Высота. %")]
        [PropertyOrder(30)]
        [Category("Размер")]
        public int Height
        {
            get { return Convert.ToInt32(Convert.ToDouble(ctrl.Height) / (Convert.ToDouble(ctrl.Parent.Height) / Convert.ToDouble(MAX_PERCENT))); }
            set
            {
                // The percent is clamped before conversion, so the stored pixel height is at least
                // 7% of the parent's height.
                value = ValidateSize(value);
                ctrl.Height = Convert.ToInt32(Convert.ToDouble(value) * (Convert.ToDouble(ctrl.Parent.Height) / Convert.ToDouble(MAX_PERCENT)));
            }
        }

        [Category("Размер")]
        [Description("Ширина элемента в процентах")]
        [PropertyOrder(20)]
        [DisplayName("Ширина. %")]
        public int Width
        {
            get { return Convert.ToInt32(Convert.ToDouble(ctrl.Width) / (Convert.ToDouble(ctrl.Parent.Width) / Convert.ToDouble(MAX_PERCENT))); }
            set
            {
                value = ValidateSize(value);
                // 50% of a 300-wide parent sets Width to 150 px; the control's Left is not
                // adjusted, so it may now extend past the parent.
                ctrl.Width = Convert.ToInt32(Convert.ToDouble(value) * (Convert.ToDouble(ctrl.Parent.Width) / Convert.ToDouble(MAX_PERCENT)));
            }
        }

        [Description("Граница элемента")]
        [DisplayName("Граница")]
        [Category("Размер")]
        [TypeConverter(typeof(EnumTypeConverter))]
        [PropertyOrder(10)]
        public BorderStyleEnum Border
        {
            get
            {
                return borderStyle;
            }
            set
            {
                borderStyle = value;
                // Border is not drawn here; invalidating only makes the control repaint so its
                // paint code can read the new style.
                ctrl.Invalidate();
            }
        }

        [Browsable(false)]
        public bool IsStandartTemplate
        {
            // True when the template is empty or made only of placeholders {0} to {9}, e.g.
            // "{0}{1}" strips to "" and returns true, while "Price {0}" leaves text and returns
            // false. "{10}" is not removed by any of the replacements and also returns false.
            get
            {
                if (TextTemplate.Length == 0)
                    return true;
                string checkStr = TextTemplate;
                // Placeholders above 9 are not stripped by this loop.
                for (int i = 0; i < 10; i++)
                {
                    checkStr = checkStr.Replace("{" + i.ToString() + "}", "");
                }
                if (checkStr.Length == 0)
                    return true;
                return false;
            }
        }

        private int ValidateSize(int value)
        {
            // The two checks below override Math.Max, giving a result within 7..100: 5 becomes 7
            // and 150 becomes 100.
            int rval = Math.Max(MIN_PERCENT, value);
            if (value > MAX_PERCENT) rval = MAX_PERCENT;
            if (value < MIN_PERCENT) rval = MIN_PERCENT;
            return rval;
        }
    }
    /// <summary>
    /// Holds the strings used for the yes and no states; the control is stored but not used by this
    /// class.
    /// </summary>
    public class SpaceIsKizElement : SpaceElement
    {
        [DisplayName("Значение \"Да\"")]
        public string YesValue { get; set; }

        [DisplayName("Значение \"Нет\"")]
        public string NoValue { get; set; }

        private Control ctrl;
        public SpaceIsKizElement(Control ctrl)
        {
            this.ctrl = ctrl;
        }
    }

    public class SpaceDateElement : SpaceElement
    {
        [DisplayName("Формат")]
        public string Format
        {
            get { return format; }
            set { format = value; }
        }
        /// <summary>
        /// Default date format string, day.month.four-digit-year.
        /// </summary>
        private string format = "dd.MM.yyyy";
        private Control ctrl;

        public SpaceDateElement(Control ctrl)
        {
            this.ctrl = ctrl;
        }
    }

    public class SpaceImageElement : SpaceElement
    {
        [DisplayName("Путь к файлу")]
        public string Path
        {
            get { return path; }
            set {
                path = value;
                // PathChanged fires on every assignment, including an unchanged path, with the
                // wrapped control as sender.
                if (PathChanged != null)
                    PathChanged(ctrl, new EventArgs());
            }
        }
        private string path = "";
        private Control ctrl;

        public SpaceImageElement(Control ctrl)
        {
            this.ctrl = ctrl;
        }

        public event EventHandler PathChanged;
    }

    public class SpaceLabelElement : SpaceElement
    {
        public delegate void TextChangedHandler(object sender, LabelEventArgs fe);
        public event TextChangedHandler TextChanged;

        [DisplayName("Текст")]
        public string Text
        {
            get { return text; }
            set 
            {
                text = value;
                // The event args carry the new text so handlers need not read it back from the
                // element.
                LabelEventArgs fe = new LabelEventArgs(text);
                if (TextChanged != null)
                    TextChanged(ctrl, fe);
            }
        }
        private string text = "";

        private Control ctrl;
        public SpaceLabelElement(Control ctrl)
        {
            this.ctrl = ctrl;
        }


    }
    /// <summary>
    /// Text is a public field, so handlers can read or overwrite it.
    /// </summary>
    public class LabelEventArgs: EventArgs
    {
        public string Text;
        public LabelEventArgs(string text)
        {
            this.Text = text;
        }
    }

    /// <summary>
    /// Only flags whether the value prints as a DataMatrix code; the stored control is not used
    /// here.
    /// </summary>
    public class SpaceDataMatrixElement : SpaceElement
    {
        [DisplayName("Печатать в виде DataMatrix кода")]
        public bool PrintAsDataMatrix { get; set; }

        private Control ctrl;
        public SpaceDataMatrixElement(Control ctrl)
        {
            this.ctrl = ctrl;
        }
    }

    /// <summary>
    /// Only flags whether the value prints as a QR code; the stored control is not used here.
    /// </summary>
    public class SpaceQRElement : SpaceElement
    {
        [DisplayName("Печатать в виде QR кода")]
        public bool PrintAsQR { get; set; }

        private Control ctrl;
        public SpaceQRElement(Control ctrl)
        {
            this.ctrl = ctrl;
        }


    }

}
