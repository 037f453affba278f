// Written for the build: the business object was missing from the first commit. DRUGPOST_EXPORT_DALC
// reads it through DALCBase's GoodMapper; DrugpostExporter writes one line per object.
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.PharmReferenceExport.BusinessObjects
{
    /// <summary>
    /// Строка выгрузки остатков в ЦОД (MV_DRUGPOST_EXPORT)
    /// </summary>
    [Serializable]
    public class DRUGPOST_EXPORT
    {
        private string federalCode;
        private string name;
        private decimal accessible;
        private decimal avgDayOutlay;

        [TableKeyField()]
        public string FEDERAL_CODE
        {
            get { return federalCode; }
            set { federalCode = value; }
        }

        [TableField()]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        [TableField()]
        public decimal ACCESSIBLE
        {
            get { return accessible; }
            set { accessible = value; }
        }

        [TableField()]
        public decimal AVG_DAY_OUTLAY
        {
            get { return avgDayOutlay; }
            set { avgDayOutlay = value; }
        }
    }
}
