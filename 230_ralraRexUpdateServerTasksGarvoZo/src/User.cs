/*
 * Describes one user record to import. Three fields carry CsvOrder numbers 0 to 2, while
 * PasswordHash does not and is set by UserProcessor.Transform before the row is stored.
 */
namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
    /// <summary>
    /// Пользователь обработки
    /// </summary>
    class User
    {
        /// <summary>
        /// Код в 1С
        /// </summary>
        [DataReaderProperty("code_1c", "varchar(max) not null")]
        [CsvOrder(0)]
        public string Code1C
        {
            get;
            set;
        }

        /// <summary>
        /// Имя пользователя
        /// </summary>
        [DataReaderProperty("user_name", "varchar(max) not null")]
        [CsvOrder(1)]
        public string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// Полное имя пользователя
        /// </summary>
        [DataReaderProperty("user_full_name", "varchar(max)")]
        [CsvOrder(2)]
        public string UserFullName
        {
            get;
            set;
        }

        /// <summary>
        /// Хэш пароля
        /// </summary>
        [DataReaderProperty("password_hash", "varchar(max) not null")]
        public string PasswordHash
        {
            // Required by its column type, so Transform must fill it for every row.
            get;
            set;
        }

    }
}
