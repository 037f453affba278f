/*
 * Builds RTF text for message windows. Each Append writes one group with the pending style, size
 * and color and then resets them, so formatting set through the chained setters covers exactly one
 * piece of text. Colors are collected into a list as they are used. ToString wraps the body with a
 * header, one font and a color table built from that list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace ralraRex.CommonEx.RTF
{
    /// <summary>
    /// Построитель текста RTF для окон сообщений: FontStyle/FontSize/ForeColor задают оформление
    /// следующего Append/AppendLine, после него оформление возвращается к обычному.
    /// ToString() отдаёт документ RTF целиком.
    /// </summary>
    public class RTFBuilder : IDisposable
    {
        private const float DefaultFontSize = 10f;

        private readonly StringBuilder body = new StringBuilder();

        private readonly List<Color> colors = new List<Color>();

        private FontStyle fontStyle = System.Drawing.FontStyle.Regular;

        private float fontSize = DefaultFontSize;

        private Color? foreColor;

        public RTFBuilder FontStyle(FontStyle style)
        {
            fontStyle = style;
            return this;
        }

        public RTFBuilder FontSize(float size)
        {
            fontSize = size;
            return this;
        }

        public RTFBuilder ForeColor(Color color)
        {
            foreColor = color;
            return this;
        }

        public RTFBuilder Append(string text)
        {
            body.Append('{');
            if ((fontStyle & System.Drawing.FontStyle.Bold) != 0) body.Append(@"\b");
            if ((fontStyle & System.Drawing.FontStyle.Italic) != 0) body.Append(@"\i");
            if ((fontStyle & System.Drawing.FontStyle.Underline) != 0) body.Append(@"\ul");
            if ((fontStyle & System.Drawing.FontStyle.Strikeout) != 0) body.Append(@"\strike");
            // RTF font sizes are in half-points: 10f gives \fs20, and 10.25f gives 20.5, which
            // Math.Round rounds to even, giving \fs20.
            body.Append(@"\fs").Append(((int)Math.Round(fontSize * 2)).ToString(CultureInfo.InvariantCulture));
            if (foreColor.HasValue)
            {
                // Each distinct color enters the table once; later uses reuse its index.
                int index = colors.IndexOf(foreColor.Value);
                if (index < 0)
                {
                    colors.Add(foreColor.Value);
                    index = colors.Count - 1;
                }
                // Цвет 0 таблицы цветов — цвет по умолчанию, свои начинаются с 1.
                body.Append(@"\cf").Append(index + 1);
            }
            body.Append(' ');
            Escape(text ?? string.Empty);
            body.Append('}');
            // This reset is what limits each setter call to the next Append only.
            fontStyle = System.Drawing.FontStyle.Regular;
            fontSize = DefaultFontSize;
            foreColor = null;
            return this;
        }

        public RTFBuilder AppendLine(string text)
        {
            Append(text);
            // \par ends the paragraph; the newline after it only breaks the RTF source.
            body.Append(@"\par").AppendLine();
            return this;
        }

        private void Escape(string text)
        {
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}')
                    body.Append('\\').Append(c);
                else if (c == '\n')
                    body.Append(@"\line ");
                else if (c == '\r')
                    continue;
                else if (c > 127)
                    body.Append(@"\u").Append(((int)(short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
                else
                    body.Append(c);
            }
        }

        public override string ToString()
        {
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg1251\deff0{\fonttbl{\f0\fnil Microsoft Sans Serif;}}");
            // The empty entry before the first semicolon is the default color, which is why Append
            // adds 1 to the list index.
            rtf.Append(@"{\colortbl ;");
            foreach (Color color in colors)
                rtf.AppendFormat(@"\red{0}\green{1}\blue{2};", color.R, color.G, color.B);
            rtf.Append('}').AppendLine();
            rtf.Append(body);
            rtf.Append('}');
            return rtf.ToString();
        }

        public void Dispose()
        {
            // After Dispose, ToString returns a header with an empty body and an empty color
            // table.
            body.Clear();
            colors.Clear();
        }
    }
}
