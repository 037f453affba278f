/*
 * Saves users and roles from the administration forms. Each call builds one parameterized T-SQL
 * batch wrapped in BEGIN TRAN/COMMIT TRAN and runs it through the IDataService chosen at
 * construction. UserSave updates or inserts the META_USER row, then replaces the user's role
 * links: it deletes every META_USER2ROLE row for the user and inserts one row per given role.
 * RoleSave updates or inserts META_ROLE and can copy another role's META_PERMISSION rows to it.
 * Param turns null values into DBNull.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Security;
using ralraRex.MetaData.Server;

namespace ralraRex.Administration
{
	/// <summary>
	/// Запись пользователей и ролей (META_USER, META_USER2ROLE, META_ROLE) из форм администрирования.
	/// Читаются они через SecurityContextEx.Context.SecurityProvider.
	/// </summary>
	public class SECURITY_DALC
	{
		private readonly IDataService dataService;

		/// <summary>
		/// База провайдера безопасности программы (или база программы, если провайдер не SQL).
		/// </summary>
		public SECURITY_DALC(ISecurityProvider provider)
		{
			SqlSecurityProvider sqlProvider = provider as SqlSecurityProvider;
			// Any provider that is not a SqlSecurityProvider falls back to a new DataService_BL.
			dataService = sqlProvider != null ? sqlProvider.DataService : new DataService_BL();
		}

		public SECURITY_DALC(IDataService dataService)
		{
			this.dataService = dataService;
		}

		/// <summary>
		/// Записывает пользователя и его роли; password == null - пароль не меняется.
		/// </summary>
		public void UserSave(User user, IEnumerable<string> idRoles, string password)
		{
			List<MetaParameter> parameters = new List<MetaParameter>();
			parameters.Add(Param("@ID_USER", EDbType.Guid, user.Id_user_global));
			parameters.Add(Param("@NAME", EDbType.String, user.Name));
			parameters.Add(Param("@FULL_NAME", EDbType.String, user.Full_name));
			parameters.Add(Param("@POSITION", EDbType.String, user.Position));
			parameters.Add(Param("@IS_ADMIN", EDbType.Boolean, user.Is_admin));
			// An empty interface id is stored as NULL instead of being parsed as a Guid.
			parameters.Add(Param("@ID_INTERFACE", EDbType.Object, string.IsNullOrEmpty(user.Id_interface) ? (object)DBNull.Value : Utils.GetGuid(user.Id_interface)));
			// With a null password, the hash already held in user is written back unchanged.
			// PASSWORD_CHANGED is false, so an UPDATE keeps the old change date, while an INSERT
			// still stamps GETDATE().
			if (password != null)
				user.Password_hash = User.PasswordHash(user.Name, password);
			parameters.Add(Param("@PASSWORD_HASH", EDbType.String, user.Password_hash));
			parameters.Add(Param("@PASSWORD_CHANGED", EDbType.Boolean, password != null));

			System.Text.StringBuilder sql = new System.Text.StringBuilder(@"BEGIN TRAN
IF EXISTS(SELECT 1 FROM META_USER WHERE ID_USER = @ID_USER)
    UPDATE META_USER SET NAME = @NAME, FULL_NAME = @FULL_NAME, POSITION = @POSITION, IS_ADMIN = @IS_ADMIN,
        ID_INTERFACE = @ID_INTERFACE, PASSWORD_HASH = @PASSWORD_HASH,
        PASSWORD_CHANGED = CASE WHEN @PASSWORD_CHANGED = 1 THEN GETDATE() ELSE PASSWORD_CHANGED END,
        DATE_MODIFIED = GETDATE()
    WHERE ID_USER = @ID_USER
ELSE
    INSERT INTO META_USER (ID_USER, ID_INTERFACE, IS_SYSTEM, IS_ADMIN, NAME, FULL_NAME, PASSWORD_HASH, PASSWORD_CHANGED, POSITION, DATE_MODIFIED)
    VALUES (@ID_USER, @ID_INTERFACE, 0, @IS_ADMIN, @NAME, @FULL_NAME, @PASSWORD_HASH, GETDATE(), @POSITION, GETDATE())
DELETE FROM META_USER2ROLE WHERE ID_USER = @ID_USER
");
			// n numbers the role parameters. For example, roles "a" and "b" produce @ID_ROLE0 and
			// @ID_ROLE1, so each INSERT binds its own value. An empty idRoles leaves the user with
			// no roles after the DELETE.
			int n = 0;
			foreach (string idRole in idRoles)
			{
				sql.AppendFormat("INSERT INTO META_USER2ROLE (ID_USER2ROLE, ID_USER, ID_ROLE, VALUE) VALUES (NEWID(), @ID_USER, @ID_ROLE{0}, 1)", n);
				sql.AppendLine();
				parameters.Add(Param("@ID_ROLE" + n, EDbType.Guid, Utils.GetGuid(idRole)));
				n++;
			}
			sql.AppendLine("COMMIT TRAN");
			// The whole batch, including the role links, goes through a single Execute call.
			dataService.Execute(sql.ToString(), parameters);
		}

		/// <summary>
		/// Записывает роль; idSourceRole - роль, права которой получает новая роль (копирование), иначе null.
		/// </summary>
		public void RoleSave(Role role, string idSourceRole)
		{
			List<MetaParameter> parameters = new List<MetaParameter>();
			Guid id = Utils.GetGuid(role.Id_role);
			parameters.Add(Param("@ID_ROLE", EDbType.Guid, id));
			// The permission copy matches ID_ROLE by text, so the Guid is also bound in its
			// ToString form.
			parameters.Add(Param("@ID_ROLE_TEXT", EDbType.String, id.ToString()));
			parameters.Add(Param("@NAME", EDbType.String, role.Name));
			parameters.Add(Param("@DESCRIPTION", EDbType.String, role.Description));
			string sql = @"BEGIN TRAN
IF EXISTS(SELECT 1 FROM META_ROLE WHERE ID_ROLE = @ID_ROLE)
    UPDATE META_ROLE SET NAME = @NAME, DESCRIPTION = @DESCRIPTION WHERE ID_ROLE = @ID_ROLE
ELSE
    INSERT INTO META_ROLE (ID_ROLE, IS_SYSTEM, NAME, DESCRIPTION) VALUES (@ID_ROLE, 0, @NAME, @DESCRIPTION)
";
			if (!string.IsNullOrEmpty(idSourceRole))
			{
				// Passing the source id through GetGuid and ToString gives it the same text format
				// as @ID_ROLE_TEXT.
				parameters.Add(Param("@ID_SOURCE_ROLE", EDbType.String, Utils.GetGuid(idSourceRole).ToString()));
				sql += @"INSERT INTO META_PERMISSION (ID_PERMISSION, ID_PLUGIN, ID_CATALOG, ID_ROLE, ID_ACTION, VALUE)
SELECT NEWID(), ID_PLUGIN, ID_CATALOG, @ID_ROLE_TEXT, ID_ACTION, VALUE FROM META_PERMISSION WHERE ID_ROLE = @ID_SOURCE_ROLE
";
			}
			sql += "COMMIT TRAN";
			dataService.Execute(sql, parameters);
		}

		private static MetaParameter Param(string name, EDbType type, object value)
		{
			MetaParameter parameter = new MetaParameter();
			parameter.Name = name;
			parameter.Type = type;
			// A null value becomes DBNull.Value, so the parameter is sent as SQL NULL.
			parameter.Value2 = value ?? DBNull.Value;
			return parameter;
		}
	}
}
