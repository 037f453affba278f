/*
 * Holds one loyalty program's result lines and formats them as slip text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ralraRex.Loyalty
{
    /// <summary>
    /// Итог операции программы лояльности: название программы и строки итога (одна или несколько
    /// операций одной программы).
    /// </summary>
    public class LpTransResult : ILpTransResult
    {
        public LpTransResult(string programName, IEnumerable<string> lines)
        {
            ProgramName = programName;
            // Copies the lines into a new list; a null sequence makes the List constructor throw
            // ArgumentNullException.
            Lines = new List<string>(lines);
        }

        public string ProgramName { get; private set; }

        public List<string> Lines { get; private set; }

        /// <summary>
        /// Puts the header, program name and each line on separate lines, and skips a null or empty
        /// header or footer. The footer gets no trailing newline, so "H", "P", ["a"], "F" gives H,
        /// P, a and F joined by Environment.NewLine.
        /// </summary>
        public string ToSlipCheque(string header, string footer)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(header))
                sb.AppendLine(header);
            sb.AppendLine(ProgramName);
            foreach (string line in Lines)
                sb.AppendLine(line);
            if (!string.IsNullOrEmpty(footer))
                sb.Append(footer);
            return sb.ToString();
        }
    }
}
