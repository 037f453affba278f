/*
 * Pairs a TYPE_PAYMENT value with a short display label for cash, card or mixed payment. The
 * constructor picks the label with a switch, and ToString returns it. GetTypePayment maps a string
 * to the enum by case-insensitive name. Equals compares two descriptions by payment type.
 */
#region Using Directives

using System;

#endregion 

namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// Класс Бизнес объекта TYPE_PAYMENT_DESCRIPTION. TYPE_PAYMENT_DESCRIPTION.cs
    /// </summary>
    public class TYPE_PAYMENT_DESCRIPTION
    {
        public TYPE_PAYMENT_DESCRIPTION(TYPE_PAYMENT typePayment)
        {
            TypePayment = typePayment;
            // Only TYPE1 to TYPE3 get a label. Any other value leaves Description null, so
            // ToString then returns null.
            switch (TypePayment)
            {
                case TYPE_PAYMENT.TYPE1 : Description = "Нал.";break;
                case TYPE_PAYMENT.TYPE2 : Description = "Безнал.";break;
                case TYPE_PAYMENT.TYPE3 : Description = "Смешан.";break;
            }
        }

        public TYPE_PAYMENT TypePayment { get; private set; }
        public string Description { get; private set; }

        /// <summary>
        /// Compares lowercased names, so "type2" finds TYPE2. An unmatched string falls back to
        /// TYPE1, and a null argument throws at ToLower.
        /// </summary>
        public static TYPE_PAYMENT GetTypePayment(string typePayment)
        {
            Array arr = Enum.GetValues(typeof(TYPE_PAYMENT));
            foreach (TYPE_PAYMENT value in arr)
            {
                if (value.ToString().ToLower() == typePayment.ToLower())
                {
                    return value;
                }
            }

            return TYPE_PAYMENT.TYPE1;
        }

        public override string ToString()
        {
            return Description;
        }

        public override bool Equals(object obj)
        {
            var td = obj as TYPE_PAYMENT_DESCRIPTION;
            if (td != null)
            {
                return td.TypePayment == TypePayment;
            }
            return base.Equals(obj);
        }
    }
}
