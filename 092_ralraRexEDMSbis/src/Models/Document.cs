using System;
using DocflowAXLib;
using ralraRex.EDM.Sbis.Interfaces;
using ralraRex.EDM.Sbis.Mappings;

namespace ralraRex.EDM.Sbis.Models
{
    /// <summary>
    /// Класс для работы с данными динамического ДЛ
    /// </summary>
    internal class Document : IDocflowObject
    {
        public Document() { }

        public Document(string id)
        {
            this.Id = id;
        }
        /// <summary>
        /// Конструктор для создания элемента Document из SimpleObject
        /// </summary>
        public Document(ISimpleObject simpleObject)
        {
            // Throws ArgumentNullException for a null simpleObject.
            this.Parse(simpleObject);
        }

        /// <summary>
        /// Идентификатор
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Редакция
        /// </summary>
        public Edition Edition { get; set; }

        /// <summary>
        /// Дата
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Номер
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Наша организация
        /// </summary>
        public OurOrganization OurOrganization { get; set; }

        /// <summary>
        /// Контрагент
        /// </summary>
        public Contractor Contractor { get; set; }

        /// <summary>
        /// Состояние
        /// </summary>
        public State State { get; set; }

        /// <summary>
        /// Список приложенных файлов
        /// </summary>
        public DocflowObjectList<Attachment> AttachmentList { get; set; }

        /// <summary>
        /// Этап
        /// </summary>
        public Stage Stage { get; set; }

        /// <summary>
        /// Список этапов
        /// </summary>
        public DocflowObjectList<Stage> StageList { get; set; }

        /// <summary>
        /// Регламент
        /// </summary>
        public Regulations Regulations { get; set; }

        /// <summary>
        /// Сумма
        /// </summary>
        public string Sum { get; set; }

        /// <summary>
        /// Примечание
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// Ccылка на просмотр документа
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Номер договора
        /// </summary>
        public string ContractNumber { get; set; }

        /// <summary>
        /// Метка удаленного документа
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Метод создает SimpleObject на основе элемента Document
        /// </summary>
        public SimpleObject Create(IDocflow docflow)
        {
            if (docflow == null)
            {
                throw new ArgumentNullException("docflow");
            }

            // Id and Number are always written, even when null, while null nested objects are
            // skipped. State, StageList, Sum, Note, Url, ContractNumber and IsDeleted are never
            // written here.
            var result = docflow.CreateSimpleObject();
            result.Write("Идентификатор", this.Id);
            result.Write("Номер", this.Number);
            if (this.Edition != null)
            {
                result.WriteObject("Редакция", this.Edition.Create(docflow));
            }
            
            // DateTime.MinValue is the unset default, so no date is written for it.
            if (this.Date != DateTime.MinValue)
            {
                result.Write("Дата", this.Date.ToString("dd.MM.yyyy"));   
            }

            if (this.OurOrganization != null)
            {
                result.WriteObject("НашаОрганизация", this.OurOrganization.Create(docflow));
            }

            if (this.Contractor != null)
            {
                result.WriteObject("Контрагент", this.Contractor.Create(docflow));
            }

            if (this.AttachmentList != null)
            {
                result.WriteObjectList("Вложение", this.AttachmentList.Create(docflow));
            }

            if (this.Stage != null)
            {
                // Parse reads "Этап" as a list into StageList and never sets Stage.
                result.WriteObject("Этап", this.Stage.Create(docflow));
            }

            if (this.Regulations != null)
            {
                result.WriteObject("Регламент", this.Regulations.Create(docflow));
            }

            return result;
        }

        /// <summary>
        /// Метод парсинга объекта Document из ISimpleObject
        /// </summary>
        public void Parse(ISimpleObject simpleObject)
        {
            if (simpleObject == null)
            {
                throw new ArgumentNullException("simpleObject");
            }

            this.Id = simpleObject.Read("Идентификатор");
            DateTime parsedDate;
            // A missing or unreadable date leaves Date unchanged. Parsing follows the current
            // culture, while Create writes dd.MM.yyyy.
            if (DateTime.TryParse(simpleObject.Read("Дата"), out parsedDate))
            {
                this.Date = parsedDate;
            }
            this.Number = simpleObject.Read("Номер");
            this.Note = simpleObject.Read("Примечание");
            this.Url = simpleObject.Read("СсылкаДляНашаОрганизация");

            var stateObj = simpleObject.ReadObject("Состояние");
            // After Parse, State, AttachmentList and StageList are never null. A missing key gives
            // an empty object or list.
            this.State = stateObj != null ? new State(stateObj) : new State();

            var attList = simpleObject.ReadObjectList("Вложение");
            this.AttachmentList = attList != null ? new DocflowObjectList<Attachment>(attList) : new DocflowObjectList<Attachment>();

            var stageList = simpleObject.ReadObjectList("Этап");
            this.StageList = stageList != null ? new DocflowObjectList<Stage>(stageList) : new DocflowObjectList<Stage>();

            this.Sum = simpleObject.Read("Сумма");

            // When the sum is empty or whitespace, it is taken from the attachments, which are
            // expected to hold the contract. AttachmentList is set just above, so with no
            // attachments an empty list reaches the parser.
            if (string.IsNullOrWhiteSpace(this.Sum)) 
            //Если нет суммы в остновных данных, то парсим договор и беерм ее оттуда
            {
                if (this.AttachmentList != null) //Аттачмент - это договор по идее
                {
                    var thingsParser = new DocumentThingsParser();
                    this.Sum = thingsParser.ParseSumFromAttachment(this.AttachmentList);
                }
            }
            else //Если сумма есть - то чистим от пробелов
            {
                // Only plain spaces are removed, so "1 250 000.00" becomes "1250000.00".
                this.Sum = this.Sum.Replace(" ", String.Empty);
            }

            var isDeletedStr = simpleObject.Read("Удален");
            // Only the exact, case-sensitive text "Да" marks the document deleted. A missing or
            // other value leaves IsDeleted false.
            this.IsDeleted = !string.IsNullOrWhiteSpace(isDeletedStr) && isDeletedStr == "Да";
        }


    }
}
