using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Коэффициент фасовки товара: часть упаковки NUMERATOR/DENOMINATOR (например, 1/10 — одна
    /// пластина из десяти).
    /// </summary>
    public class ARM_SCALING_RATIO
    {
        public long ID_SCALING_RATIO { get; set; }

        public long ID_GOODS { get; set; }

        public int NUMERATOR { get; set; }

        public int DENOMINATOR { get; set; }

        /// <summary>Название единицы (например, "пластина").</summary>
        public string NAME { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(NAME) ? string.Format("{0}/{1}", NUMERATOR, DENOMINATOR) : NAME;
        }
    }
}
