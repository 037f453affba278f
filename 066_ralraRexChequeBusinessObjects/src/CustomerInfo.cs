/*
 * Customer details (card number, name, phone and email) that can be cloned and validated through
 * IDataErrorInfo for data-bound editors. The object-level Error always reports no error.
 * Per-property messages come from the indexer, which hands the column name to GetError.
 */
using System.ComponentModel;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Cheque.BusinessObjects
{
    public class CustomerInfo : ICloneable<CustomerInfo>, IDataErrorInfo
    {
        /// <summary>
        /// Номер карты покупателя
        /// </summary>
        [DisplayName("Номер карты")]
        public string CardNumber { get; set; }

        /// <summary>
        /// Имя покупателя
        /// </summary>
        [DisplayName("Имя")]
        public string Name { get; set; }

        /// <summary>
        /// Телефон покупателя
        /// </summary>
        [DisplayName("Телефон")]
        public string Phone { get; set; }

        /// <summary>
        /// Email покупателя
        /// </summary>
        [DisplayName("Email")]
        public string Email { get; set; }

        /// <summary>
        /// Создает и возвращает клон экземпляра
        /// </summary>
        public CustomerInfo Clone()
        {
            // MemberwiseClone is shallow, but every field is a string, so the copy only shares
            // immutable string instances.
            return (CustomerInfo)this.MemberwiseClone();
        }

        public string Error
        {
            get { return string.Empty; }
        }

        public string this[string columnName]
        {
            get { return this.GetError(columnName); }
        }

        /// <summary>
        /// Only Name and Phone are checked; any other column name, including CardNumber and Email,
        /// returns an empty string, which means valid. Phone must be non-empty and at least 10
        /// characters long. A 9-character value such as 123456789 fails, while any 10 characters
        /// pass, since their content is not checked.
        /// </summary>
        private string GetError(string columnName)
        {
            var error = string.Empty;
            switch (columnName)
            {
                case "Name":
                    if (string.IsNullOrEmpty(this.Name))
                        error = "Необходимо заполнить имя покупателя";
                    break;
                case "Phone":
                    if (string.IsNullOrEmpty(this.Phone))
                    {
                        error = "Необходимо заполнить Телефон";
                        // Leaving the switch here keeps the length test from running on a null
                        // Phone.
                        break;
                    }
                    if (this.Phone.Length < 10)
                        error = "Некорректно заполнен номер телефона";
                    break;
            }

            return error;
        }
    }
}
