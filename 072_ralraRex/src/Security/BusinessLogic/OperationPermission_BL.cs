/*
 * Presents operation permissions as OperationPermission objects and stores them as Permission
 * rows. GetList sends a CATEGORY filter to a per-category merged list and any other filter to the
 * base class. Update turns each object's PERMISSION_EXISTS flag into inserting or deleting
 * Permission rows keyed by folder, role and operation. It handles a single operation directly and
 * a group by ID_BL_OBJECT or category via SetGroupPermission. Insert and Delete by string always
 * throw NotSupportedException.
 */
using System;
using System.Collections;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects;
using ralraRex.Security.BusinessObjects.Interfaces;

namespace ralraRex.Security.BusinessLogic
{
	/// <summary>
	/// Summary description for OperationPermission_BL.
	/// </summary>
    [DisplayNameEx("Разрешение на операцию")]
    public class OperationPermission_BL : BusinessLogicBase, IOperationPermission_BL, IServerPluginBase
	{
		private OperationPermission_DALC dalc = new OperationPermission_DALC();

		public OperationPermission_BL()
		{
		}

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        public override IList GetList( IParamSet filterParams, bool lazyLoad )
		{
			// The indexer result is cast to SingleParamSet and is null when the filter has no
			// CATEGORY entry.
			ParamSet.SingleParamSet singleCategory = (ParamSet.SingleParamSet)filterParams["CATEGORY"];
			if ( singleCategory != null )
			{
				return GetDistinctListByCategory( singleCategory.Value.ToString());
			}
            else
            {
                return base.GetList(filterParams, lazyLoad);
            }
		}

        public IList GetDistinctListByCategory(string category)
        {
            IParamSet ps = new ParamSet("ID_OPERATION");
            // Matches the category itself and everything beneath it. For example, "A" matches "A"
            // and "A\B", but not "AB", because the pattern is "A\%".
            ps.And(new ParamSet("CATEGORY", Predicate.Like, category + "\\%").Or("CATEGORY", category));
            // The cast requires the base GetList to return an ArrayList.
            ArrayList list = (ArrayList)base.GetList(ps, true);
            // After sorting, rows for the same role and operation name sit next to each other,
            // with the shortest CATEGORY first.
            list.Sort(new OperationComparer());
            OperationPermission lastOperation = null;
            for (int i = 0; i < list.Count; i++)
            {
                OperationPermission operation = (OperationPermission)list[i];
                // Every row is relabelled with the requested category, after sorting, so the
                // comparer still saw the original category lengths.
                operation.CATEGORY = category;
                if (lastOperation != null && lastOperation.OPERATION_NAME == operation.OPERATION_NAME)
                {
                    // Drops a row whose operation name repeats the previous kept row. i is
                    // decremented so the row that moves into this index is examined next.
                    list.RemoveAt(i);
                    i--;
                }
                else
                {
                    lastOperation = operation;
                }
            }
            return list;
        }

        /// <summary>
        /// Orders by ID_ROLE, then OPERATION_NAME, then CATEGORY length, so less deeply nested
        /// categories come first.
        /// </summary>
        class OperationComparer : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                OperationPermission op1 = (OperationPermission)x;
                OperationPermission op2 = (OperationPermission)y;
                int result = op1.ID_ROLE.CompareTo(op2.ID_ROLE);
                if (result == 0)
                    result = op1.OPERATION_NAME.CompareTo(op2.OPERATION_NAME);
                if (result == 0)
                    result = op1.CATEGORY.Length.CompareTo(op2.CATEGORY.Length);

                return result;
            }

