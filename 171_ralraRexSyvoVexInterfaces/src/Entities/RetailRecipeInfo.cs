/*
 * Two data holders for a retail recipe. The base class keeps five string fields: recipe id, QR
 * code, prescribing id and type, and extra data. None of them is checked or parsed, and all are
 * null until set.
 */
namespace ralraRex.SyvoVex.Interfaces.Entities
{
    public class RetailRecipeInfo
    {
        private string retailRecipeGuid;
        public string RetailRecipeGuid
        {
            get { return retailRecipeGuid; }
            set { retailRecipeGuid = value; }
        }
        private string qrCode;
        public string QRCode
        {
            get { return qrCode; }
            set { qrCode = value; }
        }
        private string prescribingGuid;
        public string PrescribingGuid
        {
            get { return prescribingGuid; }
            set { prescribingGuid = value; }
        }
        private string prescribingType;
        public string PrescribingType
        {
            get { return prescribingType; }
            set { prescribingType = value; }
        }
        private string extData;
        public string ExtData
        {
            get { return extData; }
            set { extData = value; }
        }
    }

    /// <summary>
    /// Adds a completion flag to the base fields, so an instance can go anywhere a RetailRecipeInfo
    /// is expected; the flag defaults to false.
    /// </summary>
    public class RetailRecipeUpsertSaleInfo : RetailRecipeInfo
    {
        private bool completed;
        public bool Completed
        {
            get { return completed; }
            set { completed = value; }
        }
    }
}
