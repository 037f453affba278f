/*
 * Dialog that lets the user pick a public concrete class from a DLL in the program folder and
 * returns it as a MetaNetType. Initialize lists the DLL names and preselects the one from the
 * given value. Changing the selection loads that assembly and refills the class list through
 * FillTypes, filtered by the base types passed in. A double click or the OK button runs Accept,
 * which builds a new MetaNetType and closes the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ralraRex.MetaData.Core.Attributes;

namespace ralraRex.MetaData.Core.Editor
{
    /// <summary>
    /// Выбор типа .NET: сборка из папки программы и в ней класс, реализующий один из заданных
    /// типов. Результат - MetaNetType (GetValue).
    /// </summary>
    public class NetTypeForm : Form
    {
        private readonly ComboBox comboAssembly;
        private readonly ListBox listTypes;
        private readonly UCButtonsPanel buttonsPanel;
        /// <summary>
        /// An empty array means FillTypes applies no base-type restriction.
        /// </summary>
        private Type[] baseTypes = new Type[0];
        private MetaNetType value;

        public NetTypeForm()
        {
            Text = "Выбор типа";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(520, 420);
            MinimizeBox = false;
            MaximizeBox = false;

            comboAssembly = new ComboBox();
            comboAssembly.Dock = DockStyle.Top;
            comboAssembly.DropDownStyle = ComboBoxStyle.DropDownList;
            comboAssembly.SelectedIndexChanged += delegate { FillTypes(); };

            listTypes = new ListBox();
            listTypes.Dock = DockStyle.Fill;
            listTypes.IntegralHeight = false;
            listTypes.DoubleClick += delegate { Accept(); };

            buttonsPanel = new UCButtonsPanel();
            buttonsPanel.Dock = DockStyle.Bottom;
            buttonsPanel.TextButton1 = "&Выбрать";
            buttonsPanel.TextButton2 = "&Отменить";
            buttonsPanel.ButtonOkClick += delegate { Accept(); };

            Controls.Add(listTypes);
            Controls.Add(comboAssembly);
            Controls.Add(buttonsPanel);
        }

        /// <summary>
        /// Начальный выбор и типы, которые должен реализовывать выбранный класс.
        /// </summary>
        public void Initialize(MetaNetType value, Type[] baseTypes)
        {
            this.value = value;
            // This must be set before the preselection below. Setting SelectedIndex raises
            // SelectedIndexChanged, and FillTypes filters by this array at once.
            this.baseTypes = baseTypes ?? new Type[0];
            comboAssembly.Items.Clear();
            foreach (string file in Directory.GetFiles(Utils.AppDir(), "*.dll"))
                comboAssembly.Items.Add(Path.GetFileNameWithoutExtension(file));
            if (value != null && !string.IsNullOrEmpty(value.AssemblyName))
            {
                // The extension is stripped on both sides, so a stored name with or without .dll
                // matches the listed entry.
                int index = comboAssembly.FindStringExact(Path.GetFileNameWithoutExtension(value.AssemblyName));
                if (index >= 0)
                    comboAssembly.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Выбранный тип; null, если выбор не сделан.
        /// </summary>
        public MetaNetType GetValue()
        {
            // Returns the value given to Initialize unless Accept replaced it, so cancelling keeps
            // the initial value.
            return value;
        }

        private void FillTypes()
        {
            listTypes.Items.Clear();
            string assemblyName = comboAssembly.SelectedItem as string;
            if (assemblyName == null)
                return;
            Type[] types;
            try
            {
                types = Assembly.LoadFrom(Utils.AppDir(assemblyName + ".dll")).GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // When some types cannot be loaded, the exception still carries the type array
                // with null in their places. Only the loadable types are kept.
                types = Array.FindAll(ex.Types, t => t != null);
            }
            catch (Exception ex)
            {
                // Any other load failure is logged and the list stays empty.
                Logger.ErrorException("Не удалось загрузить сборку " + assemblyName, ex);
                return;
            }
            List<string> names = new List<string>();
            foreach (Type type in types)
            {
                if (!type.IsClass || type.IsAbstract || !type.IsPublic)
                    continue;
                // A class passes if it is assignable to at least one of the base types, not
                // necessarily to all of them.
                if (baseTypes.Length > 0 && !Array.Exists(baseTypes, b => b.IsAssignableFrom(type)))
                    continue;
                // Only the attribute on the class itself counts. Because inherit is false, a class
                // deriving from a marked class is still listed.
                if (type.IsDefined(typeof(SkipActionAttribute), false))
                    continue;
                names.Add(type.FullName);
            }
            // An ordinal sort orders by character code, so uppercase names come before lowercase
            // ones.
            names.Sort(StringComparer.Ordinal);
            foreach (string name in names)
                listTypes.Items.Add(name);
            // If the earlier type name is not in the list, nothing is selected.
            if (value != null && value.TypeName != null)
                listTypes.SelectedItem = value.TypeName;
        }

        private void Accept()
        {
            string typeName = listTypes.SelectedItem as string;
            if (typeName == null)
                return;
            value = new MetaNetType();
            // Stored as listed, which is the file name without .dll.
            value.AssemblyName = (string)comboAssembly.SelectedItem;
            value.TypeName = typeName;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
