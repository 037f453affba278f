/*
 * Runs one exchange session as a job. The constructor builds six file processors that share one
 * local session folder and the configured URL, and routes their progress events into this task's
 * own Progress event. Execute checks the settings and the download manager, then runs the
 * processors one after another. Dispose detaches the handlers and deletes the shared folder, so it
 * belongs after Execute finishes.
 */
using System;
using ralraRex.UpdateServer.Common.Tasks;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
    class Task : ITask, IDisposable
    {
        private readonly IJobContext _context;
        private readonly TaskSettings _settings;
        /// <summary>
        /// Created once per task and shared by every processor; Dispose deletes it.
        /// </summary>
        private readonly string _sessionFolder;
        private readonly GoodsProcessor _goodsProcessor;
        private readonly AUProcessor _auProcessor;
        private readonly SupplierProcessor _supplierProcessor;
        private readonly StoreProcessor _storeProcessor;
        private readonly UserProcessor _userProcessor;
        private readonly InvoiceSupplierCodeProcessor _invoiceSupplierCodePorcessor;

        /// <summary>
        /// The URL is passed to the processors here even when it is empty; Execute is where it is
        /// rejected.
        /// </summary>
        public Task (IJobContext context, TaskSettings settings)
        {
            _context = context;
            _settings = settings;
            _sessionFolder = DirUtils.CreateLocalSessionDir();

            _goodsProcessor = new GoodsProcessor(settings.Url, _sessionFolder);
            _goodsProcessor.Progress += new Action<TaskProgressEventArgs>(OnProgress);

            _auProcessor = new AUProcessor(settings.Url, _sessionFolder);
            _auProcessor.Progress += new Action<TaskProgressEventArgs>(OnProgress);

            _supplierProcessor = new SupplierProcessor(settings.Url, _sessionFolder);
            _supplierProcessor.Progress += new Action<TaskProgressEventArgs>(OnProgress);

            _invoiceSupplierCodePorcessor = new InvoiceSupplierCodeProcessor(settings.Url, _sessionFolder);
            _invoiceSupplierCodePorcessor.Progress += new Action<TaskProgressEventArgs>(OnProgress);

            _storeProcessor = new StoreProcessor(settings.Url, _sessionFolder);
            _storeProcessor.Progress += new Action<TaskProgressEventArgs>(OnProgress);

            _userProcessor = new UserProcessor(settings.Url, _sessionFolder);
            _userProcessor.Progress += new Action<TaskProgressEventArgs>(OnProgress);
        }

        #region ITask Members

        /// <summary>
        /// Removing a new Action works because delegate equality compares target and method, so
        /// each call removes the handler added in the constructor.
        /// </summary>
        public void Dispose()
        {
            _goodsProcessor.Progress -= new Action<TaskProgressEventArgs>(OnProgress);
            _auProcessor.Progress -= new Action<TaskProgressEventArgs>(OnProgress);
            _supplierProcessor.Progress -= new Action<TaskProgressEventArgs>(OnProgress);
            _invoiceSupplierCodePorcessor.Progress -= new Action<TaskProgressEventArgs>(OnProgress);
            _storeProcessor.Progress -= new Action<TaskProgressEventArgs>(OnProgress);
            _userProcessor.Progress -= new Action<TaskProgressEventArgs>(OnProgress);

            DirUtils.RemoveDir(_sessionFolder);
        }

        /// <summary>
        /// An empty or whitespace URL, or a missing download manager, stops the run before any
        /// processor starts.
        /// </summary>
        public void Execute()
        {
            if (string.IsNullOrWhiteSpace(_settings.Url))
                throw new Exception("Не указан URL");

            var dmHost = _context.ClientCollection.DownloadManager;
            if (dmHost == null)
                throw new Exception("Не найден менеджер загрузок");

            // Processors run sequentially in this order, not in construction order; an exception
            // from one propagates and skips all that follow.
            _goodsProcessor.Process(dmHost);
            _auProcessor.Process(dmHost);
            _storeProcessor.Process(dmHost);
            _supplierProcessor.Process(dmHost);
            _invoiceSupplierCodePorcessor.Process(dmHost);
            _userProcessor.Process(dmHost);
        }

        public event Action<TaskProgressEventArgs> Progress;

        /// <summary>
        /// Forwards each processor's progress to this task's subscribers; with none attached the
        /// event is dropped.
        /// </summary>
        private void OnProgress(TaskProgressEventArgs e)
        {
            if (Progress != null)
                Progress(e);
        }

        #endregion
    }
}
