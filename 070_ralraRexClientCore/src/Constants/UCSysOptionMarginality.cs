/*
 * Labels an integer/colour pair list for margin values and checks that each value is a whole
 * number, unique, and from 1 to 6.
 */
using ralraRex.Dictionary.BusinessObjects;
using System;
using System.Collections.Generic;

namespace ralraRex.Client.Core.Constants
{
    public class UCSysOptionMarginality : UCSysOptionIntColorPairList
    {
        protected override string ValueLabel => "Маржинальность";
        protected override string ColorLabel => "Цвет";

        /// <summary>
        /// Every pair is checked without stopping early, so only the last error found is returned;
        /// null means all pairs passed.
        /// </summary>
        protected override Exception ValidateForm()
        {
            Exception ex = null;
            HashSet<int> marginSet = new HashSet<int>();
            foreach (INT_COLOR_PAIR colorPair in pairList)
            {
                int margin = 0;
                bool res = int.TryParse(colorPair.Value.ToString(),out margin);
                if(!res)
                    ex = new Exception("Значения маржинальности должны быть целыми");
                margin = (int)colorPair.Value;
                // A repeated value, e.g. two pairs of 3, fails on its second occurrence.
                if (marginSet.Contains(margin))
                    ex = new Exception("Значения маржинальности должны быть уникальными");
                marginSet.Add(margin);
                if (margin < 1 || margin > 6)
                    ex = new Exception("Значения маржинальности должны быть от 1 до 6 включительно");
            }

            return ex;
        }
    }
}
