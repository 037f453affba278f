/*
 * A register device with its uuid, name, IMEI and the uuid of its store.
 */
namespace ralraRex.Evotor.Api.Models
{
    public class EvotorDevice
    {
        public string Uuid { get; set; }
        public string Name { get; set; }
        public string Imei { get; set; }
        public string StoreUuid { get; set; }
    }
}
