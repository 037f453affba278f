using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.QueryExecutor.BusinessLogic;
using ralraRex.QueryExecutor.BusinessObject;

namespace ralraRex.QueryExecutor.Client
{
    /// <summary>
    /// Окно хода выполнения отчёта: по строке на этап (PRE-SQL, SQL, POST-SQL) с началом,
    /// окончанием и состоянием, ниже - сообщения сервера. Закрытие окна до конца выполнения
    /// прерывает его (владелец подписан на Closed).
    /// </summary>
    public class QueryExecuteForm : Form, ITracer
    {
        private readonly ListView listTasks = new ListView { Dock = DockStyle.Top, Height = 90, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
        private readonly TextBox textMessages = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly Button buttonBreak = new Button { Text = "Прервать", Dock = DockStyle.Bottom };
        private readonly Dictionary<string, ListViewItem> tasks = new Dictionary<string, ListViewItem>();

        public QueryExecuteForm()
        {
            Text = "Выполнение отчета";
            ClientSize = new Size(480, 260);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            listTasks.Columns.Add("Этап", 90);
            listTasks.Columns.Add("Начало", 130);
            listTasks.Columns.Add("Окончание", 130);
            listTasks.Columns.Add("Состояние", 120);
            Controls.Add(textMessages);
            Controls.Add(listTasks);
            Controls.Add(buttonBreak);
            buttonBreak.Click += (sender, e) => Close();
        }

        /// <summary>
        /// Выполнение идёт: окно можно только прервать.
        /// </summary>
        public bool IsStart
        {
            get { return buttonBreak.Visible; }
            set { buttonBreak.Visible = value; }
        }

        /// <summary>
        /// Число этапов, показанных в окне.
        /// </summary>
        public int TaskCount
        {
            get { return tasks.Count; }
        }

        /// <summary>
        /// Добавляет строку этапа или обновляет её, если этап с таким именем уже показан; окончание
        /// DateTime.MinValue - этап ещё идёт. Можно вызывать из рабочего потока.
        /// </summary>
        public void Add(string name, DateTime from, DateTime to, QueryExecuteMode mode)
        {
            if (InvokeRequired)
            {
                Invoke(new System.Action(() => Add(name, from, to, mode)));
                return;
            }

            ListViewItem item;
            if (!tasks.TryGetValue(name, out item))
            {
                item = new ListViewItem(new[] { name, "", "", "" });
                tasks.Add(name, item);
                listTasks.Items.Add(item);
            }
            item.SubItems[1].Text = from.ToString("dd.MM.yyyy HH:mm:ss");
            item.SubItems[2].Text = to == DateTime.MinValue ? "" : to.ToString("dd.MM.yyyy HH:mm:ss");
            item.SubItems[3].Text = QueryExecutorUtils.GetEnumDescriptions(typeof(QueryExecuteMode))[(int)mode];
        }

        /// <summary>
        /// Сообщение сервера (PRINT, RAISERROR) о ходе выполнения.
        /// </summary>
        public void Write(string message)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new System.Action(() => Write(message)));
                return;
            }
            textMessages.AppendText(message + Environment.NewLine);
        }
    }
}
