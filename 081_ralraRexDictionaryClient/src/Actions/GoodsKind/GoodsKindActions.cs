/*
 * Supplies the goods-kind restore action and the configuration that each goods-kind action builds
 * for its base class. The configuration creates a new GoodsKindForm on every call and fetches
 * GOODS_KIND_BL from BLProvider on first access.
 */
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.Actions.GoodsKind
{
    class RestoreAction: DictionaryRestoreAction
    {
        public RestoreAction(): base(new GoodsKindDictionaryConfiguration()) {}
	}

    class GoodsKindDictionaryConfiguration: DictionaryActionConfiguration
    {
        private GOODS_KIND_BL businessLogicInterface;
        public override DialogBase CreateNewEditForm()
        {
            return new GoodsKindForm();
        }

        public override IDictionaryBL BusinessLogicInterface
        {
            get
            {
                // The cache lives in this configuration instance, and every action constructs its
                // own, so each action asks BLProvider once unless GetBL returns null.
                if (businessLogicInterface == null)
                    businessLogicInterface = (GOODS_KIND_BL)BLProvider.Instance.GetBL(typeof (GOODS_KIND_BL));
                return businessLogicInterface;
            }
        }
    }

}
