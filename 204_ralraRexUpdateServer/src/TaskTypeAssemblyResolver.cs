/*
 * Discovers task settings types. Reset registers three built-in types, then scans the top level of
 * the Tasks folder under the local directory for DLLs. Each DLL is probed in a throwaway
 * application domain, and only those holding ITaskSettings implementations are loaded into the
 * current domain. Loaded assemblies are cached by full name. OnAssemblyResolve, which has the
 * AssemblyResolve handler signature, serves assemblies from that cache before falling back to one
 * already loaded with the same simple name. TaskSettingsTypes stays empty until Reset has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer
{
    public class TaskTypeAssemblyResolver
    {
        private readonly string _localDir;
        /// <summary>
        /// Keyed by full assembly display name; filled only by GetTypesFrom and read only by
        /// GetAssembly.
        /// </summary>
        private readonly Dictionary<string, Assembly> _assembliesCache = new Dictionary<string, Assembly>();
        private readonly List<Type> _taskSettingsTypes = new List<Type>();

        public TaskTypeAssemblyResolver(string localDir)
        {
            _localDir = localDir;
        }

        public Type[] TaskSettingsTypes
        {
            // Returns a copy, so callers cannot change the internal list.
            get { return _taskSettingsTypes.ToArray(); }
        }

        public void Reset()
        {
            _taskSettingsTypes.Clear();
            _assembliesCache.Clear();
            // This library's own settings types always come first; Reset rebuilds the list and the
            // cache from scratch, so calling it again gives no duplicates.
            _taskSettingsTypes.Add(typeof (QueryUpdateTaskSettings));
            _taskSettingsTypes.Add(typeof (Common.Tasks.ReportUpdateTask.ReportUpdateTaskSettings));
            _taskSettingsTypes.Add(typeof (Tasks.CalculateSpecialPricesTaskSettings));
            var tasksDir = Path.Combine(_localDir, "Tasks");
            // If the Tasks folder does not exist, GetFiles throws and Reset ends with only the
            // three built-in types registered.
            var files = Directory.GetFiles(tasksDir, "*.dll", SearchOption.TopDirectoryOnly);
            foreach (var file in files)
            {
                Type[] types;
                // Files the probe rejects are skipped; for the others, every ITaskSettings type
                // they contain is appended after the built-ins.
                if (GetTypesFrom(file, out types))
                    _taskSettingsTypes.AddRange(types);
            }
        }

        /// <summary>
        /// Returns false, with types left null, when the probe rejects the file or throws.
        /// Exceptions from LoadFrom or GetTypes after a passing probe are not caught here and reach
        /// Reset.
        /// </summary>
        private bool GetTypesFrom(string file, out Type[] types)
        {
            // A library is first probed in a separate domain, so one without settings types, or
            // one that fails to load, is never loaded into this domain. The probe domain takes
            // this domain's setup, so it finds this library where a host domain was given its own
            // base folder (mono-service), instead of the process's root folder.
            var dom = AppDomain.CreateDomain("TaskTypeLoad", null, AppDomain.CurrentDomain.SetupInformation);
            types = null;

            try
            {
                var type = typeof (AssemblyLoader);
                // Calls on the returned proxy run inside the probe domain, so any assembly the
                // loader pulls in stays there.
                var loader = (AssemblyLoader) dom.CreateInstanceAndUnwrap(type.Assembly.FullName, type.FullName);

                try
                {
                    if (!loader.Has(file))
                        return false;
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("Ошибка при проверке сборки {0}", file));
                    Logger.Error(ex.ToString());
                    return false;
                }
                var assembly = Assembly.LoadFrom(file);

                // Guards against a duplicate-key exception when the same assembly is reached
                // through a second file.
                if (!_assembliesCache.ContainsKey(assembly.FullName))
                    _assembliesCache.Add(assembly.FullName, assembly);

                var list = new List<Type>();
                var assemblyTypes = assembly.GetTypes();
                foreach (var t in assemblyTypes)
                {
                    if (typeof (ITaskSettings).IsAssignableFrom(t))
                        list.Add(t);
                }
                types = list.ToArray();
                return true;
            }
            finally
            {
                // Runs on every return path, including the early false returns. Unload is started
                // through asynchronous delegate invocation, so this method does not wait for the
                // probe domain to unload. EndInvoke in the callback completes that call.
                var unloadAction = new Action<EventArgs>(args => AppDomain.Unload(dom));
                unloadAction.BeginInvoke(EventArgs.Empty, ar =>
                                                             {
                                                                 var callback = (Action<EventArgs>)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
                                                                 callback.EndInvoke(ar);
                                                             }, null);
            }
        }

        /// <summary>
        /// An exact full-name match from the cache wins. Otherwise only the simple name is
        /// compared, ignoring case and version, so a request for version 2.0 of an assembly is
        /// answered with a loaded 1.0 copy of the same name. Returns null if neither lookup finds
        /// anything.
        /// </summary>
        public Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            var loaded = GetAssembly(args.Name);
            if (loaded != null)
                return loaded;

            var requiredAssemlyName = new AssemblyName(args.Name);

            loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(
                e => e.GetName().Name.Equals(requiredAssemlyName.Name, StringComparison.InvariantCultureIgnoreCase));

            return loaded;
        }

        private Assembly GetAssembly(string name)
        {
            if (!_assembliesCache.ContainsKey(name))
                return null;

            return _assembliesCache[name];
        }

        /// <summary>
        /// Returning null from InitializeLifetimeService gives the remoting proxy an unlimited
        /// lease, so it is not disconnected during a slow probe.
        /// </summary>
        private class AssemblyLoader : MarshalByRefObject
        {
            public override object InitializeLifetimeService()
            {
                return null;
            }

            public bool Has(string file)
            {
                // Loads by the name read from the file's manifest, inside the probe domain.
                var assembly = Assembly.Load(AssemblyName.GetAssemblyName(file));
                // don't check self
                if (typeof (ITaskSettings).Assembly.FullName == assembly.FullName)
                    return false;

                // If a type cannot be loaded, GetTypes throws; the caller's catch logs the error
                // and skips the file.
                var assemblyTypes = assembly.GetTypes();
                foreach (var t in assemblyTypes)
                {
                    if (typeof (ITaskSettings).IsAssignableFrom(t))
                        return true;
                }
                return false;
            }
        }
    }

}
