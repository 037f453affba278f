// Written for the build: the business object was missing from the first commit. EGK_TO_COD_DALC
// reads it through DALCBase's GoodMapper (ID_EGK -> idEgk) and the importers of
// ralraRex.Export.PharmReferenceExport.Client fill it from the registry files.
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.PharmReferenceExport.BusinessObjects
{
    /// <summary>
    /// Связь ЕГК с наименованием препарата
    /// </summary>
    [Serializable]
    public class EGK_TO_COD
    {
        private long idEgk;
        private string drugName;

        [TableKeyField()]
        public long ID_EGK
        {
            get { return idEgk; }
            set { idEgk = value; }
        }

        [TableField()]
        public string DRUG_NAME
        {
            get { return drugName; }
            set { drugName = value; }
        }
    }
}
