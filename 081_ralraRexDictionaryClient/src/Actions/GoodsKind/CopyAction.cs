/*
 * Binds the generic dictionary copy action to the goods-kind configuration, which supplies the
 * edit form and the business logic.
 */
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.Actions.GoodsKind
{
    class CopyAction: DictionaryCopyAction
    {
        public CopyAction(): base(new GoodsKindDictionaryConfiguration()) {}
	}

}
