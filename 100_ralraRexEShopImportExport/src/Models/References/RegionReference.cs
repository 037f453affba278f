/*
 * Plain in-memory record of a region.
 */
using System;
namespace ralraRex.EShop.ImportExport.Models.References
{
    public class RegionReference
    {
        public string Name { get; set; }
        public string Mnemocode { get; set; }
        public Guid Id { get; set; }
        public string VersionNumber { get; set; }
        /// <summary>
        /// Null when the region has no default store.
        /// </summary>
        public Guid? DefaultStoreId { get; set; }
    }
}
