/*
 * Controller for the duplicate goods screen: it opens a GoodsDuplicatesForm and loads a new, empty
 * GoodsComparer whatever row or mode is passed. Etalon search and goods merging go to two
 * business-logic objects made in the constructor. Save does nothing, and locking and navigation
 * are off.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.GoodsDuplicates
{
    public class GoodsDuplicatesController : BaseObjectController
    {
        private GoodsComparer_BL _bl;
        private GOODS_BL2 _blGoods;

        /// <summary>
        /// Passes null to the base; both business-logic objects are created once and reused by
        /// every call on this controller.
        /// </summary>
        public GoodsDuplicatesController() : base(null)
        {
            _bl = new GoodsComparer_BL();
            _blGoods = new GOODS_BL2();
        }


        public override bool CanNavigate
        {
            get
            {
                return false;
            }
        }

        public override BaseForm EditForm
        {
            get { return new GoodsDuplicatesForm(); }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        /// <summary>
        /// Ignores both arguments, so each call returns a new, empty GoodsComparer.
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, MetaData.Core.EEditMode editMode)
        {
            return new GoodsComparer();
        }

        public override string LockResourceCode
        {
            get { return "GOODS_DUPLICATES"; }
        }

        public override bool Lockable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The body is empty, so saving the edited object stores nothing.
        /// </summary>
        public override void Save(IBusinessObject item)
        {
        }

        public List<EtalonGoods> LoadEtalons(string name, long idProducer, bool isContains)
        {
            return _bl.LoadEtalons(name, idProducer, isContains);
        }

        /// <summary>
        /// The duplicate id goes first and the kept goods id second, in the same order
        /// GOODS_BL2.CollapseGoods receives them.
        /// </summary>
        public void CollapseGoods(long idGoodsDuplicate, long idGoodsNew)
        {
            _blGoods.CollapseGoods(idGoodsDuplicate, idGoodsNew);
        }
    }
}
