/*
 * Keeps the text a caller assigns unchanged in _text and shows a cased copy on the underlying
 * Label. The Text and CharacterCasing setters both recompute base.Text through ApplyCasing, so
 * changing either one updates the display at once.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.ARMCommon.Controls
{
    /// <summary>
    /// Надпись рабочего места кассира: по умолчанию показывает текст прописными буквами
    /// (CharacterCasing), сам текст хранится как задан.
    /// </summary>
    public class ARMLabel : Label
    {
        private CharacterCasing _characterCasing = CharacterCasing.Upper;
        private string _text = string.Empty;

        /// <summary>
        /// Matches the field initializer, so the designer does not serialize the Upper default.
        /// </summary>
        [DefaultValue(CharacterCasing.Upper)]
        public CharacterCasing CharacterCasing
        {
            get { return _characterCasing; }
            set
            {
                _characterCasing = value;
                base.Text = ApplyCasing(_text);
            }
        }

        public override string Text
        {
            get { return _text; }
            set
            {
                // Null is stored as an empty string, so ApplyCasing never receives null.
                _text = value ?? string.Empty;
                base.Text = ApplyCasing(_text);
            }
        }

        private string ApplyCasing(string text)
        {
            switch (_characterCasing)
            {
                case CharacterCasing.Upper:
                    // ToUpper follows the current culture.
                    return text.ToUpper();
                case CharacterCasing.Lower:
                    return text.ToLower();
                default:
                    return text;
            }
        }
    }
}
