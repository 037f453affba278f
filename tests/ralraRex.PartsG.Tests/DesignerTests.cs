using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using ralraRex.Designer;
using ralraRex.Designer.MetaTest;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Security;
using Xunit;

namespace ralraRex.PartsG.Tests
{
	/// <summary>The metadata designer (080): its main window and the editors its tree opens.</summary>
	public class DesignerTests
	{
		[Fact]
		public void TheMainWindowHostsTheObjectTree()
		{
			using (var main = new MainForm())
			{
				main.Show();
				Assert.True(main.IsMdiContainer);
				Assert.IsType<MainTree>(main.MdiChildren.Single());
			}
		}

		[Fact]
		public void NewUnderTableEditorsOpensAnEmptyEditor()
		{
			using (var editor = new TableEditorDesigner())
			{
				editor.InitializeForm(null, EEditMode.Add);
				Assert.NotNull(editor.EditValue);
				Assert.Empty(editor.EditValue.Columns);
			}
		}

		[Fact]
		public void ThePermissionsWindowIsCreatedBehindTheLogin()
		{
			ISecurityContext previous = SecurityContextEx.Context;
			SecurityContextEx.Context = new SqlSecurityContext("Data Source=localhost");
			try
			{
				using (var form = new PluginPermissionForm())
					Assert.Equal("Выключить все", form.Controls.OfType<ToolStrip>().Single().Items[0].Text);
			}
			finally
			{
				SecurityContextEx.Context = previous;
			}
		}

		/// <summary>A security store with no roles, catalogs or permissions: every list it returns is empty.</summary>
		private class EmptySecurityStore : RealProxy
		{
			public EmptySecurityStore() : base(typeof(ISecurityProvider)) { }

			public override IMessage Invoke(IMessage msg)
			{
				var call = (IMethodCallMessage)msg;
				Type type = ((MethodInfo)call.MethodBase).ReturnType;
				return new ReturnMessage(type.IsGenericType ? Activator.CreateInstance(type) : null, null, 0, null, call);
			}
		}

		[Fact]
		public void ThePermissionsOfAPluginOpenOnAShownEditor()
		{
			ISecurityContext previous = SecurityContextEx.Context;
			SecurityContextEx.Context = new SqlSecurityContext((ISecurityProvider)new EmptySecurityStore().GetTransparentProxy());
			try
			{
				using (var form = new Form())
				{
					var permissions = new UCPluginPermission();
					form.Controls.Add(permissions);
					form.Show();
					permissions.Initialize(new MetaPlugin { Id = "PLUGIN" });
					Assert.Equal("0", permissions.CatalogId);
				}
			}
			finally
			{
				SecurityContextEx.Context = previous;
			}
		}

		[Fact]
		public void AMenuCommandWithoutATypePassesTheInterfaceCheck()
		{
			MetaTestUtils.CheckMetaAction(new MetaActionAppMenu { Text = "Накладные", ButtonCode = "INVOICE" });
		}
	}
}
