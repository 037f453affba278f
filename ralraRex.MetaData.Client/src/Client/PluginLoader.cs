using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.Common;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Подключаемые модули из таблицы PLUGIN: класс CLASS_NAME из сборки ASSEMBLY_NAME (файл в
    /// папке программы) создаётся и запускается.
    /// </summary>
    public static class PluginLoader
    {
        /// <summary>Бизнес-логика списка модулей на сервере.</summary>
        public const string PluginBlType = "ralraRex.Server.Core.PLUGIN_BL";

        /// <summary>
        /// Модуль с кодом mnemocode из списка модулей сервера; null, если такого нет.
        /// </summary>
        public static PLUGIN Find(string mnemocode)
        {
            IPLUGIN_BL bl = BLProvider.Instance.GetBL(PluginBlType) as IPLUGIN_BL;
            if (bl == null)
                throw new InvalidOperationException(string.Format("{0} не реализует IPLUGIN_BL", PluginBlType));
            return Find(bl.List(), mnemocode);
        }

        /// <summary>Модуль с кодом mnemocode из списка plugins; null, если такого нет.</summary>
        public static PLUGIN Find(IEnumerable plugins, string mnemocode)
        {
            foreach (PLUGIN plugin in plugins)
            {
                if (string.Equals(plugin.MNEMOCODE, mnemocode, StringComparison.OrdinalIgnoreCase))
                    return plugin;
            }
            return null;
        }

        /// <summary>
        /// Создаёт объект модуля. Без имени класса, без сборки или класса - исключение с кодом
        /// модуля.
        /// </summary>
        public static object Create(PLUGIN plugin)
        {
            if (plugin == null)
                throw new ArgumentNullException("plugin");
            if (string.IsNullOrEmpty(plugin.CLASS_NAME))
                throw new InvalidOperationException(string.Format("У модуля {0} не задан класс", plugin.MNEMOCODE));
            try
            {
                if (string.IsNullOrEmpty(plugin.ASSEMBLY_NAME))
                    return Utils.CreateInstance(plugin.CLASS_NAME);
                return Utils.CreateInstance(plugin.ASSEMBLY_NAME, plugin.CLASS_NAME);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format("Модуль {0} не загружен: {1}, {2}",
                    plugin.MNEMOCODE, plugin.CLASS_NAME, plugin.ASSEMBLY_NAME), ex);
            }
        }

        /// <summary>
        /// Создаёт и запускает модуль: IPluginModule выполняется, форма открывается окном
        /// программы. Возвращает созданный объект.
        /// </summary>
        public static object Run(PLUGIN plugin)
        {
            object instance = Create(plugin);
            IPluginModule module = instance as IPluginModule;
            if (module != null)
            {
                module.Execute();
                return instance;
            }
            Form form = instance as Form;
            if (form != null)
            {
                AppManager.RegisterForm(form, plugin.MNEMOCODE);
                form.Show();
                return instance;
            }
            throw new InvalidOperationException(string.Format("Модуль {0} ({1}) не является ни модулем, ни формой",
                plugin.MNEMOCODE, instance.GetType().FullName));
        }
    }
}
