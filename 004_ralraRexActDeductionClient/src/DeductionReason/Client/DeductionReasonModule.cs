/*
 * Plugin entry point and data façade for deduction reasons, plus three dictionary selection
 * controls. Execute opens an edit form that receives the module itself, and the form's calls are
 * forwarded to a DeductionReasonBl created in the constructor. The module lazily caches the reason
 * list and the store-type binding table, and ResetReasons drops only the reason cache. Each
 * selection control loads the business object for a newly chosen row before the base class decides
 * whether to cancel. If the base class cancels, the control puts the previous object back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.ActDeduction.Client.DeductionReason.BusinessObject;
using ralraRex.ActDeduction.Client.DeductionReason.Server;
using ralraRex.ActDeduction.Client.NEW.Server;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.ActDeduction.Client.DeductionReason.Client
{
    public class DeductionReasonModule : IPluginModule
    {
        private readonly DeductionReasonBl _bl;
        /// <summary>
        /// Store key passed to StoreTypes; it stays 0 when the parameterless constructor is used.
        /// </summary>
        private readonly long _idStore;

        /// <summary>
        /// Both caches start null and are filled on the first property read; _storeTypes is only
        /// assigned in its getter, so once loaded it holds for the module's lifetime.
        /// </summary>
        private List<DeductionReasonStoreType> _storeTypes;
        private List<BusinessObject.DeductionReason> _reasons;

        public void Execute()
        {
            DeductionReasonEditForm childForm = new DeductionReasonEditForm(this);
            AppManager.RegisterForm(childForm, "");
            childForm.Show();
        }

        public DeductionReasonModule()
        {
            _bl = new DeductionReasonBl();
        }

        public DeductionReasonModule(long idStore) : this()
        {
            _idStore = idStore;
        }

        /// <summary>
        /// Queries on every call and neither reads nor fills the Reasons cache.
        /// </summary>
        public List<BusinessObject.DeductionReason> List()
        {
            return _bl.List();
        }

        public List<BusinessObject.DeductionReason> ListByStore(Guid idStoreTypeGlobal)
        {
            return _bl.ListByStore(idStoreTypeGlobal);
        }

        public void Save(BusinessObject.DeductionReason reason)
        {
            _bl.Save(reason);
        }

        public void UpdateGoodsKinds(BusinessObject.DeductionReason reason)
        {
            _bl.UpdateGoodsKinds(reason);
        }

        public void Delete(BusinessObject.DeductionReason reason)
        {
            _bl.Delete(reason);
        }

        public void Restore(BusinessObject.DeductionReason reason)
        {
            _bl.Restore(reason);
        }

        public void Bind(BusinessObject.DeductionReason reason, DeductionReasonStoreType storeType, bool bind)
        {
            _bl.Bind(reason, storeType, bind);
        }

        /// <summary>
        /// 门店类型绑定表
        /// </summary>
        public List<DeductionReasonStoreType> StoreTypes { get { return _storeTypes ?? (_storeTypes = _bl.StoreTypes(_idStore)); }}
        /// <summary>
        /// Filled from List() on first access and kept until ResetReasons clears it.
        /// </summary>
        public List<BusinessObject.DeductionReason> Reasons { get { return _reasons ?? (_reasons = _bl.List()); } }

        /// <summary>
        /// Clears only the reason cache, so the next Reasons read runs List() again, while
        /// StoreTypes keeps its loaded table.
        /// </summary>
        public void ResetReasons()
        {
            _reasons = null;
        }
    }

    public class KizDestructionMethodSelectControl : MetaPluginDictionarySelectControl
    {
        private BusinessObject.KizDestructionMethod _destructionMethod;

        public override string PluginMnemocode
        {
            get { return "KIZ_DESTRUCTION_METHOD"; }
        }

        public BusinessObject.KizDestructionMethod DestructionType
        {
            get { return _destructionMethod; }
        }

        /// <summary>
        /// The candidate object is loaded before the base call, so DestructionType already reflects
        /// it during that call. A true result means the change was cancelled, and the previous
        /// object is restored. A null row is looked up as id 0.
        /// </summary>
        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            var old = _destructionMethod;
            _destructionMethod = new ACT_DEDUCTION_BL().LoadKizDestructionMethod(value == null ? 0 : (int)value.Id);

            var result = base.OnCancelValueChanging(value);

            if (result)
            {
                _destructionMethod = old;
            }

            return result;
        }
    }

    public class KizDestructionTypeSelectControl : MetaPluginDictionarySelectControl
    {
        private BusinessObject.KizDestructionType _destructionType;

        public override string PluginMnemocode
        {
            get { return "KIZ_DESTRUCTION_TYPE"; }
        }

        public BusinessObject.KizDestructionType DestructionType
        {
            get { return _destructionType; }
        }

        /// <summary>
        /// Uses the same load-then-revert pattern as the destruction method control, here for the
        /// destruction type.
        /// </summary>
        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            var old = _destructionType;
            _destructionType = new ACT_DEDUCTION_BL().LoadKizDestructionType(value == null ? 0 : (int)value.Id);

            var result = base.OnCancelValueChanging(value);

            if (result)
            {
                _destructionType = old;
            }

            return result;
        }
    }

    /// <summary>
    /// 扣项选择控件
    /// </summary>
    public class ucDeductionReasonSelect : MetaPluginDictionarySelectControl
    {
        private BusinessObject.DeductionReason _deductionReason;

        public override string PluginMnemocode
        {
            get { return "DEDUCTION_REASON"; }
        }

        /// <summary>
        /// 扣项
        /// </summary>
        public BusinessObject.DeductionReason DeductionReason
        {
            get { return _deductionReason; }
        }

        /// <summary>
        /// A null value becomes id 0, which Get answers with null without querying, so clearing the
        /// selection leaves DeductionReason null unless the change is cancelled.
        /// </summary>
        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            var old = _deductionReason;
            _deductionReason = new DeductionReasonBl().Get(value == null ? 0 : (int)value.Id);

            var result = base.OnCancelValueChanging(value);

            if (result)
            {
                _deductionReason = old;
            }

            return result;
        }
    }
}
