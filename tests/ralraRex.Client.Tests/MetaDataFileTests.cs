using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using NLog;
using NLog.Config;
using NLog.Targets;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Interfaces;
using ralraRex.MetaData.Security;
using Xunit;

namespace ralraRex.Client.Tests
{
    public class MetaDataFileTests
    {
        /// <summary>
        /// The client's MetaData.xml, read as the program reads it from its folder (069's output,
        /// in a domain whose base is that folder), behind the login: every view passes CheckValues
        /// and opens (its grids, actions, filters and detail panels built), the user's interface
        /// gives the whole menu and each menu item names a view or a module, every type the file
        /// names (grid actions, filter components, detail panels, menu modules, table editor rows)
        /// is created from the assemblies of the folder, every grid action, component and panel
        /// type of the folder is in a view or named in README, and the designer's own checks (080
        /// MetadataChecker.CheckGuid, TestTypes) report nothing. A constructor that stops at the
        /// SqlClient connection counts as joined up.
        /// </summary>
        [Fact]
        public void TheShippedMetadataOpensEveryViewAndCreatesEveryType()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (root != null && !Directory.Exists(Path.Combine(root, "069_ralraRex")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            Assert.NotNull(root);
            string client = Path.Combine(root, "069_ralraRex", "bin", "Debug", "net48");
            string designer = Path.Combine(root, "069_ralraRex", "bin", "Debug", "net48", "ralraRex.Designer.exe");
            Assert.True(File.Exists(Path.Combine(client, "MetaData.xml")), "MetaData.xml is not in 069's output folder");

            // The folder's assemblies are loaded from shadow copies: under Mono a domain that loads
            // them in place leaves the test domain's later loads bound to the folder's images.
            string cache = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = client, ApplicationName = "client", ShadowCopyFiles = "true", CachePath = cache };
            AppDomain domain = AppDomain.CreateDomain("client", null, setup);
            try
            {
                var check = (ClientFolderCheck)domain.CreateInstanceFromAndUnwrap(
                    typeof(ClientFolderCheck).Assembly.Location, typeof(ClientFolderCheck).FullName);
                string[] faults = check.Run(designer, File.ReadAllText(Path.Combine(root, "README.md")));
                Assert.True(faults.Length == 0, string.Join(Environment.NewLine, faults));
                Assert.True(check.TypesCreated > 300, "types created: " + check.TypesCreated);
                Assert.True(check.TypesTestedByDesigner > 300, "types the designer's TestTypes met: " + check.TypesTestedByDesigner);
            }
            finally
            {
                AppDomain.Unload(domain);
                if (Directory.Exists(cache))
                    Directory.Delete(cache, true);
            }
        }
    }

    /// <summary>Runs in the client's folder: the checks of the metadata file.</summary>
    public class ClientFolderCheck : MarshalByRefObject
    {
        private readonly List<string> faults = new List<string>();
        private readonly MemoryTarget log = new MemoryTarget { Layout = "${message} ${exception:format=tostring}" };

        /// <summary>The logged-in user's security data without a database: an administrator.</summary>
        private class AdministratorOnly : ISecurityProvider
        {
            public List<User> UserList(bool withBlocked) { return new List<User>(); }
            public User UserLoad(string idUser) { return null; }
            public User UserLoadByName(string name) { return null; }
            public void UserDelete(string idUser) { }
            public void UserEnable(string idUser) { }
            public void UserDisable(string idUser) { }
            public void UserSetPassword(string idUser, string password) { }
            public List<Role> RoleList() { return new List<Role>(); }
            public Role RoleLoad(string idRole) { return null; }
            public void RoleDelete(string idRole) { }
            public List<User2Role> User2RoleByUser(Guid idUser) { return new List<User2Role>(); }
            public List<Permission> PermissionsLoad(string idPlugin) { return new List<Permission>(); }
            public List<Permission> PermissionsLoadByRoles(IEnumerable<string> idRoles) { return new List<Permission>(); }
            public void SavePermissions(string idPlugin, string xml) { }
            public List<CatalogNode> CatalogList(string idPlugin) { return new List<CatalogNode>(); }
        }

        public int TypesCreated { get; private set; }

        public int TypesTestedByDesigner { get; private set; }

