/*
 * Plain data holder pairing a QR code string with an optional numeric id; both default to null.
 */
namespace ralraRex.SyvoVex.Interfaces.Entities
{
    public class ERecipeOrderInfo
    {
        private string qrCode;
        private long? id;
        public string QrCode
        {
            get { return qrCode; }
            set { qrCode = value; }
        }
        public long? Id
        {
            get { return id; }
            set { id = value; }
        }
    }
}
