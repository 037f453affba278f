/*
 * Business logic for contractor groups: listing, loading, saving, deleting, and deciding whether a
 * group may be deleted. Record reads and writes go through the CONTRACTOR_GROUP_DALC field, which
 * is also exposed as mainDALC. The DataTable members run text EXEC calls through a new
 * DataService_BL each time. CanDelete checks the network role, walks the group tree from
 * USP_CONTRACTOR_GROUP_TREE, rejects system groups, and asks the caller's callback to confirm when
 * the group has contractors. Removing the group is a separate Delete call. The KISG members pass
 * straight through to the DALC.
 */
using ralraRex.Common;
using ralraRex.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using ralraRex.Dictionary.BusinessObjects;
using System.Data;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Server
{
    [SecurityPluginBaseWrapper(typeof(CONTRACTOR_GROUP_BL))]
    [DisplayNameEx("Группы контрагентов")]
    public class CONTRACTOR_GROUP_BL : BusinessLogicBase, IDictionaryBL
    {

        #region Properties
        public override DALCBase mainDALC
        {
            get
            {
                return dalc;
            }
        }
        private CONTRACTOR_GROUP_DALC dalc = new CONTRACTOR_GROUP_DALC();

        #endregion Properties

        #region Methods

        public CONTRACTOR_GROUP_BL()
            : base()
        {
            // Set once in the constructor, so every call this instance makes through the DALC runs
            // with named descriptors on.
            dalc.useNamedDescriptors = true;
        }

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public ArrayList List(string filter)
        {
            List<CONTRACTOR_GROUP> rows = dalc.List(filter);
            // Copies the typed list into an ArrayList for callers that expect the non-generic
            // form.
            return new ArrayList(rows);
        }

        public System.Data.DataTable ContractorGroupTableFiltered(string filter)
        {
            ralraRex.MetaData.Server.DataService_BL db = new MetaData.Server.DataService_BL();
            // The filter is placed inside a SQL string literal. Doubling each single quote keeps
            // it inside that one literal, so NAME = 'A' becomes NAME = ''A''. A null filter
            // becomes an empty string. Only the first result table is returned.
            DataSet ds = db.Execute(string.Format("exec USP_CONTRACTOR_GROUP_LIST '{0}'", (filter ?? string.Empty).Replace("'", "''")));
            return ds.Tables[0];
        }

        /// <summary>
        /// Получить таблицу групп контрагентов
        /// </summary>
        public System.Data.DataTable ContractorGroupTable
        {
            get
            {
                ralraRex.MetaData.Server.DataService_BL db = new MetaData.Server.DataService_BL();
                // The filter is fixed to rows where DATE_DELETED IS NULL. Nothing is cached, so
                // each read of this property runs a new query.
                DataSet ds = db.Execute(string.Format("exec USP_CONTRACTOR_GROUP_LIST 'DATE_DELETED IS NULL'"));
                return ds.Tables[0];
            }
        }
        /// <summary>
        /// Получить таблицу групп контрагентов
        /// </summary>
        public System.Data.DataTable ContractorGroupTableForPanel
        {
            get
            {
                ralraRex.MetaData.Server.DataService_BL db = new MetaData.Server.DataService_BL();
                // ListChildGroups reads ID_PARENT_GROUP and ID_CONTRACTOR_GROUP from this result,
                // so the procedure must return both columns.
                DataSet ds = db.Execute(string.Format("exec USP_CONTRACTOR_GROUP_TREE"));
                return ds.Tables[0];
            }
        }

        
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public DomainObject Load(long itemId)
        {
            // Reuses List with an ID filter. Returns null when no group has that ID.
            List<CONTRACTOR_GROUP> rows = dalc.List("ID_CONTRACTOR_GROUP = " + itemId.ToString());
            return rows.FirstOrDefault();
        }

        public override void Delete(long id)
        {
            // The single-argument Delete always passes deleting = true. Only the two-argument
            // overload can send false.
            Delete(id, true);
        }

        public override void Delete(DomainObject domainObject)
        {
            if (domainObject != null)
            {
                // A null object is ignored without raising an error.
                Delete(domainObject.ObjectId);
            }
        }

        public bool IsCanDeleteGroup()
        {
            // IsCenter is evaluated first, so its database query runs even when a non-network
            // license alone would allow deletion.
            return IsCenter() || (!IsNetwork());
        }

        public bool IsCenter()
        {
            MetaData.Server.DataService_BL db = new MetaData.Server.DataService_BL();
            DataSet ds = db.Execute("SELECT DBO.REPL_REPL_CONFIG_SELF_IS_CENTER()");
            // Each condition guards the next one. A null DataSet, no table or no row gives false;
            // otherwise the first cell is converted with Utils.GetBool.
            return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ralraRex.Interfaces.Utils.GetBool(ds.Tables[0].Rows[0][0]);
        }

        public bool IsNetwork()
        {
            return MetaData.LicenseChecker.License.IsNetwork;
        }


        /// <summary>
        /// Процедура поиска всех дочерних групп (рекурсивно)
        /// </summary>
        private void ListChildGroups(List<long> idList, long parentGroupId)
        {
            // The tree table is fetched once and reused at every level. The delegate is declared
            // as null first so the lambda can call itself.
            var groupTable = this.ContractorGroupTableForPanel;
            Action<DataTable, long> FindChild = null;
            FindChild = new Action<DataTable, long>((tbl, pid) =>
            {
                // A group's ID is added before its children, so the list starts with parentGroupId
                // and continues depth-first. For example, group 1 with children 2 and 3, where 2
                // has child 4, gives [1, 2, 4, 3], with sibling order following Select.
                idList.Add(pid);
                var rows = tbl.Select(string.Format("ID_PARENT_GROUP = {0}", pid));
                foreach (var r in rows)
                {
                    var id = (long)r["ID_CONTRACTOR_GROUP"];
                    FindChild(groupTable, id);
                }
            });
            FindChild(groupTable, parentGroupId);
        }

        /// <summary>
        /// Проверить, можно ли удалить группу
        /// </summary>
        /// <param name="id">id группы</param>
        /// <param name="confirmDeleteContractors">Подтверждать удаление контрагентов из группы</param>
        public bool CanDelete(long id, bool confirmDeleteContractors, Func<string, bool> userQuery)
        {
            // Limits how many contractor names appear in the confirmation text.
            int maxNames = 10;

            // Проверки сети
            if (!IsCanDeleteGroup())
            {
                // This check runs before anything is loaded, so a disallowed installation never
                // reaches the database lookups.
                throw new Exception("Удалять группы можно только в центральном офисе или в не сетевой Аптеке");
            }

            // группу
            var currentGroup = (CONTRACTOR_GROUP)this.Load(id);

            // все дочерние
            List<long> ids = new List<long>();
            // ids includes the group itself, so the system-group check covers it as well as its
            // descendants.
            ListChildGroups(ids, id);

            // проверяем, что среди них нет предопределенных
            foreach (var groupId in ids)
            {
                // Each group in the subtree is loaded with its own List query.
                CONTRACTOR_GROUP cg = (CONTRACTOR_GROUP)this.Load(groupId);
                if (cg.IS_SYSTEM)
                {
                    // The error is logged before it is thrown, so it is recorded even if the
                    // caller catches the exception.
                    ralraRex.Common.Logger.Error("Нельзя удалять предопределенные группы", new Exception());
                    throw new Exception("Нельзя удалять предопределенные группы");
                }
            }
            CONTRACTOR_BL clBL = (CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));
            List<CONTRACTOR> cList = new List<CONTRACTOR>();
            // Only contractors returned for this group's ID are counted. Groups found in the
            // subtree are not queried here.
            cList.AddRange(clBL.ListByGroup(id, false));
            if (cList.Count > 0)
            {
                // When confirmation is off, contractors never block deletion. When it is on, a
                // false answer from userQuery returns false. With 12 contractors, the message
                // lists the first 10 names joined by ", " and then "...".
                if (confirmDeleteContractors)
                {
                    if (!userQuery(string.Format("В группу входят контрагенты: \n{0}{1}\nВы действительно хотите удалить группу {2}?",
                        string.Join(", ", (from x in cList.Select(x => x.NAME).ToArray()
                                           select x).Take(maxNames).ToList()),
                                            cList.Count > maxNames ? "..." : "", currentGroup.NAME)))
                    {
                        return false;
                    }
                }
            }
            // true only means the checks passed. Nothing has been deleted yet.
            return true;
        }

        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Delete(long itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }

        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public long Save(CONTRACTOR_GROUP item)
        {
            // The user ID passed to the DALC is always 0.
            long res = dalc.Save(0, item);
            return res;
        }

        #region КИЗГ
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public List<CONTRACTOR_GROUP_KISG> LoadKisg(Guid g)
        {
            return dalc.LoadKisg(g);
        }

        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void SaveKisg(CONTRACTOR_GROUP_KISG item)
        {
            dalc.SaveKisg(item);
        }
        #endregion
        #endregion Methods
    }
}
