/*
 * Runs the MDI shell of the client. InitializeForm rebuilds the menu and toolbar from a
 * MetaUserInterface and keeps each MetaAction in its item's Tag. Clicks go through RunAction, and
 * UpdateItems and SetGray later find items again by the codes held in that Tag. The status strip
 * shows the license text, the ES link text and the latest Notifier message, which a click forwards
 * back to Notifier. Methods that may be called from other threads first marshal themselves to the
 * UI thread, and closing the form removes the Notifier subscription and unregisters the form from
 * AppManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client.Report;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Главное окно клиента: меню и панель инструментов из интерфейса пользователя, окна форм
    /// внутри, строка состояния (лицензия, связь с ЕС, оповещения).
    /// </summary>
    public class ClientMainForm : Form
    {
        private readonly MenuStrip menuStrip = new MenuStrip();
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly StatusStrip statusStrip = new StatusStrip();
        private readonly ToolStripStatusLabel labelLicense = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel labelEs = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel labelMessage = new ToolStripStatusLabel();
        /// <summary>
        /// Original image of each item, recorded the first time SetGray touches it. Because of
        /// this, graying twice never grays an already grayed copy, and restoring brings back the
        /// real picture.
        /// </summary>
        private readonly Dictionary<ToolStripItem, Image> images = new Dictionary<ToolStripItem, Image>();
        /// <summary>
        /// The message shown in labelMessage, forwarded when the label is clicked.
        /// </summary>
        private MessageEventArgs lastMessage;

        public ClientMainForm()
        {
            IsMdiContainer = true;
            // Width and Height apply only when the user restores the window from maximized.
            WindowState = FormWindowState.Maximized;
            Width = 1024;
            Height = 768;
            MainMenuStrip = menuStrip;
            labelLicense.Spring = true;
            labelLicense.TextAlign = ContentAlignment.MiddleLeft;
            labelMessage.IsLink = true;
            labelMessage.Click += OnMessageClick;
            statusStrip.Items.Add(labelLicense);
            statusStrip.Items.Add(labelEs);
            statusStrip.Items.Add(labelMessage);
            Controls.Add(toolStrip);
            Controls.Add(menuStrip);
            Controls.Add(statusStrip);
            // Static event: the handler is removed in OnFormClosed, otherwise the closed form
            // would still receive messages.
            Notifier.MessageEvent += OnNotifierMessage;
        }

        /// <summary>Строит окно по интерфейсу вошедшего пользователя.</summary>
        public void InitializeForm()
        {
            InitializeForm(SecurityContextEx.UserInterface);
        }

        /// <summary>
        /// Строит меню и панель инструментов по интерфейсу userInterface (скрытые команды не
        /// показываются) и делает окно главным окном программы.
        /// </summary>
        public void InitializeForm(MetaUserInterface userInterface)
        {
            // The form is registered even when userInterface is null, which leaves the menus
            // empty.
            AppManager.ClientMainForm = this;
            LicenseText = AppManager.LicenseText;
            menuStrip.Items.Clear();
            toolStrip.Items.Clear();
            // The saved originals belong to the old items, which are discarded.
            images.Clear();
            if (userInterface == null)
                return;
            foreach (MetaAction action in userInterface.MenuItems)
            {
                // Only top-level items are built; CreateItem adds no drop-down items.
                if (action.Visible)
                    menuStrip.Items.Add(CreateItem(new ToolStripMenuItem(), action));
            }
            foreach (MetaActionAppButton button in userInterface.ToolBarButtons)
            {
                if (!button.Visible)
                    continue;
                // CreateItem returns the item it was given, so this cast always holds.
                ToolStripButton item = (ToolStripButton)CreateItem(new ToolStripButton(), button);
                item.DisplayStyle = button.DisplayStyle;
                item.TextImageRelation = button.TextImageRelation;
                item.AutoSize = button.AutoSize;
                toolStrip.Items.Add(item);
            }
            // An empty toolbar is hidden.
            toolStrip.Visible = toolStrip.Items.Count > 0;
        }

        private ToolStripItem CreateItem(ToolStripItem item, MetaAction action)
        {
            item.Text = action.Text;
            item.ToolTipText = action.ToolTip;
            item.Name = action.Mnemocode;
            // The Tag is how OnItemClick and UpdateItems get back to the action.
            item.Tag = action;
            item.Image = AppManager.ButtonImage(action.ButtonCode);
            item.Click += OnItemClick;
            return item;
        }

        /// <summary>
        /// Команда меню: модуль (тип NetType) выполняется, форма плагина (PluginCode) открывается.
        /// </summary>
        private void OnItemClick(object sender, EventArgs e)
        {
            MetaAction action = ((ToolStripItem)sender).Tag as MetaAction;
            if (action == null)
                return;
            // Errors from modules or forms are shown to the user and do not reach the message
            // loop.
            try
            {
                RunAction(action);
            }
            catch (Exception ex)
            {
                Logger.ShowError(ex);
            }
        }

        /// <summary>Выполняет команду меню или кнопку панели.</summary>
        public static void RunAction(MetaAction action)
        {
            // Menus supply only a type. Buttons supply a type and the form kind; without a button,
            // the form kind stays List.
            MetaNetType netType = null;
            Core.Enums.EFormKind formKind = Core.Enums.EFormKind.List;
            MetaActionAppMenu menu = action as MetaActionAppMenu;
            if (menu != null)
                netType = menu.NetType;
            MetaActionAppButton button = action as MetaActionAppButton;
            if (button != null)
            {
                netType = button.NetType;
                formKind = button.FormKind;
            }
            // A named type wins over PluginCode: the module runs and the plugin form is not
            // opened.
            if (netType != null && !string.IsNullOrEmpty(netType.TypeName))
            {
                IPluginModule module = MetaNetType.CreateInstance(netType) as IPluginModule;
                // Types that are not IPluginModule fail here with InvalidOperationException.
                if (module == null)
                    throw new InvalidOperationException(string.Format("{0} не является модулем программы", netType));
                module.Execute();
                return;
            }
            if (!string.IsNullOrEmpty(action.PluginCode))
                AppManager.Execute(action.PluginCode, formKind);
        }

        #region Команды окна

        private IEnumerable<ToolStripItem> AllItems()
        {
            List<ToolStripItem> list = new List<ToolStripItem>();
            // Depth-first: each item comes before its drop-down items.
            Collect(menuStrip.Items, list);
            Collect(toolStrip.Items, list);
            return list;
        }

        private static void Collect(ToolStripItemCollection items, List<ToolStripItem> list)
        {
            foreach (ToolStripItem item in items)
            {
                list.Add(item);
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                    Collect(dropDown.DropDownItems, list);
            }
        }

        /// <summary>
        /// Применяет change к командам с кодом code (код команды, её формы плагина или кнопки).
        /// </summary>
        public void UpdateItems(string code, Action<ToolStripItem> change)
        {
            // From another thread, the call is queued with BeginInvoke and returns before change
            // has run.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => UpdateItems(code, change)));
                return;
            }
            foreach (ToolStripItem item in AllItems())
            {
                MetaAction action = item.Tag as MetaAction;
                if (action == null)
                    continue;
                // Case-insensitive match on any of the three codes. Every matching item gets
                // change, so one code can hit both a menu item and a button.
                if (string.Equals(action.Mnemocode, code, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(action.PluginCode, code, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(action.ButtonCode, code, StringComparison.OrdinalIgnoreCase))
                    change(item);
            }
        }

        /// <summary>Серая (или обычная) картинка команды.</summary>
        public void SetGray(ToolStripItem item, bool gray)
        {
            Image original;
            if (!images.TryGetValue(item, out original))
            {
                original = item.Image;
                images[item] = original;
            }
            // Items without an image are left alone, though their null original is still
            // remembered.
            if (original == null)
                return;
            item.Image = gray ? ToolStripRenderer.CreateDisabledImage(original) : original;
        }

        /// <summary>Активирует окно form (развёрнутое из свёрнутого).</summary>
        public void ActivateMdiChildEx(Form form)
        {
            if (form == null)
                return;
            // A minimized child is set back to Normal before it is activated.
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            form.Activate();
        }

        #endregion

        #region Строка состояния

        public string LicenseText
        {
            get { return labelLicense.Text; }
            // null shows as an empty label.
            set { labelLicense.Text = value ?? string.Empty; }
        }

        /// <summary>Состояние связи с ЕС.</summary>
        public string StatusEsText
        {
            get { return labelEs.Text; }
            set { labelEs.Text = value ?? string.Empty; }
        }

        private void OnNotifierMessage(object sender, EventArgs e)
        {
            MessageEventArgs message = e as MessageEventArgs;
            // Filtered before marshalling, so empty events never cross to the UI thread.
            if (message == null || message.Value == null)
                return;
            if (InvokeRequired)
            {
                // Re-raised on the UI thread with the same sender and arguments.
                BeginInvoke(new EventHandler(OnNotifierMessage), sender, e);
                return;
            }
            lastMessage = message;
            labelMessage.Text = message.Value.Text;
            labelMessage.Visible = true;
        }

        private void OnMessageClick(object sender, EventArgs e)
        {
            MessageEventArgs message = lastMessage;
            // Hides the label and hands the stored message back to Notifier for handling.
            labelMessage.Visible = false;
            Notifier.OnSendMessageToHandleEvent(this, message);
        }

        #endregion

        /// <summary>
        /// Предложение обновиться до новой версии; можно вызывать из любого потока.
        /// </summary>
        public DialogResult ShowUpdateAvailableDialog(UpdateAvaibleParams updateParams)
        {
            if (InvokeRequired)
                return (DialogResult)Invoke(new Func<UpdateAvaibleParams, DialogResult>(ShowUpdateAvailableDialog), updateParams);
            // The text is the version, a line break, the description and a blank line, followed by
            // the critical date as day.month.year.
            string text = string.Format("Доступна новая версия программы {0}.{1}{2}{1}{1}Обновление обязательно с {3:dd.MM.yyyy}. Обновить сейчас?",
                updateParams.Version, Environment.NewLine, updateParams.UpdateDescription, updateParams.CriticalDate);
            return MessageBox.Show(this, text, "Обновление", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Notifier.MessageEvent -= OnNotifierMessage;
            // Cleared only if no other main form has registered since.
            if (AppManager.ClientMainForm == this)
                AppManager.ClientMainForm = null;
            base.OnFormClosed(e);
        }
    }
}
