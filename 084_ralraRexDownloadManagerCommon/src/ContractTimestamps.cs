/*
 * Holds seven nullable long timestamps, one for each kind of contract-related data; null means no
 * value has been set.
 */
namespace ralraRex.DownloadManager.Common {
  public class ContractTimestamps {
    public long? TsContract { get; set; }
    public long? TsContractor { get; set; }
    public long? TsContractType { get; set; }
    public long? TsProduct { get; set; }
    public long? TsProgram { get; set; }
    public long? TsProgramType { get; set; }
    public long? TsService { get; set; }
  }
}
