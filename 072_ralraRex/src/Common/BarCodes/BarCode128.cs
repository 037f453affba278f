namespace ralraRex.Common.BarCodes
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Text;

    /// <summary>
    /// Converts text into Code 128 barcode-font strings, switching between set B for text and set C
    /// for digit pairs, and appends the checksum and stop character.
    /// </summary>
    public class BarCode128
    {
        private static char[] _unicodeMap = new char[] {
            '‘', '’', '“', '”', '•', '–', '—', '˜', '™', 'š', '›', 'œ', '€'
         };

        /// <summary>
        /// Returns an empty string for empty input or for input holding any character outside
        /// 0x20-0x7E other than 0xC6.
        /// </summary>
        public static string BuildBarCode128b(string chaine)
        {
            string str = "";
            if (Strings.Len(chaine) > 0)
            {
                short len = (short)Strings.Len(chaine);
                short num3 = 1;
                while (num3 <= len)
                {
                    int num4 = Strings.Asc(Strings.Mid(chaine, num3, 1));
                    // Any disallowed character sets num3 to 0, which skips encoding below, so the
                    // method returns "".
                    if (((num4 < 0x20) || (num4 > 0x7e)) && (num4 != 0xc6))
                    {
                        num3 = 0;
                        break;
                    }
                    num3 = (short)(num3 + 1);
                }
                str = "";
                bool flag = true;
                if (num3 > 0)
                {
                    int num8 = 0;
                    short num;
                    num3 = 1;
                    while (num3 <= Strings.Len(chaine))
                    {
                        if (flag)
                        {
                            // Set C pays off only for a run of at least 4 digits at the start or
                            // end of the text, or 6 in the middle, so shorter runs stay in set B.
                            num = Conversions.ToShort(Interaction.IIf(((num3 == 1) || ((num3 + 3) == Strings.Len(chaine))), 4, 6));
                            // After the call, num is negative only when every character in the
                            // window was a digit.
                            TestNumNet(ref num, ref chaine, ref num3);
                            if (num < 0)
                            {
                                if (num3 == 1)
                                {
                                    // The start character chosen depends on whether the text
                                    // begins with digits; in the middle, a switch character is
                                    // appended instead.
                                    str = Conversions.ToString(Strings.Chr(0xcd));
                                }
                                else
                                {
                                    str = str + Strings.Chr(0xc7);
                                }
                                flag = false;
                            }
                            else if (num3 == 1)
                            {
                                str = Conversions.ToString(Strings.Chr(0xcc));
                            }
                        }
                        if (!flag)
                        {
                            num = 2;
                            TestNumNet(ref num, ref chaine, ref num3);
                            if (num < 0)
                            {
                                // Two digits are packed into one symbol. For example "42" gives
                                // value 42, which is stored as character 42+32=74.
                                num = Conversions.ToShort(Math.Round(Conversion.Val(Strings.Mid(chaine, num3, 2))));
                                // Values below 95 are shifted by 32 into printable ASCII, and
                                // higher values by 100, matching the font's layout.
                                num = Conversions.ToShort(Interaction.IIf((num < 0x5f), num + 0x20, num + 100));
                                str = str + Strings.Chr(num);
                                num3 = (short)(num3 + 2);
                            }
                            else
                            {
                                // Fewer than two digits remain, so a switch back to set B is
                                // emitted and the loop continues with single characters.
                                str = str + Strings.Chr(200);
                                flag = true;
                            }
                        }
                        if (flag)
                        {
                            str = str + Strings.Mid(chaine, num3, 1);
                            num3 = (short)(num3 + 1);
                        }
                    }
                    short num9 = (short)Strings.Len(str);
                    num3 = 1;
                    while (num3 <= num9)
                    {
                        checked { num = (short)Strings.Asc(Strings.Mid(str, (int)num3, 1)); }
                        // This undoes the character shift to recover each symbol's value. The
                        // checksum is the start value plus the position-weighted sum of the
                        // values, mod 103.
                        num = Conversions.ToShort(Interaction.IIf((num < 0x7f), num - 0x20, num - 100));
                        if (num3 == 1)
                        {
                            // The first symbol's value is taken as is, because its weight (num3-1)
                            // is 0.
                            num8 = num;
                        }
                        num8 = ((num8 + ((num3 - 1) * num)) % 0x67);
                        num3 = (short)(num3 + 1);
                    }
                    // The checksum value is mapped to a character by the same shift rule, and the
                    // stop character is appended after it.
                    checked { num8 = Conversions.ToInteger(Interaction.IIf((num8 < 0x5f), num8 + 0x20, num8 + 100)); return (str + Strings.Chr(num8) + Strings.Chr(0xce)); }
                }
            }
            return str;
        }

        /// <summary>
        /// Re-maps the characters above 0x7E produced by BuildBarCode128b, using their Windows-1251
        /// byte values, into the font's Unicode characters.
        /// </summary>
        public static string BuildBarCode128Win(string chain)
        {
            string str = BuildBarCode128b(chain);
            Encoding encoding = Encoding.GetEncoding(0x4e3);
            string str2 = "";
            foreach (char ch in str)
            {
                byte num2 = encoding.GetBytes(ch.ToString())[0];
                if (num2 <= 0x7e)
                {
                    str2 = str2 + ch;
                }
                else
                {
                    // Only bytes 0xC3-0xCF have an entry in _unicodeMap; any other high byte
                    // throws.
                    if ((num2 < 0xc3) || (num2 > 0xcf))
                    {
                        throw new ArgumentException("Ошибка при преобразовании бар-кодов из Code128 в Code128Win (Unicode). Встретился недопустимый символ!");
                    }
                    str2 = str2 + _unicodeMap[num2 - 0xc3];
                }
            }
            return str2;
        }

        /// <summary>
        /// Scans backwards from position i+mini-1 while the characters are digits; mini ends below
        /// 0 only if the whole window was digits.
        /// </summary>
        private static void TestNumNet(ref short mini, ref string chaine, ref short i)
        {
            checked { mini = (short)(mini - 1); }
            // If the window would run past the end of the text, mini stays non-negative, which
            // means "not enough digits".
            if (i + mini <= Strings.Len(chaine))
            {
                while (mini >= 0)
                {
                    checked { if ((Strings.Asc(Strings.Mid(chaine, i + mini, 1)) < 0x30) || (Strings.Asc(Strings.Mid(chaine, i + mini, 1)) > 0x39)) { break; } }
                    mini = (short)(mini - 1);
                }
            }
        }
    }
}
