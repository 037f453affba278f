/*
 * Edits a SERIES: the number and two optional dates in a top panel, and the certificates in a grid
 * filling the rest. Object2Control wraps the series' own certificate list in a BindingList, so
 * grid adds, edits and deletes change series.Certificates directly. The header fields are copied
 * back only in Control2Object. Unchecked date pickers stand for DateTime.MinValue in both
 * directions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Series.New.BusinessObject;

namespace ralraRex.CommonEx.Series.New.Client
{
    /// <summary>
    /// Карточка серии: номер, срок годности, дата производства и сертификаты соответствия.
    /// </summary>
    public class SeriesForm : BaseForm, IBaseFormMethods
    {
        private readonly TextBox tbNumber = new TextBox();
        private readonly DateTimePicker dtBestBefore = new DateTimePicker();
        private readonly DateTimePicker dtProduction = new DateTimePicker();
        private readonly DataGridView gridCertificates = new DataGridView();
        /// <summary>
        /// Sits between the grid and the list, so each load only swaps its DataSource while the
        /// grid's columns stay bound.
        /// </summary>
        private readonly BindingSource certificates = new BindingSource();

        public SeriesForm()
        {
            Text = "Серия";
            Size = new Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
            // The fixed height of 90 holds the three rows. The grid fills everything below.
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, RowCount = 3, Height = 90 };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddRow(panel, 0, "Серия", tbNumber);
            AddRow(panel, 1, "Срок годности", dtBestBefore);
            AddRow(panel, 2, "Дата производства", dtProduction);
            foreach (DateTimePicker picker in new[] { dtBestBefore, dtProduction })
            {
                picker.Format = DateTimePickerFormat.Short;
                picker.ShowCheckBox = true;
            }
            gridCertificates.Dock = DockStyle.Fill;
            // Only the five columns added below are shown, so the Guid keys stay hidden. Each
            // DataPropertyName must match a CERTIFICATE property name.
            gridCertificates.AutoGenerateColumns = false;
            AddColumn("CERT_NUMBER", "Сертификат");
            AddColumn("CERT_DATE", "Дата");
            AddColumn("CERT_END_DATE", "Действует до");
            AddColumn("ISSUED_BY", "Кем выдан");
            AddColumn("CERT_OWN", "Держатель");
            gridCertificates.DataSource = certificates;
            Controls.Add(gridCertificates);
            Controls.Add(panel);
            // The grid is brought to the front, so docking lays out the Top panel first and the
            // grid's Fill takes the remaining area.
            gridCertificates.BringToFront();
        }

        private static void AddRow(TableLayoutPanel panel, int row, string caption, Control control)
        {
            panel.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            control.Dock = DockStyle.Fill;
            panel.Controls.Add(control, 1, row);
        }

        private void AddColumn(string property, string caption)
        {
            // Name is set to the property, so columns can be found by property name.
            gridCertificates.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = caption, Name = property });
        }

        public string DocumentType
        {
            get { return "SERIES"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            SERIES series = (SERIES)editObject;
            tbNumber.Text = series.SERIES_NUMBER;
            SetDate(dtBestBefore, series.BEST_BEFORE);
            SetDate(dtProduction, series.DATE_PRODUCTION);
            // Rows added in the grid become new CERTIFICATE objects with empty Guid keys.
            // SERIES_BL.Save assigns those keys when it writes them.
            certificates.DataSource = new BindingList<CERTIFICATE>(series.Certificates);
        }

        public void Control2Object(IBusinessObject editObject)
        {
            SERIES series = (SERIES)editObject;
            // Commits a cell still being edited, so its value reaches the certificate before the
            // series is saved.
            gridCertificates.EndEdit();
            series.SERIES_NUMBER = tbNumber.Text.Trim();
            // Only the date part is stored. An unchecked picker clears the date to
            // DateTime.MinValue.
            series.BEST_BEFORE = dtBestBefore.Checked ? dtBestBefore.Value.Date : DateTime.MinValue;
            series.DATE_PRODUCTION = dtProduction.Checked ? dtProduction.Value.Date : DateTime.MinValue;
        }

        public void SetControlsState(bool canModify)
        {
            tbNumber.ReadOnly = !canModify;
            dtBestBefore.Enabled = canModify;
            dtProduction.Enabled = canModify;
            // Read-only mode also blocks adding and deleting rows, since ReadOnly alone does not
            // stop them.
            gridCertificates.ReadOnly = !canModify;
            gridCertificates.AllowUserToAddRows = canModify;
            gridCertificates.AllowUserToDeleteRows = canModify;
        }

        /// <summary>Серия без номера не сохраняется.</summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            if (string.IsNullOrEmpty(((SERIES)editObject).SERIES_NUMBER))
            {
                ValidationUtils.ShowError("Не указан номер серии");
                return false;
            }
            return true;
        }

        private static void SetDate(DateTimePicker picker, DateTime date)
        {
            // For DateTime.MinValue the picker is only unchecked, because that value is below
            // MinDate and assigning it would throw.
            picker.Checked = date != DateTime.MinValue;
            if (date != DateTime.MinValue)
                picker.Value = date;
        }
    }
}
