namespace ralraRex.Dictionary.Client
{
    using ralraRex.Common;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Server;

    public class CountrySelectWrapper : BaseWrapper
    {
        private const string pluginCode = "COUNTRY";

        public CountrySelectWrapper()
        {
        }

        public long IdCountry
        {
            get
            {
                return base.SelectedMasterId;
            }
            set
            {
                base.SelectedMasterId = value;
            }
        }

        public COUNTRY Country
        {
            get
            {
                var bl = (COUNTRY_BL)BLProvider.Instance.GetBL(typeof(COUNTRY_BL));
                // Loads through the business layer on each read, using whatever id is current.
                return (COUNTRY)bl.Load(IdCountry);
            }
        }

        protected override string PluginCode
        {
            get
            {
                return "COUNTRY";
            }
        }
    }
}
