using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using ralraRex.DownloadManager.Common;
using ralraRex.DownloadManager.Properties;
using ralraRex.Hosts;
using ralraRex.Hosts.HostClient;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager
{
    /// <summary>
    /// Message-loop context for the "/config" modes: it shows one settings form and ends the loop
    /// as soon as that form closes.
    /// </summary>
    internal class DownloadManagerSettingsApplicationContext : ApplicationContext
    {
        public DownloadManagerSettingsApplicationContext(IDownloadManagerCachedSettings settings)
        {
            var form = new SettingsForm(settings);
            form.Closed += (sender, args) => ExitThread();
            form.Show();
        }
    }

    internal class DownloadManagerApplicationContext : ApplicationContext
    {
        private SettingsForm form;

        /// <summary>
        /// Switches the current thread's culture and UI culture to ru-RU, then builds the tray icon
        /// and its two-item menu; it uses the resources field, which is initialized before the
        /// constructor body runs.
        /// </summary>
        private void InitializeComponent()
        {
            var ci = CultureInfo.CreateSpecificCulture("ru-RU");
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            this.components = new System.ComponentModel.Container();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiClose = new System.Windows.Forms.ToolStripMenuItem();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon) (resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Менеджер загрузок";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.OnSettingsClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSettings,
            this.tsmiClose});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(135, 48);
            // 
            // tsmiSettings
            // 
            this.tsmiSettings.Name = "tsmiSettings";
            this.tsmiSettings.Size = new System.Drawing.Size(134, 22);
            this.tsmiSettings.Text = "Настройки";
            this.tsmiSettings.Click += new System.EventHandler(this.OnSettingsClick);
            // 
            // tsmiClose
            // 
            this.tsmiClose.Name = "tsmiClose";
            this.tsmiClose.Size = new System.Drawing.Size(134, 22);
            this.tsmiClose.Text = "Выход";
            this.tsmiClose.Click += new System.EventHandler(this.OnExitClick);
        }

        private IContainer components;

        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tsmiSettings;
        private ToolStripMenuItem tsmiClose;
        /// <summary>
        /// This context subscribes to this service's events and disposes it.
        /// </summary>
        private readonly IDownloadManagerService _service;

        /// <summary>
        /// Disconnected gives a grayed icon crossed by a red line, Connecting gives a grayed icon,
        /// and Connected gives the unaltered resource icon; any other value throws.
        /// </summary>
        private Icon StateIcon(DownloadManagerConnectionState state)
        {
            var icon = (Icon) (resources.GetObject("notifyIcon1.Icon"));

            switch (state)
            {
                case DownloadManagerConnectionState.Disconnected:
                {
                    return GrayScaleIcon(icon, true);
                }
                case DownloadManagerConnectionState.Connecting:
                {
                    return GrayScaleIcon(icon, false);
                }
                case DownloadManagerConnectionState.Connected:
                {
                    return icon;
                }
                default:
                    throw new ArgumentOutOfRangeException("state");
            }
        }

        /// <summary>
        /// Draws the icon in the disabled gray style onto a bitmap of the same size and can add a
        /// 2-pixel red diagonal from the bottom-left to the top-right corner.
        /// </summary>
        private Icon GrayScaleIcon(Icon icon, bool drawRedLine)
        {
            using (var b = new Bitmap(icon.Width, icon.Height))
            {
                using (var gr = Graphics.FromImage(b))
                {
                    ControlPaint.DrawImageDisabled(gr, icon.ToBitmap(), 0, 0, Color.Empty);

                    if (drawRedLine)
                    {
                        var brush = new SolidBrush(Color.Red);
                        var pen = new Pen(brush);
                        pen.Width = 2f;
                        gr.DrawLine(pen, 0, icon.Height, icon.Width, 0);
                    }
                }
                // GetHicon allocates an unmanaged handle; the returned icon is cloned from it so
                // that the finally block can release the handle with DestroyIcon, even if cloning
                // throws.
                var hIcon = b.GetHicon();
                try
                {
                    using (var tmp = Icon.FromHandle(hIcon))
                    {
                        return (Icon) tmp.Clone();
                    }
                }
                finally
                {
                    DestroyIcon(hIcon);
                }
            }
        }

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        ComponentResourceManager resources =
          new ComponentResourceManager(typeof (SettingsForm));

        /// <summary>
        /// The handlers are attached before Start or BeginAutoConnect runs, so state changes raised
        /// during startup still update the icon. Only these two service types are accepted; any
        /// other throws.
        /// </summary>
        public DownloadManagerApplicationContext(IDownloadManagerService service, bool showForm)
        {
            _service = service;
            InitializeComponent();
            notifyIcon1.Icon = StateIcon(_service.ConnectionState);
            notifyIcon1.Visible = true;
            if (showForm)
            {
                OnSettingsClick(tsmiSettings, EventArgs.Empty);
            }
            _service.ConnectionStateChanged += OnConnectionStateChanged;
            _service.OldVersionError += OnOldVersionError;
            if (_service is DownloadManagerService)
            {
                ((DownloadManagerService) _service).Start();
            }
            else if (_service is DownloadManagerSettingsManager)
            {
                ((DownloadManagerSettingsManager) _service).BeginAutoConnect();
            }
            else
            {
                throw new ArgumentException("service");
            }
        }

        /// <summary>
        /// Detaches both handlers before disposing the service; the service must be castable to
        /// IDisposable.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _service.ConnectionStateChanged -= OnConnectionStateChanged;
                _service.OldVersionError -= OnOldVersionError;
                ((IDisposable) _service).Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A new form is created only when none exists yet or the previous one was disposed;
        /// otherwise the existing window is shown and brought to the front.
        /// </summary>
        private void OnSettingsClick(object sender, EventArgs e)
        {
            if (form == null || form.IsDisposed)
            {
                form = new SettingsForm(_service);
            }
            form.Show();
            form.Activate();
        }

        private void OnExitClick(object sender, EventArgs e)
        {
            ExitThread();
        }

        /// <summary>
        /// The new icon is swapped in before the previous one is disposed, so the tray never shows
        /// a disposed icon.
        /// </summary>
        private void OnConnectionStateChanged(EventArgs obj)
        {
            var oldIcon = notifyIcon1.Icon;
            notifyIcon1.Icon = StateIcon(_service.ConnectionState);
            if (oldIcon != null)
            {
                oldIcon.Dispose();
            }
        }

        /// <summary>
        /// Prepares a client update and shows its progress in a form. If Prepare and StartUpdater
        /// succeed, the loop ends at once. If either throws, the form shows the message and the
        /// loop ends only when the user closes the form. The cast requires the settings-manager
        /// service type.
        /// </summary>
        private void OnOldVersionError(EventArgs obj)
        {
            ClientUpdater2 updater = ((DownloadManagerSettingsManager) _service).GetClientUpdater();
            PrepareUpdateProgressForm form = new PrepareUpdateProgressForm();

            updater.Progress += form.Progress;
            form.Show();
            try
            {
                updater.Prepare();
                ((DownloadManagerSettingsManager) _service).StartUpdater();
            }

            catch (Exception e)
            {
                form.Closed += (sender, args) => ExitThread();
                form.Error(e.Message);
                return;
            }
            ExitThread();
        }
    }
    
    class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Logger.CheckLogConfig("NLog.config");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Each switch counts only as the sole argument: "/connect /minimized" skips both
            // branches and only suppresses the form.
            if (args != null && args.Length == 1 && args[0] == "/config")
            {
                IDownloadManagerCachedSettings settings = new DownloadManagerCachedSettings(new ConfigurationAppSettings());
                var context = new DownloadManagerSettingsApplicationContext(settings);
                Application.Run(context);
                return;
            }
            if (args != null && args.Length == 1 && args[0].StartsWith("/config:"))
            {
                // For example, "/config:dm.xml" becomes "dm.xml".
                var fileName = args[0].Replace("/config:", "");
                IDownloadManagerCachedSettings settings = new DownloadManagerCachedSettings(new XmlAppSettings(fileName));
                var context = new DownloadManagerSettingsApplicationContext(settings);
                Application.Run(context);
                return;
            }

            IAppSettings appSettings = new ConfigurationAppSettings();
            ServiceManagerConfig config;

            if (args != null && args.Length == 1 && args[0] == "/connect")
            {
                config = ServiceManagerConfig.Read(appSettings);

                using (var form = new RemoteServiceConnectForm())
                {
                    // In-process starts checked when no host is stored; choosing it saves an empty
                    // host, which later selects the local service.
                    form.InProc = string.IsNullOrEmpty(config.ServiceHost);
                    form.Host = config.ServiceHost;
                    form.Port = config.ServicePort;
                    form.Text = "Менеджер загрузок";
                    // Cancelling exits without saving or starting anything.
                    if (form.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    ServiceManagerConfig.Write(appSettings, form.InProc ? string.Empty : form.Host, form.Port);
                }
            }

            IDownloadManagerService service = null;
            // Read again so that a host just saved takes effect.
            config = ServiceManagerConfig.Read(appSettings);

            var host = config.ServiceHost;

            if (string.IsNullOrEmpty(host))
            {
                try
                {
                    // If this throws, the error is shown and the application quits with no
                    // fallback to a remote connection.
                    service = new DownloadManagerService(ClientType2.DownloadManager);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // The service is still null here only when a host is configured.
            if (service == null)
            {
                var url = DownloadManagerSettingsManager.GetServiceUri(host, config.ServicePort);
                service = new DownloadManagerSettingsManager(url);
            }

            // The settings form opens at startup unless any argument is "/minimized".
            var showSettingsForm = args != null ? !args.Contains("/minimized") : true;

            var trayContext = new DownloadManagerApplicationContext(service, showSettingsForm);
            Application.Run(trayContext);
        }
    }
}
