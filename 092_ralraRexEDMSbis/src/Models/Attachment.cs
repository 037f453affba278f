namespace ralraRex.EDM.Sbis.Models
{
    using System;
    using DocflowAXLib;
    using ralraRex.EDM.Sbis.Interfaces;

    /// <summary>
    /// Представляет подписание файла.
    /// </summary>
    internal class Attachment : IDocflowObject
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Attachment" />.
        /// </summary>
        public Attachment()
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Attachment" />.
        /// </summary>
        /// <param name="simpleObject">Простой объект.</param>
        public Attachment(ISimpleObject simpleObject)
        {
            this.Parse(simpleObject);
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id { get; set; }

        /// <summary>
        /// Возвращает или задает наименование аттачмента.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Возвращает или задает информацию о файле.
        /// </summary>
        public File File { get; set; }

        /// <summary>
        /// Возвращает или задает информацию о подписи.
        /// </summary>
        public DocflowObjectList<Signature> SignatureList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Attachment" /> is deleted.
        /// </summary>
        /// <value><c>true</c> if deleted; otherwise, <c>false</c>.</value>
        public bool Deleted { get; set; }

        /// <summary>
        /// Gets or sets the type of the document.
        /// атрибут "Тип"
        /// </summary>
        /// <value>The type of the document.</value>
        public string DocType { get; set; }

        /// <summary>
        /// Gets or sets the document number.
        /// атрибут "Номер" у документов типа фактура ("фактура; прочие счета-фактуры")
        /// </summary>
        /// <value>The document number.</value>
        public string DocNum { get; set; }

        /// <summary>
        /// Gets or sets the document date.
        /// атрибут "Дата" у документов типа фактура для той же ситуации.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the direction (IN|OUT).
        /// Ситуация: при подписании фактуры-двойника атрибут "Направление" будет противоположный
        /// от указанного на входящей фактуре, то есть "Исходящий"
        /// </summary>
        /// <value>The direction (IN/OUT).</value>
        public string Direction { get; set; }

        /// <summary>
        /// Gets or sets the value of the document.
        /// атрибут "Сумма"
        /// </summary>
        /// <value>The sum.</value>
        public decimal Sum { get; set; }

        /// <summary>
        /// Создает сложный объект.
        /// </summary>
        /// <param name="docflow">Интерфейс для доступа к библиотеке ActiveX.</param>
        /// <returns>Сложный объект.</returns>
        public SimpleObject Create(IDocflow docflow)
        {
            if (docflow == null)
            {
                throw new ArgumentNullException("docflow");
            }

            // Only the file is written. Name, signatures and other attributes are read-only in
            // this direction.
            SimpleObject value = docflow.CreateSimpleObject();
            // File must be set. Parse always sets it, but the parameterless constructor leaves it
            // null.
            value.WriteObject("Файл", this.File.Create(docflow));
            return value;
        }

        /// <summary>
        /// Разбирает сложный объект.
        /// </summary>
        /// <param name="simpleObject">Простой объект.</param>
        public void Parse(ISimpleObject simpleObject)
        {
            if (simpleObject == null)
            {
                throw new ArgumentNullException("simpleObject");
            }

            this.Name = simpleObject.Read("Название");
            var value = simpleObject.ReadObject("Файл");
            // A missing "Файл" or "Подпись" yields an empty object or list rather than null.
            this.File = value != null ? new File(value) : new File();
            var signatures = simpleObject.ReadObjectList("Подпись");
            this.SignatureList = signatures != null ? new DocflowObjectList<Signature>(signatures) : new DocflowObjectList<Signature>();

            var del = simpleObject.Read("Удален");
            // Deleted is set only by a case-insensitive "Да"; any other value leaves it false.
            if ((!string.IsNullOrWhiteSpace(del)) && (string.Compare("Да", del, true) == 0))
            {
                this.Deleted = true;
            }

            var type = simpleObject.Read("Тип");
            // Blank attributes leave existing values untouched rather than clearing them.
            if (!string.IsNullOrWhiteSpace(type))
            {
                this.DocType = type;
            }

            var sum = simpleObject.Read("Сумма");
            if (!string.IsNullOrWhiteSpace(sum))
            {
                // Uses the same number format as DocumentThingsParser, so "1 234.56" parses to
                // 1234.56. Unparsable text leaves Sum unchanged.
                var vesselCulture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
                vesselCulture.NumberFormat.NumberDecimalSeparator = ".";
                vesselCulture.NumberFormat.NumberGroupSeparator = " ";
                vesselCulture.NumberFormat.NumberDecimalDigits = 2;
                decimal parsedSum;
                if (decimal.TryParse(sum, System.Globalization.NumberStyles.Any, vesselCulture, out parsedSum))
                {
                    this.Sum = parsedSum;
                }
            }

            var direction = simpleObject.Read("Направление");
            if (!string.IsNullOrWhiteSpace(direction))
            {
                this.Direction = direction;
            }

            var id = simpleObject.Read("Идентификатор");
            if (!string.IsNullOrWhiteSpace(id))
            {
                // Guid.Parse throws on a non-empty identifier that is not a valid GUID, and that
                // aborts the whole parse.
                this.Id = Guid.Parse(id);
            }

            var number = simpleObject.Read("Номер");
            if (!string.IsNullOrWhiteSpace(number))
            {
                this.DocNum = number;
            }

            DateTime date;
            // Parses with the current thread culture. A missing or invalid date leaves Date at its
            // default.
            if (DateTime.TryParse(simpleObject.Read("Дата"), out date))
            {
                this.Date = date;
            }
        }
    }
}
