using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Состояния перехода <see cref="EKizGo"/>: исходное и конечное внешнее состояние КИЗ.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class KizGoAttribute : Attribute
    {
        public KizGoAttribute(EKizStateOuter from, EKizStateOuter to)
        {
            From = from;
            To = to;
        }

        public EKizStateOuter From { get; private set; }

        public EKizStateOuter To { get; private set; }
    }
}
