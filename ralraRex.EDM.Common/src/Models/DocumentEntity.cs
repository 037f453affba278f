using System;

namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Состояние документа в системе электронного документооборота
    /// </summary>
    public class DocumentEntity
    {
        public DocumentEntity()
        {
            Id = Guid.NewGuid();
        }

        public DocumentEntity(Guid? documentId, DocumentType documentType) : this()
        {
            DocumentId = documentId;
            DocumentType = documentType;
        }

        public Guid Id { get; set; }
        /// <summary>
        ///     Id документа системы (null для отчётов, отправленных без документа)
        /// </summary>
        public Guid? DocumentId { get; set; }
        public DocumentType DocumentType { get; set; }
        /// <summary>
        ///     Id документа у оператора ЭДО
        /// </summary>
        public string ExternalId { get; set; }
        public string Status { get; set; }
        public string Comment { get; set; }
        public string Signer { get; set; }
        public string Error { get; set; }
        public Guid? UserId { get; set; }
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public decimal SupplierSumWithVat { get; set; }
        public decimal SupplierSumVat { get; set; }
        public string ContractNumber { get; set; }

        /// <summary>
        ///     Переносит состояние документа у оператора ЭДО; ошибка прошлой операции сбрасывается
        /// </summary>
        public void Update(DocumentEntity documentEntity)
        {
            if (documentEntity == null)
            {
                throw new ArgumentNullException("documentEntity");
            }

            ExternalId = documentEntity.ExternalId;
            Status = documentEntity.Status;
            Comment = documentEntity.Comment;
            Signer = documentEntity.Signer;
            Number = documentEntity.Number;
            Date = documentEntity.Date;
            SupplierSumWithVat = documentEntity.SupplierSumWithVat;
            SupplierSumVat = documentEntity.SupplierSumVat;
            ContractNumber = documentEntity.ContractNumber;
            Error = null;
        }

        /// <summary>
        ///     Переносит состояние документа и запоминает пользователя, выполнившего операцию
        /// </summary>
        public void Update(DocumentEntity documentEntity, Guid userId)
        {
            Update(documentEntity);
            UserId = userId;
        }
    }
}
