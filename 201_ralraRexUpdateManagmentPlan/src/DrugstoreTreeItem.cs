// Written for the build: the class was missing from the first commit. One row of
// PL_DRUGSTORES_AND_NETWORKS (a drugstore, OBJ_TYPE 1, or a network that holds drugstores), with
// the members DrugstoresManager and DrugstoreTreeForm use.
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateManagmentPlan
{
    internal class DrugstoreTreeItem
    {
        public DrugstoreTreeItem()
        {
            Children = new List<DrugstoreTreeItem>();
        }

        [TableField("ID_GLOBAL")]
        public Guid ID_GLOBAL { get; set; }

        [TableField("ID_PARENT")]
        public Guid ID_PARENT { get; set; }

        [TableField("NAME")]
        public string NAME { get; set; }

        [TableField("OBJ_TYPE")]
        public int OBJ_TYPE { get; set; }

        public bool IsChecked { get; set; }

        public List<DrugstoreTreeItem> Children { get; private set; }
    }
}
