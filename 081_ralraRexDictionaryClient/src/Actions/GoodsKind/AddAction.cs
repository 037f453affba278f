/*
 * Binds the generic dictionary add action to the goods-kind configuration, which supplies the edit
 * form and the business logic.
 */
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.Actions.GoodsKind
{
    class AddAction: DictionaryAddAction
    {
        public AddAction(): base(new GoodsKindDictionaryConfiguration()) {}
    }

}
