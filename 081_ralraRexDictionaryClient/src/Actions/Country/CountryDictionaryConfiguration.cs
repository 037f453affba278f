/*
 * Supplies the country-specific parts that the shared dictionary actions use: the form for
 * creating or editing a country, and the business logic object they call.
 */
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Common;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.Controls.Windows;

namespace ralraRex.Dictionary.Client.Actions.Country
{
    class CountryDictionaryConfiguration : DictionaryActionConfiguration
    {
        private COUNTRY_BL businessLogicInterface;

        public override DialogBase CreateNewEditForm()
        {
            return new CountryForm();
        }

        public override IDictionaryBL BusinessLogicInterface
        {
            get
            {
                // The business logic object is fetched from the provider on first access and kept
                // in the field, so later reads return the same instance.
                if (businessLogicInterface == null)
                    businessLogicInterface = (COUNTRY_BL)BLProvider.Instance.GetBL(typeof(COUNTRY_BL));
                return businessLogicInterface;
            }
        }
    }
}
