/*
 * Binds the generic dictionary edit action to the goods-kind configuration, which supplies the
 * edit form and the business logic.
 */
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.Actions.GoodsKind
{
    class EditAction: DictionaryEditAction
    {
        public EditAction(): base(new GoodsKindDictionaryConfiguration()) {}
	}

}
