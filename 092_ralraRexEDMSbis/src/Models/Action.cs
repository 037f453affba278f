namespace ralraRex.EDM.Sbis.Models
{
    using DocflowAXLib;
    using ralraRex.EDM.Sbis.Interfaces;
    using System;

    /// <summary>
    /// Представляет действие.
    /// </summary>
    internal class Action : IDocflowObject
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Action" />.
        /// </summary>
        public Action()
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Action" />.
        /// </summary>
        /// <param name="simpleObject">Простой объект.</param>
        public Action(ISimpleObject simpleObject)
        {
            // Constructing from a simple object fills only Name. Certificate stays null until it
            // is set.
            this.Parse(simpleObject);
        }

        /// <summary>
        /// Возвращает или задает наименование действия.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Возвращает или задает информацию о сертификате.
        /// </summary>
        public CertificateInfo Certificate { get; set; }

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

            // Writes the action name and the certificate under the service's field names
            // "Название" and "Сертификат".
            SimpleObject value = docflow.CreateSimpleObject();

            value.Write("Название", this.Name);
            // Certificate must be set before Create. A null certificate throws here.
            value.WriteObject("Сертификат", this.Certificate.Create(docflow));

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

            // Only the name is read back, so a parsed action has no certificate.
            this.Name = simpleObject.Read("Название");
        }
    }
}
