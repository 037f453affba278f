/*
 * Supplies typal route dictionary actions with their edit dialog and business logic. Each
 * CreateNewEditForm call returns a new TypalRouteForm, and the TYPAL_ROUTE_BL instance is fetched
 * from BLProvider on first access and cached in this configuration.
 */
namespace ralraRex.Dictionary.Client.TypalRoute
{

    using ralraRex.Controls.Windows;
    using ralraRex.Dictionary.Client.Tools.DictionaryActions;
    using ralraRex.Dictionary.Server;
    using ralraRex.Interfaces;
    using ralraRex.Common;

    internal class TypeRouteDictionaryConfiguration : DictionaryActionConfiguration
    {
        public override DialogBase CreateNewEditForm()
        {
            return new TypalRouteForm();
        }
        TYPAL_ROUTE_BL businessLogicInterface = null;
        public override IDictionaryBL BusinessLogicInterface
        {
            get
            {
                // If the provider returns null, the field stays null and the lookup repeats on the
                // next access.
                if (businessLogicInterface == null)
                    businessLogicInterface = (TYPAL_ROUTE_BL)BLProvider.Instance.GetBL(typeof(TYPAL_ROUTE_BL));
                return businessLogicInterface;
            }
        }
    }
}
