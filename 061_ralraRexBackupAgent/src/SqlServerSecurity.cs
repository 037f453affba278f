/*
 * Holds SQL Server credentials, either integrated security or a user and password. Each field is
 * also reachable through an indexer keyed by SqlServerSecurityMember, so values arriving as
 * loosely typed objects or strings can be assigned field by field. TryParseMember turns a field
 * name into that key, and the indexer setter converts the value. ToString writes all fields as
 * name=value pairs.
 */
using System;
using System.Text;
using System.Diagnostics.Contracts;

namespace ralraRex.BackupAgent {
	[Serializable]
	public class SqlServerSecurity {
		private bool _integratedSecurity;
		private string _userId;
		private string _password;

		public SqlServerSecurity() {
			
		}

		public SqlServerSecurity(bool integratedSecurity, string userId, string password) {
			_integratedSecurity = integratedSecurity;
			_userId = userId;
			_password = password;
		}

		public bool IntegratedSecurity {
			get { return _integratedSecurity; }
            set { _integratedSecurity = value; }
		}

		public string UserId {
			get { return _userId; }
			set { _userId = value; }
		}

		public string Password {
			get { return _password; }
			set { _password = value; }
		}

		/// <summary>
		/// Null counts as empty, as does having no user, no password and integrated security off;
		/// ConnectionString refuses such credentials.
		/// </summary>
		public static bool IsEmpty(SqlServerSecurity security) {
			return security == null || 
                   (String.IsNullOrEmpty(security.UserId) && 
                    String.IsNullOrEmpty(security.Password) &&
                    !security.IntegratedSecurity);
		}

		/// <summary>
		/// On failure, member is left as IntegratedSecurity and false is returned. Names must match
		/// in case, and a null value throws inside Enum.Parse and ends as false. Numeric strings
		/// also parse, including values the indexer rejects.
		/// </summary>
		public static bool TryParseMember(string value, out SqlServerSecurityMember member) {
			member = SqlServerSecurityMember.IntegratedSecurity;
			try {
				member = (SqlServerSecurityMember)Enum.Parse(typeof(SqlServerSecurityMember), value);
				return true;
			} catch {
				return false;
			}
		}

		public object this[SqlServerSecurityMember member] {
			get {
				switch (member) {
					case SqlServerSecurityMember.IntegratedSecurity: return IntegratedSecurity;
					case SqlServerSecurityMember.UserId: return UserId;
					case SqlServerSecurityMember.Password: return Password;
					default: throw new ArgumentOutOfRangeException("member");
				}
			}
			set {
				switch (member) {
					case SqlServerSecurityMember.IntegratedSecurity: IntegratedSecurity = GetBool(value); break;
					case SqlServerSecurityMember.UserId: UserId = GetString(value); break;
					case SqlServerSecurityMember.Password: Password = GetString(value); break;
					default: throw new ArgumentOutOfRangeException("member");
				}
			}
		}

		/// <summary>
		/// A value that is not a string, such as a number, becomes null rather than being
		/// converted.
		/// </summary>
		private static string GetString(object value) {
			if (value == null)
				return null;
			if (value is string)
				return (string)value;
			return null;
		}

		/// <summary>
		/// Accepts a bool, or exactly "1" or "True"; "true", "0" and anything else give false.
		/// "True" is what bool.ToString writes, so ToString output reads back.
		/// </summary>
		private static bool GetBool(object value) {
			if (value == null)
				return false;
			if (value is bool)
				return (bool)value;
			return value is string && ((string)value == "1" || (string)value == "True");
		}

		/// <summary>
		/// Fields come in enum order, separated by semicolons. Example: (false, "sa", null) gives
		/// IntegratedSecurity=False;UserId=sa;Password= with any password written as stored.
		/// </summary>
		public override string ToString() {
			var members = Enum.GetValues(typeof(SqlServerSecurityMember));
			var builder = new StringBuilder(string.Empty);
			foreach (SqlServerSecurityMember member in members) {
                object strValue = this[member];
				builder.AppendFormat("{2}{0}={1}", member, strValue == null ? string.Empty : strValue.ToString(), string.IsNullOrEmpty(builder.ToString()) ? string.Empty : ";");
            }

			return builder.ToString();
		}
	}
}
