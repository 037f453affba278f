/*
 * Looks up a marking code. On Enter the typed or scanned text is normalised through
 * GTINUtilsEx.KizCorrect, and a resulting GTIN_SGTIN_SSCC code is raised through KizInfoReceived
 * to the listener on the IKizInfoView side. The listener answers through SetDatasource for the
 * attribute/value grid and through WriteError, WriteInfo or WriteWait for the status line. These
 * methods first check which thread they are on, so they may be called from a worker thread.
 * Closing the form raises ViewClosed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.KizPresentation;

namespace ralraRex.Kiz.Presentations.BasePresentations
{
    /// <summary>
    /// Окно сведений о КИЗ: код сканируется (или вводится) в строку ввода, по Enter он передается
    /// представлению; сведения выводятся таблицей "атрибут - значение", сообщения - строкой состояния.
    /// </summary>
    public class KizInfoSimpleForm : Form, IKizInfoView
    {
        private readonly TextBox _tbKiz;
        private readonly DataGridView _grid;
        private readonly Label _lblMessage;

        public event Action<string> KizInfoReceived;

        public event Action ViewClosed;

        public KizInfoSimpleForm()
        {
            _tbKiz = new TextBox { Dock = DockStyle.Top, Name = "tbKiz" };
            _tbKiz.KeyDown += TbKizKeyDown;

            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                Name = "grid",
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            // AutoGenerateColumns is off, so only the Attribute and Value properties of each bound
            // row are shown.
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Attribute", HeaderText = "Атрибут", Width = 260 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Value", HeaderText = "Значение", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });

            _lblMessage = new Label { Dock = DockStyle.Bottom, Height = 40, Name = "lblMessage" };

            // The fill grid is added first so it is docked last and takes only the room left by
            // the top text box and the bottom label.
            Controls.Add(_grid);
            Controls.Add(_tbKiz);
            Controls.Add(_lblMessage);
            ClientSize = new Size(600, 420);
            Name = "KizInfoSimpleForm";
            Text = "Информация о КИЗ";
            FormClosed += (sender, e) => ViewClosed?.Invoke();
        }

        private void TbKizKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
                return;

            // Suppressing the key keeps Enter from reaching the text box.
            e.SuppressKeyPress = true;
            string kizText = _tbKiz.Text.Trim();
            // The box is cleared before any check, so it is empty for the next scan even when the
            // code is rejected.
            _tbKiz.Clear();
            if (kizText.Length == 0)
                return;

            var item = new KizItem { KIZ = GTINUtilsEx.KizCorrect(Kz.UI, kizText) };
            string code = item.GTIN_SGTIN_SSCC;
            // An unrecognised code only reports an error; no event is raised.
            if (string.IsNullOrWhiteSpace(code))
            {
                WriteError("Код не распознан: " + kizText);
                return;
            }
            KizInfoReceived?.Invoke(code);
        }

        public void SetDatasource(object datasource)
        {
            // When the helper returns true, the lambda, which repeats this same call, takes over
            // and this call ends; otherwise the grid is bound here.
            if (GTINUtilsEx.IsInvokeRequired(Kz.UI, this, () => SetDatasource(datasource)))
                return;
            _grid.DataSource = datasource;
        }

        public void WriteError(string error)
        {
            WriteMessage(error, Color.DarkRed);
        }

        public void WriteInfo(string info)
        {
            WriteMessage(info, Color.DarkGreen);
        }

        public void WriteWait(string wait)
        {
            WriteMessage(wait, Color.DimGray);
        }

        private void WriteMessage(string text, Color color)
        {
            if (GTINUtilsEx.IsInvokeRequired(Kz.UI, this, () => WriteMessage(text, color)))
                return;
            _lblMessage.ForeColor = color;
            _lblMessage.Text = text;
        }
    }
}
