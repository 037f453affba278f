/*
 * A store with its uuid, name and address, as returned by GetStoresAsync.
 */
namespace ralraRex.Evotor.Api.Models
{
    public class EvotorStore
    {
        public string Uuid { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
    }
}
