/*
 * Static helpers over the scaling ratios (units) of one goods item, compared through ScalingValue.
 * Lists come from SCALING_RATIO_DALC.ListByGoodsId and are searched, filtered or sorted in memory.
 * Sorting reorders the caller's list in place, and the derived-unit and quantity lookups build on
 * that sort to step to smaller units. The remaining methods convert whole quantities between two
 * units.
 */
using System;
using System.Collections;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Common;

namespace ralraRex.Server.Core.ScalingRatio
{
    public class SCALING_RATIO_UTILS
    {
        public SCALING_RATIO_UTILS() { }

        public static IList GetScalingRatiosByGoodsID(Int64 goodsId)
        {
            SCALING_RATIO_DALC dalc = new SCALING_RATIO_DALC();
            IList lstRatios = dalc.ListByGoodsId(goodsId);
            return lstRatios;
        }

        /// <summary>
        /// Picks the first ratio whose NUMERATOR and DENOMINATOR are both 1, or null for an empty
        /// list or when none matches.
        /// </summary>
        public static SCALING_RATIO GetBaseScalingRatio(IList lstScalingRatios)
        {
            if (lstScalingRatios == null || lstScalingRatios.Count == 0)
            {
                return null;
            }

            foreach (SCALING_RATIO scalingRatio in lstScalingRatios)
            {
                if (scalingRatio.NUMERATOR == 1 && scalingRatio.DENOMINATOR == 1)
                {
                    return scalingRatio;
                }
            }

            return null;
        }

        // Отбирает все существующие в наборе единицы измерения,
        // значение которых выше, чем значение исходной единицы.
        // В число возвращаемых единиц входит и переданная единица измерения
        public static IList GetGreaterScalingRatios(IList lstScalingRatios, SCALING_RATIO currentScalingRatio)
        {
            if (lstScalingRatios == null || lstScalingRatios.Count == 0)
            {
                return null;
            }

            IList lstResScalingRatios = new ArrayList(); 

            // Keeps input order and includes ratios equal to the current one, so the current unit
            // itself is returned when it is in the list.
            foreach (SCALING_RATIO scalingRatio in lstScalingRatios)
            {
                if (scalingRatio.ScalingValue >= currentScalingRatio.ScalingValue)
                {
                    lstResScalingRatios.Add(scalingRatio);
                }
            }

            return lstResScalingRatios;
        }

        public static SCALING_RATIO GetScalingRatioLocallyById(IList lstScalingRatios, Int64 scalingRatioId)
        {
            if (lstScalingRatios == null || lstScalingRatios.Count == 0)
            {
                return null;
            }

            foreach (SCALING_RATIO scalingRatio in lstScalingRatios)
            {
                if (scalingRatio.ID_SCALING_RATIO == scalingRatioId)
                {
                    return scalingRatio;
                }
            }

            return null;
        }


        #region COMPLEX BUBBLE SORT
        /// <summary>
        /// A bubble sort by ScalingValue that swaps inside the given list and returns that same
        /// instance; passes repeat until one makes no swap. For values 10, 1, 0.1 the first pass
        /// gives 1, 0.1, 10, the second gives 0.1, 1, 10, and the third stops.
        /// </summary>
        public static IList SortScalingRatiosAscending(IList lstScalingRatios)
        {
            if (lstScalingRatios == null || lstScalingRatios.Count == 0)
            {
                return null;
            }
            else if (lstScalingRatios.Count == 1)
            {
                return lstScalingRatios;
            }

            bool wasSwitched = false;

            do
            {
                wasSwitched = false; 
                for (int i = 0; i < lstScalingRatios.Count - 1; i++)
                {
                    SCALING_RATIO scalingRatio1 = lstScalingRatios[i] as SCALING_RATIO;
                    SCALING_RATIO scalingRatio2 = lstScalingRatios[i + 1] as SCALING_RATIO;

                    // An element that is not a SCALING_RATIO is logged as an error and the method
                    // returns null, leaving in place any swaps already made.
                    if (scalingRatio1 == null || scalingRatio2 == null)
                    {
                        Logger.Error("Некорректное содержимое списка единиц измерения",
                            new Exception("Некорректный список IList"));
                        return null;
                    }

                    if (scalingRatio1.ScalingValue > scalingRatio2.ScalingValue)
                    {
                        lstScalingRatios[i] = scalingRatio2;
                        lstScalingRatios[i + 1] = scalingRatio1; 
                        wasSwitched = true; 
                    }
                }
            } while (wasSwitched);

            return lstScalingRatios; 
        } 

