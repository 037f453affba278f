/*
 * Connects the assortment-plan edit form to the business-logic classes, choosing the contractor
 * plan (ASSORTMENT_PLAN_BL) or the base plan (BASE_ASSORTMENT_PLAN_BL) from the ids given at
 * construction. The first constructor picks the base plan when the contractor id is 0, by single
 * goods or by goods group. The second constructor fixes one goods/contractor pair. Load and Save
 * branch the same way, so Save receives the type Load produced. Editing is always allowed, and
 * objects lock under the code ASSORTMENT_PLAN.
 */
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.AssortmentPlan.Client.Forms;
using ralraRex.AssortmentPlan.Server;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.AssortmentPlan.Client
{
    public class AssortmentPlanController : BaseObjectController
    {
        private readonly long _idContractor;
        private readonly bool _isGroup;
        private readonly long _idGoodsGroup;
        private readonly ASSORTMENT_PLAN_BL _blAp = new ASSORTMENT_PLAN_BL();
        private readonly BASE_ASSORTMENT_PLAN_BL _blBap = new BASE_ASSORTMENT_PLAN_BL();
        private readonly bool _isApGoods;
        private readonly long _idGoods;

        public AssortmentPlanController(long idContractor, bool isGroup, long idGoodsGroup, IGridController gridController)
            : base(gridController)
        {
            _idContractor = idContractor;
            _isGroup = isGroup;
            _idGoodsGroup = idGoodsGroup;
            _isApGoods = false;
        }

        /// <summary>
        /// This constructor leaves _isGroup false and _idGoodsGroup 0. Load and Save test
        /// _isApGoods first, so those fields are never consulted here.
        /// </summary>
        public AssortmentPlanController(long idGoods, long idContractor, IGridController gridController)
            : base(gridController)
        {
            _isApGoods = true;
            _idGoods = idGoods;
            _idContractor = idContractor;
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override BaseForm EditForm
        {
            get { return new AssortmentPlanGoodsForm(_isGroup, _isApGoods); }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        /// <summary>
        /// In goods mode the row passed in is ignored and the fixed pair is loaded. A group load
        /// uses 0 on insert, so group 42 loads 42 when editing but 0 when inserting.
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            if(_isApGoods)
                return _blAp.Load(_idGoods, _idContractor);
            if (_idContractor == 0)
            {
                if (!_isGroup) return _blBap.Load(dataRowItem.Id);
                return _blBap.LoadGroupById(editMode == EEditMode.Insert ? 0 : _idGoodsGroup);
            }
            else
            {
                if (!_isGroup) return _blAp.Load(dataRowItem.Id, _idContractor);
                return _blAp.LoadGroupById(editMode == EEditMode.Insert ? 0 : _idGoodsGroup, _idContractor);
            }
        }

        /// <summary>
        /// The cast must match the branch: with a nonzero contractor id, passing a
        /// BASE_ASSORTMENT_PLAN throws InvalidCastException.
        /// </summary>
        public override void Save(IBusinessObject item)
        {
            if (!_isApGoods)
            {
                if (_idContractor != 0)
                {
                    if (_isGroup)
                        _blAp.SaveGroup((BusinessObjects.ASSORTMENT_PLAN)item);
                    else
                        _blAp.Save((BusinessObjects.ASSORTMENT_PLAN)item);
                }
                else
                {
                    if (_isGroup)
                        _blBap.SaveGroup((BusinessObjects.BASE_ASSORTMENT_PLAN)item);
                    else
                        _blBap.Save((BusinessObjects.BASE_ASSORTMENT_PLAN)item);
                }
            }
            else
            {
                _blAp.SaveAPGoods((BusinessObjects.ASSORTMENT_PLAN)item);
            }
        }

        public override string LockResourceCode
        {
            get { return "ASSORTMENT_PLAN"; }
        }

        public override bool Lockable
        {
            get { return true; }
        }
    }
}
