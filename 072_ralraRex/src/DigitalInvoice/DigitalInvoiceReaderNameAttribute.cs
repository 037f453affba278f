using System;

namespace ralraRex.DigitalInvoice
{
    /// <summary>
    /// Предоставляет возможность писать произвольный класс-комнтейнер для записи в БД в пакетном варианте.
    /// В атрибуте записываются поля класса следующего типа:
    ///     public String - для потомков класса [ralraRex.DigitalInvoice.DigitalInvoiceReaderExportBase]:
    /// значения этого поля запишутся в БД с именем поля в БД равным значению этого поля и строковым типом.
    /// Если значение поля пустая строка [Empty] - поле не сохранится.
    /// 
    /// Записываются только верхнеуровневые поля класса.
    /// Считывается не более 48 полей
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class DigitalInvoiceReaderNameAttribute : System.Attribute
    {
        private string name = "";

        /// <summary>
        /// Наименование базы данных и одновременно наименование ключа в таблице `ConnectionStrings` ...System.configuration
        /// </summary>
        public string Name { get { return name; } }

        private string display_name = "";
        /// <summary>
        /// Отображаемое наименование
        /// </summary>
        public string DisplayName
        {
            get { return display_name; }
            set { display_name = value; }
        }

        /// <summary>
        /// The meaning of the values is not checked here; 0 is the default.
        /// </summary>
        private int options = 0;
        /// <summary>
        ///  0 без полей СтатусУТ, ТочкаУчетаСведений....
        /// </summary>
        public int Options
        {
            get { return options; }
            set { options = value; }
        }

        public DigitalInvoiceReaderNameAttribute(string pName, string pDisplayName)
        {
            // Both names are required and are kept trimmed.
            if (string.IsNullOrEmpty(pName))
            {
                throw new Exception("Наименование [Name] атрибута [DigitalInvoiceReaderNameAttribute] не может быть пустой строкой!");
            }

            if (string.IsNullOrEmpty(pDisplayName))
            {
                throw new Exception("Отображаемое наименование [DisplayName] атрибута [DigitalInvoiceReaderNameAttribute] не может быть пустой строкой!");
            }

            this.name = pName.Trim();
            this.display_name = pDisplayName.Trim();
        }
    }
}
