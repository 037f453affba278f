using System;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Код объекта в метаданных, например код описания таблицы редактора для типа её строк.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class MnemocodeAttribute : Attribute
    {
        private readonly string mnemocode;

        public MnemocodeAttribute(string mnemocode)
        {
            this.mnemocode = mnemocode;
        }

        public string Mnemocode
        {
            get { return mnemocode; }
        }
    }
}
