/*
 * Converts text character by character between two 32-character tables: the character at index i
 * in one table becomes the character at index i in the other.
 */
namespace ralraRex.Dictionary.Client.MKB10
{
    public static class Translit
    {
        /// <summary>
        /// The two tables must stay the same length and aligned, because a character's position in
        /// one table is used directly as an index into the other.
        /// </summary>
        const string _CyrylicSymbol = @"йцукенгшщзхъфывапролджэячсмитьбю";
        const string _LatinSymbol = @"qwertyuiop[]asdfghjkl;'zxcvbnm,.";

        public static string ToLatin(string text)
        {
            // The input is lowercased first, so uppercase letters map as well; a null text throws
            // here.
            char[] charText = text.ToLower().ToCharArray();
            string latinText = string.Empty;

            foreach (char ch in charText)
            {
                // Example: 'й' is at index 0 and becomes 'q'; a digit is in neither table and is
                // copied through unchanged.
                int i = _CyrylicSymbol.IndexOf(ch);
                if (i != -1)
                {
                    char[] result = _LatinSymbol.Substring(i, 1).ToCharArray();
                    char latchar = result[0];
                    latinText = latinText + latchar;
                    continue;
                }
                latinText = latinText + ch;
            }
            return latinText;
        }

        public static string ToCyrylic(string text)
        {
            char[] charText = text.ToLower().ToCharArray();
            string latinText = string.Empty;

            foreach (char ch in charText)
            {
                // Reverse lookup: 'q' at index 0 yields 'й'. Characters outside the table, such as
                // digits, pass through lowercased.
                int i = _LatinSymbol.IndexOf(ch);
                if (i != -1)
                {
                    char[] result = _CyrylicSymbol.Substring(i, 1).ToCharArray();
                    char latchar = result[0];
                    latinText = latinText + latchar;
                    continue;
                }
                latinText = latinText + ch;
            }
            return latinText;
        }

    }
}
