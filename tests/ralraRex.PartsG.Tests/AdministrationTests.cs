using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ralraRex.Administration;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Security;
using Xunit;

namespace ralraRex.PartsG.Tests
{
	public class AdministrationTests : IDisposable
	{
		/// <summary>META_* tables answered from memory; every command is kept.</summary>
		private class MemoryDataService : IDataService
		{
			public readonly DataTable Users = new DataTable();
			public readonly List<Tuple<string, List<MetaParameter>>> Commands = new List<Tuple<string, List<MetaParameter>>>();

			public MemoryDataService()
			{
				Users.Columns.Add("ID_USER", typeof(Guid));
				foreach (string name in new[] { "NAME", "FULL_NAME", "PASSWORD_HASH", "XML_DATA", "POSITION" })
					Users.Columns.Add(name, typeof(string));
				Users.Columns.Add("IS_SYSTEM", typeof(bool));
				Users.Columns.Add("IS_ADMIN", typeof(bool));
				Users.Columns.Add("DATE_DELETED", typeof(DateTime));
			}

			public string ConnectionString { get { return string.Empty; } }
			public DataSet Execute(string query) { return Execute(query, new List<MetaParameter>()); }
			public object ExecuteScalar(string query) { return null; }

			public DataSet Execute(string query, List<MetaParameter> parameters)
			{
				Commands.Add(Tuple.Create(query, parameters));
				DataTable result = Users.Clone();
				if (query.StartsWith("SELECT * FROM META_USER WHERE NAME"))
					foreach (DataRow row in Users.Select("NAME = '" + parameters[0].Value2 + "'")) result.ImportRow(row);
				else if (query.StartsWith("SELECT * FROM META_USER WHERE ID_USER"))
					foreach (DataRow row in Users.Rows.Cast<DataRow>().Where(r => r["ID_USER"].Equals(parameters[0].Value2))) result.ImportRow(row);
				else if (!query.StartsWith("SELECT * FROM META_USER2ROLE"))
					return new DataSet();
				DataSet ds = new DataSet();
				ds.Tables.Add(result);
				return ds;
			}
		}

		private readonly ISecurityContext previous = SecurityContextEx.Context;
		private readonly MemoryDataService data = new MemoryDataService();
		private readonly Guid kassir = Guid.NewGuid();

		public AdministrationTests()
		{
			data.Users.Rows.Add(kassir, "kassir", "Иванова", User.PasswordHash("kassir", "1"), null, "Кассир", false, false, DBNull.Value);
			data.Users.Rows.Add(Guid.NewGuid(), "admin", "Петров", "x", null, null, false, true, DBNull.Value);
			SecurityContextEx.Context = new SqlSecurityContext(new SqlSecurityProvider(data));
		}

		public void Dispose()
		{
			SecurityContextEx.Context = previous;
		}

		/// <summary>User and role actions are offered only for rows that are not deleted.</summary>
		[Fact]
		public void AdministrationActionsAreOffForDeletedRows()
		{
			DataTable roles = new DataTable();
			roles.Columns.Add("ID_ROLE", typeof(string));
			roles.Columns.Add("NAME", typeof(string));
			roles.Columns.Add("DATE_DELETED", typeof(DateTime));
			DataRow active = roles.Rows.Add(Guid.NewGuid().ToString(), "Кассиры", DBNull.Value);
			DataRow deleted = roles.Rows.Add(Guid.NewGuid().ToString(), "Старая", new DateTime(2020, 1, 1));

			// The roles grid creates its actions from ASSEMBLY_NAME/TYPE_NAME.
			var delete = (IPluginGridAction)MetaNetType.CreateInstance(new MetaNetType
			{
				AssemblyName = "ralraRex.Administration",
				TypeName = "ralraRex.Administration.ActionRoleDelete"
			});
			Assert.True(delete.IsEnabled(null, active));
			Assert.False(delete.IsEnabled(null, deleted));
			var changePassword = (IPluginGridAction)MetaNetType.CreateInstance(new MetaNetType
			{
				AssemblyName = "ralraRex.Administration",
				TypeName = "ralraRex.Administration.ActionUserChangePassword"
			});
			Assert.True(changePassword.IsEnabled(null, active));
			Assert.False(changePassword.IsEnabled(null, deleted));
			Assert.False(new ActionRoleEdit().IsEnabled(null, active));
			Assert.True(new ActionRoleAdd().IsEnabled(null, null));
		}

		[Fact]
		public void EditedUserKeepsHashUnlessLoginChanges()
		{
			using (FormEditUser form = new FormEditUser())
			{
				form.InitForm(kassir.ToString(), EEditMode.Edit);
				Assert.Equal("kassir", form.EditUser.Name);
				Assert.Null(form.Validate("kassir", string.Empty, string.Empty));
				Assert.Equal("При смене логина задайте пароль", form.Validate("kassir2", string.Empty, string.Empty));
				Assert.Equal("Пароль и подтверждение не совпадают", form.Validate("kassir", "a", "b"));
				Assert.Equal("Пользователь с логином [admin] уже есть", form.Validate("admin", "a", "a"));
			}
		}

		[Fact]
		public void CopiedUserIsNewAndNeedsPassword()
		{
			using (FormEditUser form = new FormEditUser())
			{
				form.InitForm(kassir.ToString(), EEditMode.Copy);
				Assert.NotEqual(kassir, form.EditUser.Id_user_global);
				Assert.Equal("Кассир", form.EditUser.Position);
				Assert.Equal("Не задан пароль", form.Validate("kassir3", string.Empty, string.Empty));
				Assert.Null(form.Validate("kassir3", "p", "p"));
			}
		}

		[Fact]
		public void SavedPasswordIsHashedWithNewLoginAndRolesReplaced()
		{
			User user = new SqlSecurityProvider(data).UserLoad(kassir.ToString());
			user.Name = "kassir2";
			string role = Guid.NewGuid().ToString();
			new SECURITY_DALC(data).UserSave(user, new[] { role }, "secret");

			var command = data.Commands.Last();
			Assert.Contains("DELETE FROM META_USER2ROLE WHERE ID_USER = @ID_USER", command.Item1);
			Assert.Equal(User.PasswordHash("kassir2", "secret"), command.Item2.Single(p => p.Name == "@PASSWORD_HASH").Value2);
			Assert.Equal(new Guid(role), command.Item2.Single(p => p.Name == "@ID_ROLE0").Value2);
		}
	}
}
