/*
 * Supplies the PKU list dictionary actions with their edit dialog and their business-logic object.
 */
namespace ralraRex.Dictionary.Client.PkuList
{
    using ralraRex.Common;
    using ralraRex.Controls.Windows;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Client.Tools.DictionaryActions;
    using ralraRex.Dictionary.Server;
    using ralraRex.Interfaces;

    internal class PkuListDictionaryConfiguration : DictionaryActionConfiguration
    {
        private PKU_LIST_BL businessLogicInterface;

        /// <summary>
        /// Each call returns a new form instance.
        /// </summary>
        public override DialogBase CreateNewEditForm()
        {
            return new PkuListEditForm();
        }

        public override IDictionaryBL BusinessLogicInterface
        {
            get
            {
                // The business-logic object is fetched from BLProvider on the first read, then
                // cached, so later reads on the same configuration return that same object.
                if (businessLogicInterface== null)
                {
                    businessLogicInterface = (PKU_LIST_BL)BLProvider.Instance.GetBL(typeof (ralraRex.Dictionary.Server.PKU_LIST_BL));
                }

                return businessLogicInterface;
            }
        }
    }
}