        /// <summary>
        /// Returns the unit just below the given one in ScalingValue order. With values 0.1, 1, 10
        /// and the 10 unit, it returns the 1 unit. The smallest unit, or a unit whose id is not in
        /// the list, gives null.
        /// </summary>
        public static SCALING_RATIO GetDerivedScalingRatioLocally(IList lstScalingRatios, SCALING_RATIO scalingRatio)
        {
            lstScalingRatios = SortScalingRatiosAscending(lstScalingRatios); 

            if (lstScalingRatios == null)
            {
                return null;
            }

            for (int i = 1; i < lstScalingRatios.Count; i++)
            {
                if ((lstScalingRatios[i] as SCALING_RATIO).ID_SCALING_RATIO == scalingRatio.ID_SCALING_RATIO)
                {
                    return (lstScalingRatios[i - 1] as SCALING_RATIO);
                }
            }

            return null; 
        }

        #endregion // COMPLEX BUBBLE SORT

        /// <summary>
        /// Example: 3 of a 10 unit converted into a 1 unit gives 30. Math.Round rounds halves to
        /// even, so 5 of a 1 unit into a 10 unit gives 0.5, which becomes 0.
        /// </summary>
        public static int ConvertToAnotherScalingRatio(SCALING_RATIO newScalingRatio,
            SCALING_RATIO oldScalingRatio, int quantity)
        {
            double newQuantity = (quantity * oldScalingRatio.ScalingValue) / newScalingRatio.ScalingValue;
            int resValue = (int) Math.Round(newQuantity);
            return resValue; 
        }

        /// <summary>
        /// Rounds up so that enough larger units are opened to cover the need. For 25 of a 1 unit
        /// against a 10 unit, 2.5 becomes 3. The guard returns 0 for missing ratios, a quantity of
        /// zero or less, or a "greater" unit that is smaller.
        /// </summary>
        public static int CalculateRequirementForDisassembling(SCALING_RATIO greaterScalingRatio,
            SCALING_RATIO smallerScalingRatio, int quantity)
        {
            if ((greaterScalingRatio == null) || (smallerScalingRatio == null) || 
                (quantity <= 0) || (greaterScalingRatio.ScalingValue < smallerScalingRatio.ScalingValue))
            {
                return 0; 
            }

            int resValue = (int)Math.Ceiling((quantity * smallerScalingRatio.ScalingValue) 
                / greaterScalingRatio.ScalingValue); 

            return resValue; 
        }

        /// <summary>
        /// Returns the unit with ScalingValue 1 when the quantity is whole. Otherwise it tries the
        /// fractional part against that unit and then each smaller unit, returning the first that
        /// divides the fraction to within 0.005.
        /// </summary>
        public static SCALING_RATIO GetScalingRatioByQuantityInBaseValue(long goodsId, double quantity)
        {
            if (goodsId <= 0 || quantity <= 0)
            {
                return null;
            }

            IList lstScalingRatios = GetScalingRatiosByGoodsID(goodsId);
            IList lstSortedScalingRatios = SortScalingRatiosAscending(lstScalingRatios);

            if (lstSortedScalingRatios == null)
            {
                return null;
            }

            SCALING_RATIO baseScalingRatio = null;
            // The loop has no break, so the last unit with value 1 is kept. If there is none,
            // IndexOf returns -1 and the loop below never runs.
            foreach (SCALING_RATIO scalingRatio in lstSortedScalingRatios)
            {
                if (scalingRatio.ScalingValue == 1)
                {
                    baseScalingRatio = scalingRatio;
                }
            }

            // Rounding to the nearest whole number can make the remainder negative: 2.7 gives
            // -0.3, while 2.5 rounds to 2 and gives 0.5.
            double remainder = Math.Round((quantity - Math.Round(quantity, 0)), 3);

            if (remainder == 0)
            {
                return baseScalingRatio;
            }
            
            // With units 0.1, 0.5 and 1 and a quantity of 2.5, the 1 unit gives 0.5 and is
            // skipped; the 0.5 unit then gives exactly 1 and is returned.
            for (int i = lstSortedScalingRatios.IndexOf(baseScalingRatio); i >= 0; i--)
            {
                SCALING_RATIO tmpRatio = lstSortedScalingRatios[i] as SCALING_RATIO;
                
                if (tmpRatio == null)
                {
                    return null;
                }

                double tmpQuantity = remainder / tmpRatio.ScalingValue;
                if ((Math.Abs(tmpQuantity - Math.Round(tmpQuantity, 0))) < 0.005)
                {
                    return tmpRatio;
                }
            }

            return null;
        }

    }
}
