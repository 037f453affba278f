using System;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Series.New.BusinessObject
{
    /// <summary>
    /// Регистрационное удостоверение (таблица REG_CERT): номер (NAME), дата и выдавший орган.
    /// </summary>
    [Serializable]
    public class REG_CERT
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
    }
}