        public string[] Run(string designerExe, string readme)
        {
            var config = new LoggingConfiguration();
            config.AddTarget("memory", log);
            config.AddRule(LogLevel.Warn, LogLevel.Fatal, log);
            LogManager.Configuration = config;

            // Behind the licence check and the login: a user whose META_USER.ID_INTERFACE names the
            // file's interface gets its whole menu in the main window.
            var context = new SqlSecurityContext(new AdministratorOnly());
            SecurityContextEx.Context = context;

            var store = new MetaStoreXml_BL();
            context.User = new User { Id_user = "1", Id_user_global = Guid.NewGuid(), Name = "admin", Is_admin = true, Id_interface = store.LoadList(EMetaType.UI).Single().Id };
            if (store.ConfigFile != Utils.AppDir("MetaData.xml"))
                faults.Add("the store reads " + store.ConfigFile);
            List<MetaTypedObject> plugins = store.LoadList(EMetaType.Plugin);
            if (plugins.Count < 60)
                faults.Add("views: " + plugins.Count);
            foreach (MetaPlugin plugin in plugins)
            {
                Try(plugin.Mnemocode, plugin.CheckValues);
                Try(plugin.Mnemocode, () => { using (AppManager.GetPluginView(plugin.Mnemocode)) { } });
                foreach (MetaGrid grid in plugin.MetaGrids)
                {
                    foreach (MetaActionPluginGrid action in grid.MetaActionGrid)
                        Create(plugin.Mnemocode, action.NetType, typeof(IPluginGridAction));
                }
                foreach (MetaComponent component in plugin.Components)
                    Create(plugin.Mnemocode, component.MetaNetType, typeof(IPluginComponent), typeof(IPluginGridPanel));
            }
            foreach (MetaTableEditor editor in store.LoadList(EMetaType.TableEditor))
                Create(editor.Mnemocode, editor.ItemType, typeof(object));

            MetaUserInterface ui = context.UserInterface;
            using (var form = new ClientMainForm())
            {
                form.InitializeForm(ui);
                if (ui.MenuItems.Count < 80 || form.MainMenuStrip.Items.Count != ui.MenuItems.Count)
                    faults.Add(string.Format("menu: {0} items, {1} shown", ui.MenuItems.Count, form.MainMenuStrip.Items.Count));
            }
            foreach (MetaAction item in ui.MenuItems)
            {
                var module = item as MetaActionAppMenu;
                if (module != null)
                    Create(item.Text, module.NetType, typeof(IPluginModule));
                else
                    Try(item.Text, () => AppManager.LoadPlugin(item.PluginCode));
            }

            RunDesignerChecks(designerExe);
            CheckEveryTypePlaced(readme, "### Grid actions that the code creates itself", "*.dll", "grid action", typeof(IPluginGridAction));
            CheckEveryTypePlaced(readme, "### Components and detail panels that the code creates itself", "*.dll", "component",
                typeof(IPluginComponent), typeof(IPluginGridPanel));
            faults.AddRange(log.Logs.Where(line => !line.Contains("System.Data.SqlClient.SqlConnection.Open")));
            return faults.ToArray();
        }

        private void Create(string owner, MetaNetType netType, params Type[] expected)
        {
            Try(owner, () =>
            {
                object instance = MetaNetType.CreateInstance(netType);
                if (!expected.Any(t => t.IsInstanceOfType(instance)))
                    throw new InvalidOperationException(string.Format("{0} не является {1}", netType, expected[0].Name));
                // A component or panel is disposed by the view that initialized it (the view above).
                IDisposable disposable = instance as IDisposable;
                if (disposable != null && !(instance is IPluginComponent) && !(instance is IPluginGridPanel))
                    disposable.Dispose();
                TypesCreated++;
            });
        }

        private void Try(string owner, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // A constructor that reads the database stops at the SqlClient connection (no
                // server here): the part is joined up, so that is no fault of the file.
                Exception inner = ex.GetBaseException();
                string trace = inner.StackTrace ?? string.Empty;
                if (trace.Contains("System.Data.SqlClient.SqlConnection.Open"))
                    return;
                string frame = trace.Split('\n').FirstOrDefault(line => line.Contains("ralraRex")) ?? string.Empty;
                faults.Add(string.Format("{0}: {1} {2}", owner, inner.Message, frame.Trim()));
            }
        }

        /// <summary>
        /// The first commit's checks of the designer (080): identifiers of the file, then the
        /// types of every NetType element. Each logs what it finds wrong.
        /// </summary>
        private void RunDesignerChecks(string designerExe)
        {
            Assembly designer = Assembly.LoadFrom(designerExe);
            object checker = Activator.CreateInstance(designer.GetType("ralraRex.Designer.MetaTest.MetadataChecker", true));
            checker.GetType().GetMethod("CheckGuid").Invoke(checker, null);

            Type testTypes = designer.GetType("ralraRex.Designer.MetaTest.TestTypes", true);
            Type progress = designer.GetType("ralraRex.Designer.MetaTest.MetaTestDelegate", true);
            Delegate callback = Delegate.CreateDelegate(progress, this, typeof(ClientFolderCheck).GetMethod("Progress"));
            testTypes.GetMethod("Execute").Invoke(Activator.CreateInstance(testTypes), new object[] { callback });

            var doc = new XmlDocument();
            doc.Load(Utils.AppDir("MetaData.xml"));
            if (doc.SelectNodes("//Id").Count < 1000)
                faults.Add("Id elements the designer's CheckGuid met: " + doc.SelectNodes("//Id").Count);
        }

        /// <summary>
        /// Every type of the kinds given (grid actions; filter components and detail panels) in
        /// the folder's assemblies (those of the mask) is in a view of the file, or README names it
        /// (in the section heading) with the class that creates it; else no menu reaches it.
        /// </summary>
        private void CheckEveryTypePlaced(string readme, string heading, string mask, string kind, params Type[] kinds)
        {
            string named = File.ReadAllText(Utils.AppDir("MetaData.xml"));
            int start = readme.IndexOf(heading, StringComparison.Ordinal);
            int end = start < 0 ? -1 : readme.IndexOf("\n#", start + 4, StringComparison.Ordinal);
            string section = start < 0 ? string.Empty : (end < 0 ? readme.Substring(start) : readme.Substring(start, end - start));
            foreach (string file in Directory.GetFiles(Utils.AppDir(string.Empty), mask))
            {
                string name = Path.GetFileName(file);
                if (name.StartsWith("System.") || name.StartsWith("Microsoft.") || name.StartsWith("DevExpress"))
                    continue;
                Type[] types;
                try { types = Assembly.LoadFrom(file).GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                catch (BadImageFormatException) { continue; }
                foreach (Type type in types)
                {
                    if (type.IsAbstract || type.IsInterface || !kinds.Any(k => k.IsAssignableFrom(type)))
                        continue;
                    if (!named.Contains("<TypeName>" + type.FullName + "</TypeName>") && !section.Contains("`" + type.FullName + "`"))
                        faults.Add(kind + " in no view: " + type.FullName + ", " + type.Assembly.GetName().Name);
                }
            }
        }

        public bool Progress(string message)
        {
            if (message.StartsWith("Создание типа"))
                TypesTestedByDesigner++;
            return true;
        }
    }
}
