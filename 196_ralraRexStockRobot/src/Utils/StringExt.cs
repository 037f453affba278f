namespace ralraRex.StockRobot.Utils
{
    using System;
    using System.Collections.Generic;

    public static class StringExt
    {
        /// <summary>
        /// The first position in text where any of the values starts; -1 when none occurs.
        /// </summary>
        public static int IndexOfAny(string text, IEnumerable<string> values, StringComparison comparison)
        {
            var first = -1;
            foreach (var value in values)
            {
                var index = text.IndexOf(value, comparison);
                if (index >= 0 && (first < 0 || index < first))
                {
                    first = index;
                }
            }

            return first;
        }
    }
}
