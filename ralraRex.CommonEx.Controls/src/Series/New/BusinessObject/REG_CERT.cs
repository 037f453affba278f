using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Series.New.BusinessObject
{
    /// <summary>
    /// Регистрационное удостоверение (таблица REG_CERT): номер (NAME), дата и выдавший орган.
    /// </summary>
    [Serializable]
    public class REG_CERT : IBusinessObject
    {
        [TableKeyField]
        public Guid ID_REG_CERT_GLOBAL { get; set; }

        [TableField]
        public string NAME { get; set; }

        [TableField]
        public DateTime DATE { get; set; }

        [TableField]
        public string ORGAN { get; set; }

        /// <summary>Переносит удостоверение в строку документа.</summary>
        public void Assign(IRegCertItem item)
        {
            item.IdRegCertGlobal = ID_REG_CERT_GLOBAL;
            item.Name = NAME;
            item.Date = DATE;
            item.Organ = ORGAN;
        }

        /// <summary>У удостоверения нет числового ключа: его строку находит RowGuid.</summary>
        long IBusinessObject.RowId
        {
            get { return 0; }
        }

        Guid IBusinessObject.RowGuid
        {
            get { return ID_REG_CERT_GLOBAL; }
        }

        string IBusinessObject.RowText
        {
            get { return NAME; }
        }
    }
}
