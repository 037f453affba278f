/*
 * Carries a single flag, IsService, which is false unless set.
 */
namespace ralraRex.EShop.ImportExport.Models
{
    public class PrinotoCustom
    {
        public bool IsService { get; set; }
    }
}
