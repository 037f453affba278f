using System;
using System.Globalization;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace ralraRex.ARMCasher.Controls
{
    /// <summary>
    ///     Provides a numeric editing control.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        //Константа для перехвата нажатия клавиши "Вставить"
        const int WM_PASTE = 0x302;

        //Конфигурационные поля
        private int _decimalDigitCount;
        private int _numericDigitCount;
        private string _decimalSeparator;
        private string _format;

        private decimal _maxValue = decimal.MaxValue;
        public event EventHandler OnValueChanged;
        public decimal Value
        {
            // The value is parsed with the current culture, the same one that supplied the
            // separator. Text that does not parse throws.
            get { return Decimal.Parse(Text); }
            set
            {
                if (value > _maxValue)
                    throw new Exception("Устанавливаемое зачение больше максимального");
                // Text is written through base.Text because the overridden Text setter ignores
                // every assignment.
                base.Text = value.ToString(_format);
                // OnValueChanged is raised only by the Value setter. Typing and pasting do not
                // raise it.
                if (OnValueChanged != null) OnValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Количество символов в целой части
        /// </summary>
        public int NumericDigitCount
        {
            get { return _numericDigitCount; }
            set
            {
                _numericDigitCount = value;
            }
        }

        /// <summary>
        /// Максимально возможное значение
        /// </summary>
        public decimal MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        /// <summary>
        /// Количество знаков в десятичной части
        /// </summary>
        public int DecimalDigitCount
        {
            get { return _decimalDigitCount; }
            set
            {
                _decimalDigitCount = value;
                string strTemp = string.Format("0{0}",
                    ((_decimalDigitCount == 0) ? string.Empty : _decimalSeparator));
                // Setting DecimalDigitCount resets the text to zero with the new number of
                // fractional digits. For example, 3 gives "0,000" when the separator is a comma.
                base.Text = strTemp.PadRight(strTemp.Length + _decimalDigitCount, '0');
                // For example, 2 gives the format "#0.00", and 0 gives "#0".
                _format = (_decimalDigitCount == 0) ? "#0" : "#0.".PadRight("#0.".Length + _decimalDigitCount, '0');
            }
        }

        //Запрещаем устанавливать текст извне, что для данного класса является грубой ошибкой
        public override string Text
        {
            get { return base.Text; }
            // Outside assignments to Text are dropped so the fixed-format layout cannot be broken.
            // All changes go through base.Text.
            set { }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="NumericTextBox">NumericTextBox</see> class.
        /// </summary>
        public NumericTextBox()
        {
            // The separator comes from the culture at construction time. Parse and ToString use
            // the current culture at call time, so both must match.
            _decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            DecimalDigitCount = 2;
            _numericDigitCount = 10;
            TextChanged += new EventHandler(NumericTextBox_TextChanged);
        }

        /// <summary>
        /// Обработчик изменения текста
        /// </summary>
        private void NumericTextBox_TextChanged(object sender, EventArgs e)
        {
            // Typing can push the value over MaxValue, and the value is then clamped. The Value
            // setter changes the text again, but the clamped value passes this check, so the
            // handler runs only once more.
            if (Value > _maxValue)
                Value = _maxValue;
        }

        /// <summary>
        /// Предикат, определяющий является ли переданная клавиша клавишей удалния 
        /// </summary>
        /// <param name="keyData">виртуальный код клавиши</param>
        /// <returns>true если переданная клавиша клавиша удаления, а именно Back, Delete, Shift+Delete, Ctrl+x, иначе - false</returns>
        private bool IsDeletingKey(Keys keyData)
        {
            // Modifier bits are masked off to compare the bare key. The plain Back and Delete
            // checks still need the exact key with no modifiers.
            Keys k = keyData & Keys.KeyCode;
            return (
                keyData == Keys.Back ||
                keyData == Keys.Delete ||
                (k == Keys.X && ((keyData & Keys.Control) != 0)) || //Ctrl+x
                (k == Keys.Delete && ((keyData & Keys.Shift) != 0))); //Shift+Delete
        }

        /// <summary>
        /// Метод, определяющий позицию редактирования относительно началы децимальной части
        /// </summary>
        /// <returns>Положительное число - означает что позиция редактирования в децимальной части, иначе - в целой</returns>
        private int DecimalPartLocating()
        {
            // The result is zero at the first fractional digit and negative inside the whole part.
            // For example, in "12,34" a caret at position 4 gives 1.
            return SelectionStart - (Text.IndexOf(_decimalSeparator) + _decimalSeparator.Length);
        }

        /// <summary>
        /// Метод, который формирует и устанавливает значение в элемент управления
        /// </summary>
        /// <param name="numericPart">целочисленная часть</param>
        /// <param name="decimalPart">дробная часть</param>
        private void SetText(string numericPart, string decimalPart)
        {
            // In integer mode no separator is added, and decimalPart is ignored.
            base.Text = numericPart + ((_decimalDigitCount == 0) ? string.Empty : _decimalSeparator + decimalPart);
        }

        /// <summary>
        /// Предикат, определяющий является ли переданная клавиша клавишей "десятичный разделитель"
        /// </summary>
        /// <param name="keyData">виртуальный код клавиши</param>
        /// <returns>true - если клавиша является десятичным сепаратором (Oemcomma, OemPeriod, OemQuestion, Decimal)</returns>
        private bool IsDecimalSeparator(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Oemcomma:
                case Keys.OemPeriod:
                case Keys.OemQuestion:
                case Keys.Decimal:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Метод, который транслирует код виртуальной клавиши в эквивалентный символ
        /// </summary>
        /// <param name="keyData">виртуальная клавиша</param>
        /// <returns>эквивалентный цифровой символ</returns>
        private char TranslateKeys(Keys keyData)
        {
            Keys sym;

            switch (sym = keyData)
            {
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                // For D0 to D9 the key code equals the ASCII code of the digit, so the cast yields
                // the digit character.
                case Keys.D9: return (char)(int)keyData;
            }

            switch (sym = keyData)
            {
                case Keys.NumPad0: return '0';
                case Keys.NumPad1: return '1';
                case Keys.NumPad2: return '2';
                case Keys.NumPad3: return '3';
                case Keys.NumPad4: return '4';
                case Keys.NumPad5: return '5';
                case Keys.NumPad6: return '6';
                case Keys.NumPad7: return '7';
                case Keys.NumPad8: return '8';
                case Keys.NumPad9: return '9';
            }
            // A space stands for "not a digit", so char.IsDigit rejects it.
            return ' ';
        }

        /// <summary>
        /// Обработчик нажатия комбинации клавиш
        /// </summary>
        /// <param name="msg">объект ввода</param>
        /// <param name="keyData">комбинация клавиш</param>
        /// <returns>true - если обработали, иначе - false</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The base handler runs first for every key, and its result is returned whenever the
            // custom rules below do not take the key.
            bool result = base.ProcessCmdKey(ref msg, keyData);

            char symbol = TranslateKeys(keyData);
            Keys k = keyData & Keys.KeyCode;

            //Обрабатывае нажатие на десетичный сепаратор, если объект работает в режиме с плавающей точкой
            if (IsDecimalSeparator(keyData) && _decimalDigitCount != 0)
            {
                // The separator key never inserts a character. It only moves the caret to the
                // start of the fractional part.
                SelectionStart = Text.IndexOf(_decimalSeparator) + _decimalSeparator.Length;
                return true;
            }

            //Пропускаем нажатие клавиш навигации и прочих команд
            if (!((char.IsDigit(symbol) || keyData == Keys.Back || keyData == Keys.Delete ||
                keyData == Keys.Left || keyData == Keys.Right || keyData == Keys.Up || keyData == Keys.Down
                || keyData == Keys.Home || keyData == Keys.End || keyData == Keys.Tab ||
                ((k == Keys.Left) && ((keyData & Keys.Shift) != 0)) || //Shift+Left
                ((k == Keys.Right) && ((keyData & Keys.Shift) != 0)) || //Shift+Right
                ((k == Keys.End) && ((keyData & Keys.Shift) != 0)) || //Shift+End
                ((k == Keys.Home) && ((keyData & Keys.Shift) != 0)) || //Shift+Home
                ((k == Keys.X) && ((keyData & Keys.Control) != 0)) || //Ctrl+X
                ((k == Keys.C) && ((keyData & Keys.Control) != 0)) || //Ctrl+C
                ((k == Keys.V) && ((keyData & Keys.Control) != 0)) || //Ctrl+V
                ((k == Keys.Insert) && ((keyData & Keys.Control) != 0)) || //Ctrl+Insert
                ((k == Keys.Delete) && ((keyData & Keys.Shift) != 0)) || //Shift+Delete
                ((k == Keys.Insert) && ((keyData & Keys.Shift) != 0)))))  //Shift+Insert
                return true;

            //Обработка для целочисленного объекта
            if (_decimalDigitCount == 0)
            {
                //Метод исключает обработку запрещенных значений
                if (Text.Length == 1 || SelectedText.Length == Text.Length)
                {
                    //Обработка удаления всего значения
                    if (IsDeletingKey(keyData))
                    {
                        // In integer mode, clearing the only digit or a full selection leaves "0"
                        // and never an empty text that Decimal.Parse would reject.
                        base.Text = (0M).ToString(_format);
                        SelectionStart = Text.Length;
                        SelectionLength = 0;
                        return true;
                    }

                    //Если целое значение было 0, а редактирование в конце и нажимаем число - то оно заменяет 0
                    if (char.IsDigit(symbol) && SelectionStart == Text.Length && Text == "0")
                    {
                        base.Text = symbol.ToString();
                        SelectionStart = Text.Length;
                        return true;
                    }
                }
                //Иначе - обработка добавлений значения
                else
                {
                    //Если добавить еще один символ целой части при этом имеем уже макс количество символов
                    if (char.IsDigit(symbol) && Text.Length + 1 > _numericDigitCount)
                        return true;
                }
                return result;
            }

            //Обрабатываем работу в режиме с плавающей точкой
            string scDecimalPart = Text.Substring(Text.IndexOf(_decimalSeparator) + _decimalSeparator.Length, _decimalDigitCount);
            string scNumericPart = Text.Substring(0, Text.IndexOf(_decimalSeparator));
            int ssSelectoinStart = SelectionStart;

            //Если выделили все и нажали кнопку - то дейсвие совершится без учета децимальной части,
            //поэтому этот случай необходимо обработать отдельно
            if (SelectedText.Length == Text.Length)
            {
                // Deleting everything resets the text to a formatted zero. The caret goes before
                // the separator so the next digit replaces the zero.
                if (IsDeletingKey(keyData))
                {
                    base.Text = (0M).ToString(_format);
                    SelectionStart = Text.IndexOf(_decimalSeparator);
                    SelectionLength = 0;
                    return true;
                }
                //Если без десятичной части цифр, то занесем введенную цифру в элемент
                else if (char.IsDigit(symbol))
                {
                    // Typing over a full selection starts a fresh value from that single digit,
                    // with the fraction filled with zeros.
                    base.Text = Decimal.Parse(symbol.ToString()).ToString(_format);
                    SelectionStart = Text.IndexOf(_decimalSeparator);
                    SelectionLength = 0;
                    return true;
                }
            }

            //Случай выделения мышью десятичной части
            if (SelectionStart <= Text.IndexOf(_decimalSeparator) &&
                SelectedText.IndexOf(_decimalSeparator) != -1)
            {
                if (IsDeletingKey(keyData) || char.IsDigit(symbol))
                    return true;
            }

            //Отсеиваем случай удаления при помощи Delete, когда редактирование началось с целой части и достигло
            //границы дробной части: [123].[07] - пастройка редактирования - между цирфами.
            if (keyData == Keys.Delete && SelectionStart == Text.IndexOf(_decimalSeparator))
            {
                SelectionStart = Text.IndexOf(_decimalSeparator) + _decimalSeparator.Length;
                return true;
            }

            //Аналогично предыдущему - но для клавиши Back
            if (keyData == Keys.Back && SelectionStart == Text.IndexOf(_decimalSeparator) + _decimalSeparator.Length)
            {
                SelectionStart = Text.IndexOf(_decimalSeparator);
                return true;
            }

            //Обработка для случаев удаления симвлов - мы уже не работаем с целой частью
            //Если находимся в зоне целой части (меньше 0) то ничего не выполняем - переходим к блоку кода добалвения
            if (DecimalPartLocating() >= 0)
            {
                if (keyData == Keys.Back)
                {
                    // Past the last fractional digit nothing follows the caret, so only the digits
                    // before it are kept.
                    string sTemp = (DecimalPartLocating() < _decimalDigitCount) ? 
                        scDecimalPart.Substring(DecimalPartLocating(), _decimalDigitCount - DecimalPartLocating()) : string.Empty;
                    // Backspace removes the digit before the caret, shifts the digits after it
                    // left and pads with '0' on the right. For example, "1,23" with the caret at
                    // the end gives "1,20".
                    string strJoin = (scDecimalPart.Substring(0, DecimalPartLocating() - 1) + sTemp).PadRight(_decimalDigitCount, '0');
                    SetText(scNumericPart, strJoin);
                    // The caret position is taken from the value saved before SetText, because
                    // replacing base.Text resets the selection.
                    SelectionStart = ssSelectoinStart - 1;
                    return true;
                }
                if (keyData == Keys.Delete)
                {
                    //Если попытались удалять символы за десятичной частью - то не обрабатываем
                    if (DecimalPartLocating() >= _decimalDigitCount)
                        return true;
                    else
                    {
                        // Delete removes the digit after the caret and pulls the later digits
                        // left. A zero fills the freed last place.
                        string strTemp = scDecimalPart.Substring(DecimalPartLocating() + 1, _decimalDigitCount - DecimalPartLocating() - 1);
                        string strJoin = (scDecimalPart.Substring(0, DecimalPartLocating()) + strTemp).PadRight(_decimalDigitCount, '0');
                        SetText(scNumericPart, strJoin);
                        SelectionStart = ssSelectoinStart;
                        return true;
                    }
                }
            }
            else
            {
                //Если нажимаем Back или Delete выбрав допустимый для ввода десятичного числа
                //и если при этом удаляется все - просто присваиваем нули
                if (keyData == Keys.Back || keyData == Keys.Delete)
                {
                    // Deleting the whole integer part, or its only digit, leaves "0" so there is
                    // always a digit before the separator.
                    if ((SelectionStart == 0 && SelectionLength == scNumericPart.Length) || scNumericPart.Length == 1)
                    {
                        SetText("0", scDecimalPart);
                        SelectionStart = Text.IndexOf(_decimalSeparator);
                        return true;
                    }
                    else
                        return false;
                }
                //Если добавить еще один символ целой части при этом имеем уже макс количество символов
                //и если добавление происходит и при этом редактирование происходит не в дробной части
                else if (char.IsDigit(symbol) && scNumericPart.Length + 1 > _numericDigitCount)
                    return true;
                //В результирующей числовой части не должно быть ведущих нулей:
                //если нажимаем на ноль и находимся в начале целой части - то его игнорируем
                else if (symbol == '0' && SelectionStart == 0)
                    return true;
            }

            //Обработка добавления новых символов при помощи кнопок
            if (char.IsDigit(symbol))
            {
                //Случай, когда редактирование производится в дробной части
                if (DecimalPartLocating() >= 0)
                {
                    //Смысла добавлять - нет 
                    if (DecimalPartLocating() >= _decimalDigitCount)
                        return true;

                    // Typing in the fractional part overwrites the digit at the caret and does not
                    // insert one, so the fraction length stays fixed. For example, with "12,34"
                    // and the caret after the comma, typing 5 gives "12,54".
                    string strJoin = scDecimalPart.Substring(0, DecimalPartLocating()) + symbol + scDecimalPart.Substring(DecimalPartLocating() + 1);
                    SetText(scNumericPart, strJoin);
                    SelectionStart = ssSelectoinStart + 1;
                    return true;
                }
                //Случай ввода в целую часть - для получения красивых чисел типа 123 - 123,00
                //Случай, когда имеем 0 и редактируем с начала
                else if (scNumericPart == "0" && SelectionStart == Text.IndexOf(_decimalSeparator))
                {
                    SetText(symbol.ToString(), scDecimalPart);
                    SelectionStart = Text.IndexOf(_decimalSeparator);
                    return true;
                }
            }
            return result;
        }

        /// <summary>
        /// Обработка входящих сообщений Windows
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE)
            {
                IDataObject dataObject = Clipboard.GetDataObject();
                string strValue = dataObject == null ? null : dataObject.GetData(DataFormats.Text) as string;

                //Нетекстовое содержимое буфера не вставляем
                if (strValue == null)
                    return;

                //Пустое значение все портит - надо не обработать это сообщение
                if (_decimalDigitCount == 0 && !Regex.IsMatch(strValue, @"^\d+$"))
                    return;

                if (_decimalDigitCount == 0 && Text.Length - SelectionLength + strValue.Length > _numericDigitCount)
                    return;

                //Если использутся режим с плавающей точкой
                if (_decimalDigitCount != 0)
                {
                    decimal val;
                    // When everything is selected, any text that decimal.TryParse accepts under
                    // the current culture replaces the value and is reformatted. Handling the
                    // message here returns without calling the base paste.
                    if (SelectionLength == Text.Length && decimal.TryParse(strValue, out val))
                    {
                        base.Text = val.ToString(_format);
                        return;
                    }

                    //Выделение мышью десятичной части - вообще - запрещаем вставлять
                    if (SelectionStart <= Text.IndexOf(_decimalSeparator) && SelectedText.IndexOf(_decimalSeparator) != -1)
                        return;

                    //Только цифры
                    if (!Regex.IsMatch(strValue, @"^\d+$"))
                        return;

                    if (SelectionStart <= Text.IndexOf(_decimalSeparator) &&
                        Text.IndexOf(_decimalSeparator) - SelectionLength + strValue.Length > _numericDigitCount)
                        return;

                    // In fractional mode a pasted run of digits is reshaped to the selection
                    // length and replaces the selection, so the text keeps its fixed width. Zeros
                    // pad it when it is shorter and it is cut when it is longer; for example,
                    // pasting "5" over two selected digits pastes "50".
                    if (SelectionStart > Text.IndexOf(_decimalSeparator))
                    {
                        if (SelectionLength == 0)
                            SelectionLength = Math.Min(strValue.Length, Text.Length - SelectionStart);
                        SelectedText = SelectionLength > strValue.Length ?
                            strValue.PadRight(SelectionLength, '0') : strValue.Substring(0, SelectionLength);
                        return;
                    }
                }
            }
            base.WndProc(ref m);
        }
    }
}
