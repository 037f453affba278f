// Stand-in for Interop.Shtrih.DrvLP_4_5.DrvLPClass, the Shtrih-M label scales' COM driver (DrvLP).
// No scales answer on this machine: the connection is never made and every command answers as
// absent scales (ResultCode -1, "no connection", with its ResultCodeDescription), so the scales
// part takes its own error path. Only the members the scales part (190) uses.
namespace Interop.Shtrih.DrvLP_4_5
{
    public class DrvLPClass
    {
        private const int NoConnection = -1;

        public int DeviceInterface { get; set; }
        public string RemoteHost { get; set; }
        public int Password { get; set; }

        /// <summary>Соединение с весами: весов нет, соединения нет.</summary>
        public bool Connected { get { return false; } }

        public int ResultCode { get; private set; }
        public string ResultCodeDescription { get; private set; }

        public int BCFormat { get; set; }
        public int PrefixBCWeightGoods { get; set; }
        public int PLUNumber { get; set; }
        public decimal Price { get; set; }
        public int ItemCode { get; set; }
        public string NameFirst { get; set; }
        public string NameSecond { get; set; }
        public int ShelfLife { get; set; }
        public int GroupCode { get; set; }
        public int MessageNumber { get; set; }
        public int PictureNumber { get; set; }
        public string ROSTEST { get; set; }
        public int Hotkey { get; set; }
        public int HotkeyType { get; set; }
        public string ReclameString { get; set; }

        public int Connect() { return Absent(); }
        public int Disconnect() { return Absent(); }
        public int SetBCFormat() { return Absent(); }
        public int SetWeightPrefixBC() { return Absent(); }
        public int SetPLUData() { return Absent(); }
        public int SetHotkeyValue() { return Absent(); }
        public int GetReclameMessage() { return Absent(); }
        public int ClearGoodsDB() { return Absent(); }
        public int SetReclameMessage() { return Absent(); }

        private int Absent()
        {
            ResultCode = NoConnection;
            ResultCodeDescription = "Нет связи с весами";
            return NoConnection;
        }
    }
}
