/*
 * Serializable result item of the farm pattern search. It holds a weight, a farm id marked with
 * the key attribute and a drug name. FARM_PATTERN_BL fills it from the rows of its search
 * procedure.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Dictionary.Client
{
    [Serializable]
    public class FARM_PATTERN : ITableEditorItem
    {
        private int weight;
        private long id_farm;
        private string drug_name;

        [TableField]
        public int WEIGHT
        {
            get { return weight; }
            set { weight = value; }
        }

        [TableKeyField]
        public long ID_FARM
        {
            get { return id_farm; }
            set { id_farm = value; }
        }

        [TableField]
        public string DRUG_NAME
        {
            get { return drug_name; }
            set { drug_name = value; }
        }
    }
}
