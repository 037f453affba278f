namespace ralraRex.EDM.Sbis.Models
{
    using System;
    using DocflowAXLib;
    using ralraRex.EDM.Common.Models;
    using ralraRex.EDM.Sbis.Interfaces;

    /// <summary>
    /// Представляет информацию о сертификате.
    /// </summary>
    internal class CertificateInfo : IDocflowObject
    {
        /// <summary>
        /// Проверяет инн.
        /// </summary>
        private readonly InnValidator validator = new InnValidator();

        /// <summary>
        /// Отпечаток сертификата.
        /// </summary>
        private string certImprint;

        /// <summary>
        /// Инн.
        /// </summary>
        private string inn;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CertificateInfo" />.
        /// </summary>
        public CertificateInfo()
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CertificateInfo" />.
        /// </summary>
        /// <param name="simpleObject">Простой объект.</param>
        public CertificateInfo(ISimpleObject simpleObject)
        {
            this.Parse(simpleObject);
        }

        /// <summary>
        /// Возвращает или задает номер инн для проверки приглашения с узла.
        /// </summary>
        public string Inn
        {
            get
            {
                return this.inn;
            }

            set
            {
                // The INN is validated before it is stored, so an invalid value never replaces the
                // current one.
                this.validator.Validate(value);
                this.inn = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the full.
        /// </summary>
        /// <value>The name of the full.</value>
        public string FullName { get; set; }

        /// <summary>
        /// Возвращает или задает наименование контрагента.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Возвращает или задает отпечаток сертификата.
        /// </summary>
        public string CertImprint
        {
            get
            {
                return this.certImprint;
            }

            set
            {
                // The imprint is stored uppercase, so comparisons see one case. Assigning null
                // leaves it empty.
                this.certImprint = value == null ? null : value.ToUpper();
            }
        }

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

            SimpleObject value = docflow.CreateSimpleObject();

            // Only the imprint is sent. INN and names are not written.
            value.Write("Отпечаток", this.CertImprint);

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

            // Parse fills only FullName and Name. Inn and CertImprint are not read, so the
            // validator and the uppercasing never run here.
            this.FullName = simpleObject.Read("ФИО");
            this.Name = simpleObject.Read("Название");
        }
    }
}
