/*
 * Holds a scaling ratio as a cloneable value: its id, display name, unit id, and an integer
 * numerator and denominator, all exposed as DataProperty properties. It can be built empty, copied
 * from a SCALING_RATIO, or built from explicit values.
 */
using System;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Invoice.BusinessObjects
{
    public class ScalingRatio : ICloneable
    {
        public ScalingRatio()
        {
        }

        /// <summary>
        /// A null source gives ids of 0, an empty name, and a numerator and denominator of 0. Code
        /// that divides by Denominator must therefore allow for zero. The parameterless constructor
        /// instead leaves the name null.
        /// </summary>
        public ScalingRatio(SCALING_RATIO sr)
        {
            id = sr == null ? 0 : sr.ID_SCALING_RATIO;
            name = sr == null ? "" : sr.SCALING_RATIO_TEXT;
            id_unit = sr == null ? 0 : sr.ID_UNIT;
            numerator = sr == null ? 0 : sr.NUMERATOR;
            denominator = sr == null ? 0 : sr.DENOMINATOR;
        }

        public ScalingRatio(long Id, string Name, long Id_unit, int numerator, int denominator)
        {
            id = Id;
            name = Name;
            id_unit = Id_unit;

            this.numerator = numerator;
            this.denominator = denominator;
        }

        private long id, id_unit;
        [DataProperty]
        public long Id_Unit
        {
            get { return id_unit; }
            set { id_unit = value; }
        }
        [DataProperty]
        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        private string name;
        [DataProperty]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private int numerator;
        [DataProperty]
        public int Numerator
        {
            get { return numerator; }
            set { numerator = value; }
        }

        private int denominator;
        [DataProperty]
        public int Denominator
        {
            get { return denominator; }
            set { denominator = value; }
        }

        /// <summary>
        /// Cloning goes through the five-value constructor, so the new object carries the same id,
        /// name, unit id, numerator and denominator.
        /// </summary>
        public object Clone() {
            ScalingRatio SR = new ScalingRatio(id, name, id_unit, numerator, denominator);
            return SR;
        }
    }
}
