/*
 * Two sets of rounding to a step size: down, up and nearest. In the legacy set, RoundUp and
 * RoundMath are derived from RoundDown. In the current set, all three go through one private Round
 * that divides by the step, adjusts, truncates or rounds away from zero, and multiplies back.
 */
using System;
using System.Data.SqlTypes;

namespace ralraRex.Pricing.Compilation
{
    /// <summary> "Old school" rounding methods. </summary>
    public static class LegacyRoundingMethods
    {
        public static decimal RoundMath(decimal price, decimal prec)
        {
            decimal roundDown = RoundDown(price, prec);
            decimal roundUp = RoundUp(price, prec);
            // Ties go up. For example, with price 1.05 and step 0.1, RoundDown gives 1.0 and
            // RoundUp gives 1.1; both distances are 0.05, so the result is 1.1.
            return price - roundDown >= roundUp - price ? roundUp : roundDown;
        }
        
        public static decimal RoundDown(decimal price, decimal prec)
        {
            decimal precision;
            if (prec == 0.01m)
            {
                precision = 0.01m;
            }
            else
            {
                // Any step other than 0.01 is first rounded to one decimal place to form the grid
                // used below.
                precision = SqlDecimal.Round(prec, 1).Value;
            }
            // Dividing x by x squared gives 1/x, turning the step into a multiplier; for example,
            // 0.1 becomes 10.
            precision /= precision * precision;
            decimal wholeVal = Decimal.Truncate(price * precision) / precision;
            decimal diff = price - wholeVal;
            decimal result = price - diff;
            // Adds one step back when the remainder below the grid is at least prec, which can
            // only happen when prec is finer than the grid it was rounded to.
            if (diff >= prec)
                result += prec;
            return result;
        }
        
        public static decimal RoundUp(decimal price, decimal prec)
        {
            // Exact multiples come back unchanged; any other price goes one step above RoundDown.
            if (price == LegacyRoundingMethods.RoundDown(price, prec))
            {
                return price;
            }
            return LegacyRoundingMethods.RoundDown(price, prec) + prec;
        }
    }
    
    public static class RoundingMethods
    {
        private enum RoundingType
        { 
            RoundingDown,
            RoundingUp,
            RoundingMath,
        }

        public static decimal RoundMath(decimal numberToRound, decimal precision)
        {
            return Round(numberToRound, precision, RoundingType.RoundingMath);
        }
        
        public static decimal RoundUp(decimal numberToRound, decimal precision)
        {
            return Round(numberToRound, precision, RoundingType.RoundingUp);
        }

        public static decimal RoundDown(decimal numberToRound, decimal precision)
        {
            return Round(numberToRound, precision, RoundingType.RoundingDown);
        }

        private static decimal Round(decimal numberToRound, decimal precision, RoundingType roundingType)
        {
            // Exact multiples are returned as they are; a zero precision throws
            // DivideByZeroException here.
            if (numberToRound % precision == 0) return numberToRound;

            numberToRound /= precision;
            // For rounding up, one unit is added before truncation; for example, 2.3 with step 1
            // becomes 3.3, which truncates to 3.
            numberToRound = (roundingType == RoundingType.RoundingUp ? ++numberToRound : numberToRound);
            // With price 1.05 and step 0.1, the quotient 10.5 rounds away from zero to 11, giving
            // 1.1.
            numberToRound = (roundingType == RoundingType.RoundingMath
                                 ? Math.Round(numberToRound, MidpointRounding.AwayFromZero)
                                 : Decimal.Truncate(numberToRound));
            numberToRound *= precision;
            
            return numberToRound;
        }
    }
}
