using System.Text;
using System.Windows.Forms;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Собирает символы, которые сканер штрихкодов (в режиме эмуляции клавиатуры) передаёт
    /// нажатиями клавиш. Символ берётся по коду клавиши, а не по введённому тексту, поэтому
    /// буфер не зависит от раскладки клавиатуры (русская раскладка не портит штрихкод).
    /// </summary>
    public class KeyboardScannerProcessor
    {
        private readonly bool _caseSensitive;
        private readonly StringBuilder _buffer = new StringBuilder();

        /// <param name="caseSensitive">true - регистр буквы берётся по Shift; false - буквы
        /// всегда заглавные</param>
        public KeyboardScannerProcessor(bool caseSensitive)
        {
            _caseSensitive = caseSensitive;
        }

        /// <summary>
        /// Символы, собранные с последней очистки.
        /// </summary>
        public string Buffer
        {
            get { return _buffer.ToString(); }
        }

        public void EmptyBuffer()
        {
            _buffer.Length = 0;
        }

        /// <summary>
        /// Обработать нажатие (KeyEventArgs.KeyData): символьная клавиша добавляется в буфер,
        /// Backspace убирает последний символ, прочие клавиши и сочетания с Ctrl/Alt пропускаются.
        /// </summary>
        public void ProcessKey(Keys keyData)
        {
            if ((keyData & (Keys.Control | Keys.Alt)) != 0)
                return;
            Keys key = keyData & Keys.KeyCode;
            if (key == Keys.Back)
            {
                if (_buffer.Length > 0)
                    _buffer.Length--;
                return;
            }
            char? c = KeyToChar(key, (keyData & Keys.Shift) != 0);
            if (c.HasValue)
                _buffer.Append(c.Value);
        }

        private char? KeyToChar(Keys key, bool shift)
        {
            if (key >= Keys.A && key <= Keys.Z)
            {
                char letter = (char)('A' + (key - Keys.A));
                return _caseSensitive && !shift ? char.ToLowerInvariant(letter) : letter;
            }
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                return (char)('0' + (key - Keys.NumPad0));
            if (key >= Keys.D0 && key <= Keys.D9)
                return shift ? ")!@#$%^&*("[key - Keys.D0] : (char)('0' + (key - Keys.D0));
            switch (key)
            {
                case Keys.Space: return ' ';
                case Keys.OemMinus: return shift ? '_' : '-';
                case Keys.Oemplus: return shift ? '+' : '=';
                case Keys.Oemcomma: return shift ? '<' : ',';
                case Keys.OemPeriod: return shift ? '>' : '.';
                case Keys.OemQuestion: return shift ? '?' : '/';
                case Keys.OemSemicolon: return shift ? ':' : ';';
                case Keys.OemQuotes: return shift ? '"' : '\'';
                case Keys.OemOpenBrackets: return shift ? '{' : '[';
                case Keys.OemCloseBrackets: return shift ? '}' : ']';
                case Keys.OemPipe: return shift ? '|' : '\\';
                case Keys.Oemtilde: return shift ? '~' : '`';
                case Keys.Add: return '+';
                case Keys.Subtract: return '-';
                case Keys.Multiply: return '*';
                case Keys.Divide: return '/';
                case Keys.Decimal: return '.';
                default: return null;
            }
        }

        /// <summary>
        /// При включённом Caps Lock меняет регистр введённой буквы обратно, чтобы текст сканера
        /// попал в поле в том регистре, в каком он передан.
        /// </summary>
        public static void SupressCapsLock(KeyPressEventArgs e)
        {
            if (!char.IsLetter(e.KeyChar) || !Control.IsKeyLocked(Keys.CapsLock))
                return;
            e.KeyChar = char.IsUpper(e.KeyChar) ? char.ToLower(e.KeyChar) : char.ToUpper(e.KeyChar);
        }
    }
}
