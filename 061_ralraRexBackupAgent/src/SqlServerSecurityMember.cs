/*
 * The three credential fields of SqlServerSecurity; their order sets the order ToString writes.
 */
namespace ralraRex.BackupAgent {
	public enum SqlServerSecurityMember {
		IntegratedSecurity,
		UserId,
		Password
	}
}
