// Stand-in for InputSimulator's KeyboardSimulator: types a key with its modifiers into the focused control
// of this application, through SendKeys.
using System.Windows.Forms;

namespace WindowsInput
{
    public class KeyboardSimulator
    {
        public void SendKey(int keyValue, Keys modifiers)
        {
            string token = Token((Keys)keyValue & Keys.KeyCode);
            if (token == null)
                return;
            if ((modifiers & Keys.Shift) != 0) token = "+" + token;
            if ((modifiers & Keys.Control) != 0) token = "^" + token;
            if ((modifiers & Keys.Alt) != 0) token = "%" + token;
            SendKeys.SendWait(token);
        }

        // The SendKeys text of a key: its character (SendKeys' own signs in braces) or its name in braces.
        private static string Token(Keys key)
        {
            char c;
            if (key >= Keys.A && key <= Keys.Z) c = (char)('a' + (key - Keys.A));
            else if (key >= Keys.D0 && key <= Keys.D9) c = (char)('0' + (key - Keys.D0));
            else if (key >= Keys.NumPad0 && key <= Keys.NumPad9) c = (char)('0' + (key - Keys.NumPad0));
            else if (key >= Keys.F1 && key <= Keys.F16) return "{F" + (key - Keys.F1 + 1) + "}";
            else
                switch (key)
                {
                    case Keys.Space: c = ' '; break;
                    case Keys.OemMinus: case Keys.Subtract: c = '-'; break;
                    case Keys.Oemplus: c = '='; break;
                    case Keys.Add: c = '+'; break;
                    case Keys.Multiply: c = '*'; break;
                    case Keys.Divide: case Keys.OemQuestion: c = '/'; break;
                    case Keys.OemPeriod: case Keys.Decimal: c = '.'; break;
                    case Keys.Oemcomma: c = ','; break;
                    case Keys.OemSemicolon: c = ';'; break;
                    case Keys.OemQuotes: c = '\''; break;
                    case Keys.OemOpenBrackets: c = '['; break;
                    case Keys.OemCloseBrackets: c = ']'; break;
                    case Keys.OemPipe: case Keys.OemBackslash: c = '\\'; break;
                    case Keys.Oemtilde: c = '`'; break;
                    case Keys.Enter: return "{ENTER}";
                    case Keys.Tab: return "{TAB}";
                    case Keys.Back: return "{BACKSPACE}";
                    case Keys.Escape: return "{ESC}";
                    case Keys.Delete: return "{DELETE}";
                    default: return null;
                }
            return "+^%~()[]{}".IndexOf(c) >= 0 ? "{" + c + "}" : c.ToString();
        }
    }
}
