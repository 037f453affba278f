/*
 * Copy-action configuration for claim types. It exposes one ClaimTypeBl instance, created together
 * with the configuration, as the dictionary business logic.
 */
using ralraRex.ClaimType.BusinessLogic;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Interfaces;

namespace ralraRex.ClaimType.Client
{
    internal class ClaimTypeDictionaryConfiguration : DictionaryActionConfiguration
    {
        private readonly ClaimTypeBl _claimTypeBl = new ClaimTypeBl();

        public override DialogBase CreateNewEditForm()
        {
            return null;
        }

        public override IDictionaryBL BusinessLogicInterface
        {
            get
            {
                return _claimTypeBl;
            }
        }
    }
}
