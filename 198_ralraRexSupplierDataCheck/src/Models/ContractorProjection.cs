/*
 * Plain data holder for a contractor: ids, name, two licenses each with optional begin and end
 * dates, and group global ids. Groups starts as null.
 */
namespace ralraRex.SupplierDataCheck.Models {
	using System;
	using System.Collections.Generic;

	public class ContractorProjection {
		public long Id { get; set; }
		public Guid IdGlobal { get; set; }
		public string Name { get; set; }
		public string MedLicense { get; set; }
		public DateTime? MedLicenseBegin { get; set; }
		public DateTime? MedLicenseEnd { get; set; }
		public string FarmLicense { get; set; }
		public DateTime? FarmLicenseBegin { get; set; }
		public DateTime? FarmLicenseEnd { get; set; }
		public List<Guid> Groups { get; set; }
	}
}
