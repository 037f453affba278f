/*
 * Connects the contractor-group dictionary to the shared add and copy actions. A configuration
 * supplies the group edit dialog and a cached business-logic object. Each action builds its own
 * configuration and passes it to its base class.
 */
using System.Collections.Generic;
using ralraRex.Interfaces;
using ralraRex.Controls.Windows;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Properties;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Common;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;
using System.Windows.Forms;
using ralraRex.BusinessObjects;

namespace ralraRex.Dictionary.Client.Actions.ContractorGroup
{
    internal class ContractorGroupDictionaryConfiguration : DictionaryActionConfiguration
    {

        public override DialogBase CreateNewEditForm()
        {
            return new ContractorGroupForm();
        }

        private CONTRACTOR_GROUP_BL businessLogicInterface;
        public override IDictionaryBL BusinessLogicInterface
        {
            get
            {
                // The business-logic object is requested from the shared provider on first read
                // and kept in the field, so later reads on this configuration reuse the same
                // instance.
                if(businessLogicInterface==null)
                    businessLogicInterface = (CONTRACTOR_GROUP_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_GROUP_BL));
                return businessLogicInterface;
            }
        }

    }

    internal class AddAction : DictionaryAddAction
    {
        public AddAction()
            : base(new ContractorGroupDictionaryConfiguration())
        { }
    }

    internal class CopyAction : DictionaryCopyAction
    {
        public CopyAction()
            : base(new ContractorGroupDictionaryConfiguration())
        { }
    }


}
