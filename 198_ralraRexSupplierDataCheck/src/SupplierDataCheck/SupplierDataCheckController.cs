/*
 * Adapts the supplier data check settings to the base object-controller framework. It opens them
 * in SupplierDataChecksForm, loads and saves them through SupplierDataChecks_BL, and guards edits
 * with a lock on one resource code. A static factory separately builds the validator from an
 * expression factory, the check projections and an entity cache.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck {
    public class SupplierDataCheckController : BaseObjectController {
        /// <summary>
        /// Chains to the grid-controller constructor with null.
        /// </summary>
        public SupplierDataCheckController() : this(null) {
        }

        public SupplierDataCheckController(IGridController gridController) : base(gridController) {
        }


        /// <summary>
        /// Returns a new form on each read.
        /// </summary>
        public override BaseForm EditForm => new SupplierDataChecksForm();
        public override bool CanNavigate => false;
        public override bool Lockable => true;
        public override string LockResourceCode => "SUPPLIER_DATA_CHECKS";

        /// <summary>
        /// Accepts every object; only the lock restricts editing.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject) {
            return true;
        }

        /// <summary>
        /// Ignores dataRowItem and editMode; every call loads the single settings object through a
        /// new business-logic instance.
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode) {
            var bl = new SupplierDataChecks_BL();

            return bl.Load();
        }

        public override void Save(IBusinessObject item) {
            var bl = new SupplierDataChecks_BL();
            // The cast throws InvalidCastException if item is not a SUPPLIER_DATA_CHECKS.
            bl.Save((SUPPLIER_DATA_CHECKS)item);
        }

        /// <summary>
        /// Checks each argument and throws ArgumentNullException naming the first null one, in
        /// order factory, supplierCheckProjections, entityCache. It wraps the factory in an
        /// evaluation policy and passes it with the projections and cache to a new
        /// SupplierDataValidatorNew.
        /// </summary>
        public static ISupplierDataValidator CreateValidator(SettingsExpressionFactory factory,
            IList<SupplierCheckProjection> supplierCheckProjections,
                IEntityCache entityCache) {
            if (factory == null) {
                throw new ArgumentNullException("factory");
            }

            if (supplierCheckProjections == null) {
                throw new ArgumentNullException("supplierCheckProjections");
            }

            if (entityCache == null) {
                throw new ArgumentNullException("entityCache");
            }

            var parameterEvaluationPolicy = new SupplierChecksEvaluationPolicy(factory);

            var res = new SupplierDataValidatorNew(parameterEvaluationPolicy, supplierCheckProjections,
                entityCache);

            return res;
        }
    }
}
