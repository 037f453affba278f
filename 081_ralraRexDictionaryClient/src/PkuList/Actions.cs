/*
 * Binds the generic dictionary add, delete, edit, restore and copy actions to the PKU list
 * dictionary by passing a PkuListDictionaryConfiguration to each base action. All the behaviour of
 * these actions lives in their base classes; these nested types only choose the configuration.
 */
namespace ralraRex.Dictionary.Client.PkuList
{
    using ralraRex.Common;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Client.Tools.DictionaryActions;
    using ralraRex.Dictionary.Server;
    using ralraRex.Interfaces;
    using ralraRex.Controls.Windows;

    internal class Actions
    {
        public Actions()
        {
        }

        private class AddAction : DictionaryAddAction
        {
            /// <summary>
            /// Each action builds its own configuration instance, so each one holds its own lazily
            /// fetched business-logic object.
            /// </summary>
            public AddAction() : base (new PkuListDictionaryConfiguration())
            {
            }
        }

        private class DeleteAction : DictionaryDeleteAction
        {
            public DeleteAction() : base(new PkuListDictionaryConfiguration())
            {
            }
        }

        private class EditAction : DictionaryEditAction
        {
            public EditAction() : base(new PkuListDictionaryConfiguration())
            {
            }
        }

        private class RestoreAction : DictionaryRestoreAction
        {
            public RestoreAction() : base(new PkuListDictionaryConfiguration())
            {
            }
        }

        private class CopyAction : DictionaryCopyAction
        {
            public CopyAction() : base(new PkuListDictionaryConfiguration())
            {
            }
        }
    }
}
