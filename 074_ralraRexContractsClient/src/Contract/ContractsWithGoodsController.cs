/*
 * Edits contracts with goods, passing loads and saves to a CONTRACTS_WITH_GOODS_BL instance. The
 * constructor reads three values once for the forms to use: a contractor-compare row, the
 * header-edit permission and the CONTRACT_LOT_WINNER_NOT_NULL option. Load clears the row Guid in
 * Add mode and tells bl whether this is a copy. For new records it also presets ID_CONTRACTOR when
 * an optional contractor id was given. Soft-deleted contracts cannot be modified, and edits lock
 * under the "CONTRACTS" resource code.
 */
using System;
using System.Data;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.Contract
{
    public class ContractsWithGoodsController : BaseObjectController
    {
        private CONTRACTS_WITH_GOODS_BL bl;

        /// <summary>
        /// Fetched from bl once per controller, so every form opened by this instance sees the same
        /// row.
        /// </summary>
        private readonly DataRowItem _contractorCompareWithLotWinner;
        private readonly bool _allowEditContractHeader;
        private readonly bool _checkLotWinner;
        private readonly long _idContractor;

        public bool CheckLotWinner
        {
            get { return _checkLotWinner; }
        }

        /// <summary>
        /// Chains to the grid constructor with a null grid controller, so the bl object and all
        /// cached values are still set up.
        /// </summary>
        public ContractsWithGoodsController()
            : this(null)
        {
        }

        /// <summary>
        /// A contract with no movement always has an editable header. Once HAS_MOVEMENT is set, the
        /// header is editable only if the permission read at construction allowed it.
        /// </summary>
        public bool AllowEditContractHeader(CONTRACTS obj)
        {
            return !obj.HAS_MOVEMENT || this._allowEditContractHeader;
        }

        public ContractsWithGoodsController(IGridController gridController)
            : base(gridController)
        {
            this.bl = new CONTRACTS_WITH_GOODS_BL();
            this._contractorCompareWithLotWinner = bl.GetContractorCompareWithWinnerContract();
            this._allowEditContractHeader = ContractSecurity.AllowEditContractHeader(gridController);
            // Read once when the controller is built, so an option change later is not seen by
            // this instance.
            this._checkLotWinner =
                ralraRex.MetaData.Core.Utils.GetBool(SysOption.GetValue("CONTRACT_LOT_WINNER_NOT_NULL"));
        }

        public DataRowItem ContractorCompareWithLotWinner
        {
            get { return _contractorCompareWithLotWinner; }
        }

        /// <param name="idContractor">Идентификатор подразделения исполнителя</param>
        public ContractsWithGoodsController(IGridController gridController, long idContractor)
            : this(gridController)
        {
            // Left at its default of zero by the other constructors, which Load treats as "no
            // contractor to preset".
            this._idContractor = idContractor;
        }

        #region Overrides of BaseObjectController

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            var obj = (CONTRACTS)editObject;
            // DATE_DELETED equal to DateTime.MinValue means the contract is not deleted; any other
            // date makes it read-only.
            return obj.DATE_DELETED == DateTime.MinValue;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Resets the Guid on the caller's DataRowItem itself, so the Add load is not keyed to
            // whatever row was selected.
            if (editMode == EEditMode.Add) dataRowItem.Guid = Guid.Empty;
            var data = bl.Load(dataRowItem, editMode == EEditMode.Copy);
            // Only Add mode with a positive id presets the contractor; Edit and Copy keep the
            // contractor that was loaded.
            if (editMode == EEditMode.Add && _idContractor > 0)
            {
                data.ID_CONTRACTOR = _idContractor;
            }
            return data;
        }

        public override void Save(IBusinessObject item)
        {
            bl.Save((CONTRACTS_WITH_GOODS)item);
        }

        public override BaseForm EditForm
        {
            get { return new ContractsForm(); }
        }

        public override bool CanNavigate
        {
            get { return false; }
        }

        public override bool Lockable
        {
            get { return true; }
        }

      

        public override string LockResourceCode
        {
            get { return "CONTRACTS"; }
        }

        #endregion Overrides of BaseObjectController
    }
}
