/*
 * Carries a single full-name string, with no validation or formatting.
 */
namespace ralraRex.SyvoVex.Interfaces.Entities
{
    public class PharmacistInfo
    {
        public string FullName { get; set; }
    }
}