            #endregion
        }

        /// <summary>
        /// Applies one permission flag to a whole set of operations named OPERATION_NAME. It
        /// narrows them by ID_OPERATION if that is non-zero, otherwise by ID_BL_OBJECT, otherwise
        /// by the CATEGORY subtree. Each matched operation then gets a Permission row created or
        /// removed for the same folder and role.
        /// </summary>
        private void SetGroupPermission(OperationPermission operationPermission)
        {
            IParamSet filter = new ParamSet("NAME", operationPermission.OPERATION_NAME);
            IList operations;
            Operation_BL operationBL = (Operation_BL)BLProvider.Instance.GetBL(typeof(Operation_BL));
            if (operationPermission.ID_OPERATION != 0)
            {
                filter.And("ID_OPERATION", operationPermission.ID_OPERATION);
            }
            else if (operationPermission.ID_BL_OBJECT != 0)
            {
                filter.And("ID_BL_OBJECT", operationPermission.ID_BL_OBJECT);
            }
            else
            {
                filter.And(new ParamSet("CATEGORY", Predicate.Like, operationPermission.CATEGORY + "\\%").Or("CATEGORY", operationPermission.CATEGORY));
            }
            operations = operationBL.GetList(filter);
            BusinessLogicBase permissionBL = (BusinessLogicBase)BLProvider.Instance.GetBL(typeof(Permission_BL));
            foreach (Operation operation in operations)
            {
                filter = new ParamSet("ID_FOLDER", operationPermission.ID_FOLDER)
                    .And("ID_ROLE", operationPermission.ID_ROLE)
                    .And("ID_OPERATION", operation.ID_OPERATION);
                Permission permission = (Permission)permissionBL.GetObject(filter);
                // With PERMISSION_EXISTS set, a missing row is created as non-inherited but
                // inherited by children; an existing row is left alone. With the flag cleared, an
                // existing row is deleted. Repeating the call changes nothing.
                if (operationPermission.PERMISSION_EXISTS)
                {
                    if (permission == null)
                    {
                        permission = new Permission();
                        permission.ID_FOLDER = operationPermission.ID_FOLDER;
                        permission.ID_ROLE = operationPermission.ID_ROLE;
                        permission.ID_OPERATION = operation.ID_OPERATION;
                        permission.INHERITED_BY_CHILDREN = true;
                        permission.INHERITED = false;
                        permissionBL.Insert(permission);
                    }
                }
                else
                {
                    if (permission != null)
                        permissionBL.Delete(permission);
                }
            }
        }
        
        public override void Update( DomainObject obj )
		{
            OperationPermission operationPermission = (OperationPermission)obj;
            // A non-empty CATEGORY marks a group entry, as produced by GetDistinctListByCategory,
            // and is handled entirely by SetGroupPermission.
            if (operationPermission.CATEGORY != null && operationPermission.CATEGORY != string.Empty)
            {
                SetGroupPermission(operationPermission);
                return;
            }
            BusinessLogicBase permissionBL = (BusinessLogicBase)BLProvider.Instance.GetBL(typeof(Permission_BL));
            // A single permission is identified by folder, role and operation together.
            IParamSet ps = new ParamSet("ID_FOLDER", operationPermission.ID_FOLDER)
                .And("ID_ROLE", operationPermission.ID_ROLE)
                .And("ID_OPERATION", operationPermission.ID_OPERATION);
            Permission permission = (Permission)permissionBL.GetObject(ps);
            // The same ensure-present or ensure-absent rule as SetGroupPermission, applied to one
            // operation.
            if (operationPermission.PERMISSION_EXISTS)
            {
                if (permission == null)
                {
                    permission = new Permission();
                    permission.ID_FOLDER = operationPermission.ID_FOLDER;
                    permission.ID_ROLE = operationPermission.ID_ROLE;
                    permission.ID_OPERATION = operationPermission.ID_OPERATION;
                    permission.INHERITED_BY_CHILDREN = true;
                    permission.INHERITED = false;
                    permissionBL.Insert(permission);
                }
            }
            else
            {
                if (permission != null)
                    permissionBL.Delete(permission);
            }
		}

		/// <summary>
		/// New permissions are created only through Update with PERMISSION_EXISTS set, so direct
		/// Insert is rejected.
		/// </summary>
		public override DomainObject Insert(DomainObject aDomainObject)
		{
			throw new NotSupportedException("Operation Insert not supported");
		}

		public override void Delete(string aDomainObjectID)
		{
			throw new NotSupportedException("Operation Delete not supported");
		}

        /// <summary>
        /// The interface's Delete(long) forwards to the inherited Delete overload that takes the
        /// id.
        /// </summary>
        void IServerPluginBase.Delete(long objectID)
        {
            Delete(objectID);
        }
	}
}
