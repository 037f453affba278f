/*
 * Encodes text as a Code 128 character string and can remap that string through a single-byte code
 * page. BuildBarCode128b first checks every character. It then walks the text once, using set B
 * for single characters and set C for runs of digits packed two per symbol, and writes start and
 * switch characters as it goes. Last, it computes the modulo-103 check symbol over the built
 * string and appends it with the stop character. TestNumNet is its helper for spotting digit runs.
 * BuildBarCode128Win runs that output through a code page and swaps high bytes for the characters
 * in _unicodeMap.
 */
namespace ralraRex.Common.BarCodes
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Text;

    public class BarCode128
    {
        /// <summary>
        /// Thirteen replacement characters indexed by byte value minus 0xc3, covering bytes 0xc3
        /// through 0xcf in order.
        /// </summary>
        private static char[] _unicodeMap = new char[] {
            '‘', '’', '“', '”', '•', '–', '—', '˜', '™', 'š', '›', 'œ', '€'
         };

        /// <summary>
        /// Returns "" for empty input. Otherwise it returns the start symbol, the data symbols, the
        /// check symbol and the stop symbol 0xce.
        /// </summary>
        public static string BuildBarCode128b(string chaine)
        {
            string str = "";
            if (Strings.Len(chaine) > 0)
            {
                short len = (short)Strings.Len(chaine);
                short pos = 1;
                while (pos <= len)
                {
                    int charCode = Strings.Asc(Strings.Mid(chaine, pos, 1));
                    // Any disallowed character sets pos to 0, which skips encoding below, so the
                    // method returns "".
                    if (((charCode < 0x20) || (charCode > 0x7e)) && (charCode != 0xc6))
                    {
                        pos = 0;
                        break;
                    }
                    pos = (short)(pos + 1);
                }
                str = "";
                bool inSetB = true;
                if (pos > 0)
                {
                    int checksum = 0;
                    short num;
                    pos = 1;
                    while (pos <= Strings.Len(chaine))
                    {
                        if (inSetB)
                        {
                            // Set C needs a run of 4 digits at the very start or when exactly four
                            // characters remain (pos + 3 equals the length), and 6 anywhere else.
                            // TestNumNet reports a full run by leaving num negative.
                            num = Conversions.ToShort(Interaction.IIf(((pos == 1) || ((pos + 3) == Strings.Len(chaine))), 4, 6));
                            TestNumNet(ref num, ref chaine, ref pos);
                            if (num < 0)
                            {
                                // The first position in set C opens with start character 0xcd. A
                                // later switch appends character 0xc7 instead.
                                if (pos == 1)
                                {
                                    str = Conversions.ToString(Strings.Chr(0xcd));
                                }
                                else
                                {
                                    str = str + Strings.Chr(0xc7);
                                }
                                inSetB = false;
                            }
                            else if (pos == 1)
                            {
                                // Otherwise the text opens with set B's start character 0xcc.
                                str = Conversions.ToString(Strings.Chr(0xcc));
                            }
                        }
                        if (!inSetB)
                        {
                            // In set C each step needs the next two characters to be digits. If
                            // they are not, character 200 returns to set B and the same position
                            // is written as a plain character below. For example, with "12345" the
                            // pairs 12 and 34 are packed and "5" follows a switch back to B.
                            num = 2;
                            TestNumNet(ref num, ref chaine, ref pos);
                            if (num < 0)
                            {
                                num = Conversions.ToShort(Math.Round(Conversion.Val(Strings.Mid(chaine, pos, 2))));
                                // Pair values 0 to 94 are stored as value+32, and 95 to 99 as
                                // value+100. For example, "12" becomes 44 (',') and "97" becomes
                                // 197.
                                num = Conversions.ToShort(Interaction.IIf((num < 0x5f), num + 0x20, num + 100));
                                str = str + Strings.Chr(num);
                                pos = (short)(pos + 2);
                            }
                            else
                            {
                                str = str + Strings.Chr(200);
                                inSetB = true;
                            }
                        }
                        if (inSetB)
                        {
                            str = str + Strings.Mid(chaine, pos, 1);
                            pos = (short)(pos + 1);
                        }
                    }
                    short symbolCount = (short)Strings.Len(str);
                    pos = 1;
                    while (pos <= symbolCount)
                    {
                        checked { num = (short)Strings.Asc(Strings.Mid(str, (int)pos, 1)); }
                        // Reverses the mapping: codes below 127 lose 32 and higher ones lose 100,
                        // so 0xcd counts as 105 and 0xc7 as 99.
                        num = Conversions.ToShort(Interaction.IIf((num < 0x7f), num - 0x20, num - 100));
                        if (pos == 1)
                        {
                            // The first symbol's value is taken as is, because its weight (pos-1)
                            // is 0.
                            checksum = num;
                        }
                        // Weighted sum modulo 103, reduced at each step. For "1234" (0xcd, ',',
                        // 'B'): 105, then (105 + 1*12) % 103 = 14, then 14 + 2*34 = 82.
                        checksum = ((checksum + ((pos - 1) * num)) % 0x67);
                        pos = (short)(pos + 1);
                    }
                    // The checksum is mapped back to a character the same way as pair values, so
                    // 82 becomes 'r', followed by stop character 0xce.
                    checked { checksum = Conversions.ToInteger(Interaction.IIf((checksum < 0x5f), checksum + 0x20, checksum + 100)); return (str + Strings.Chr(checksum) + Strings.Chr(0xce)); }
                }
            }
            return str;
        }

        /// <summary>
        /// A character whose byte in code page 0x4e3 is at most 0x7e passes through. Bytes 0xc3 to
        /// 0xcf are replaced through _unicodeMap, and any other byte throws ArgumentException.
        /// </summary>
        public static string BuildBarCode128Win(string chain)
        {
            string str = BuildBarCode128b(chain);
            Encoding encoding = Encoding.GetEncoding(0x4e3);
            string result = "";
            foreach (char ch in str)
            {
                // Only the first encoded byte of each character is examined.
                byte byteValue = encoding.GetBytes(ch.ToString())[0];
                if (byteValue <= 0x7e)
                {
                    result = result + ch;
                }
                else
                {
                    if ((byteValue < 0xc3) || (byteValue > 0xcf))
                    {
                        throw new ArgumentException("Ошибка при преобразовании бар-кодов из Code128 в Code128Win (Unicode). Встретился недопустимый символ!");
                    }
                    result = result + _unicodeMap[byteValue - 0xc3];
                }
            }
            return result;
        }

        /// <summary>
        /// Checks whether the mini characters starting at position i are all digits, scanning from
        /// the last one back. On success mini ends at -1. At a non-digit it stops at that offset (0
        /// or more). If the run would pass the end of chaine, it keeps its reduced starting value.
        /// Only mini is changed.
        /// </summary>
        private static void TestNumNet(ref short mini, ref string chaine, ref short i)
        {
            checked { mini = (short)(mini - 1); }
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
