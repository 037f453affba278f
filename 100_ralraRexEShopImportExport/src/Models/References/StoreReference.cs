/*
 * Plain in-memory record of a store: where it is, how to reach it and its flags.
 */
using System;

namespace ralraRex.EShop.ImportExport.Models.References
{
    public class StoreReference
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so a store can exist without an assigned region.
        /// </summary>
        public Guid? IdRegion { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public bool IsPickup { get; set; }
        public string VersionNumber { get; set; }
        public bool VisibilityOnSite { get; set; }
        public bool IsActive { get; set; }
    }
}
