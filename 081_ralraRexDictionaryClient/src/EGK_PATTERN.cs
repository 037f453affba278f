/*
 * Serializable result row for EGK pattern searches, keyed by ID_EGK and carrying a drug name and a
 * weight. Attributes mark which properties the table editor treats as fields and which as the key.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System;

namespace ralraRex.Dictionary.Client
{
    [Serializable]
    public class EGK_PATTERN : ITableEditorItem
    {
        private int weight;
        private long id_egk;
        private string drug_name;
        [TableField]
        public int WEIGHT
        {
            get { return weight; }
            set { weight = value; }
        }

        [TableKeyField]
        public long ID_EGK
        {
            get { return id_egk; }
            set { id_egk = value; }
        }

        [TableField]
        public string DRUG_NAME
        {
            get { return drug_name; }
            set { drug_name = value; }
        }
    }
}
