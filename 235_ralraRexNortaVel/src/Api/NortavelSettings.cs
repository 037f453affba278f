/*
 * Builds the API settings during construction. It loads a NortavelDbSettings from the database,
 * then copies the token, pharmacy code, region code, base address and credentials into the
 * inherited Settings members. Any exception from loading or from parsing the address escapes the
 * constructor.
 */
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.NortaVel.Api
{
    public class NortavelSettings : Settings
    {

        public string PharmId { get; set; }

        public string RegionCode { get; set; }

        NortavelDbSettings dbSettings;

        public NortavelSettings(string connectionString = "")
        {
            dbSettings = new NortavelDbSettings(connectionString);
            dbSettings.Load();
            Init(dbSettings.Settings.ZDR_TOKEN, dbSettings.Settings.ZDR_APT_CODE, dbSettings.Settings.ZDR_REGION_CODE);
        }

        private void Init(string token, string aptCode, string regionCode)
        {
            ApiName = "Здравсити";
            BaseUrl = new Uri(dbSettings.BaseUrl);

            Token = token;
            PharmId = aptCode;
            RegionCode = regionCode;
            Credentials = dbSettings.Credentials;

            // Fixed timeout. Its unit is whatever Settings defines.
            Timeout = 60;
        }
    }
}
