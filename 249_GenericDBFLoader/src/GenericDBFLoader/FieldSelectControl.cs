using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GenericDBFLoader
{
	/// <summary>
	/// UserControl, предст. ComboBox для выбора поля данных в DBF-файле, содержащего excel-данные
	/// </summary>
	public class FieldSelectControl : UserControl
	{
		private IContainer components;
		private Label lCaption;
		public ComboBox ComboFields;

		public FieldSelectControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Заголовок (отображается на тексте Label)
		/// </summary>
		public string Caption
		{
			get { return lCaption.Text; }
			set { lCaption.Text = value; }
		}

		/// <summary>
		/// Имя поля (таблицы), куда будет загружаться выбранное пользователем значение
		/// </summary>
		public string InvoiceField
		{
			get;
			set;
		}

		/// <summary>
		/// Текущее выбранное пользователем в ComboBox поле excel-файла
		/// </summary>
		public string DbfField
		{
			get
			{
				// With nothing selected this returns an empty string, never null.
				if (ComboFields.SelectedItem == null)
					return String.Empty;
				return ComboFields.SelectedItem.ToString();
			}
			set
			{
				ComboFields.SelectedItem = value;
			}
		}

		/// <summary>
        /// Перечень полей в ComboBox для выбора пользователем
		/// </summary>
		public ComboBox.ObjectCollection Items
		{
			get { return ComboFields.Items; }
		}

		/// <summary>
		/// Текст контрола (совпадает с заголовком)
		/// </summary>
		public override string Text
		{
			// Text and Caption share the label text.
			get { return Caption; }
			set { Caption = value; }
		}

		/// <summary>
		/// Инициализация контрола (ComboBox)
		/// </summary>
		/// <param name="invoiceField">Таблица (поле) в БД, куда будет загружаться выбранное пользователем значение</param>
		/// <param name="items">Перечень полей, предлагаемых пользователю для выбора</param>
		/// <param name="getDbfField">Делегат, возвращающий имя поля excel-файла для указанного в invoiceField значения</param>
		public void Init(string invoiceField, List<string> items, GetDbfFieldDelegate getDbfField)
		{
			Caption = Caption;
			InvoiceField = invoiceField;

			// The list is cleared even when items is null, which leaves nothing to choose.
			ComboFields.Items.Clear();
			if (items != null)
			{
				ComboFields.Items.AddRange(items.ToArray());

				// Если сохранено сопоставление для invoiceField, то отобразим его в ComboBox
				string dbfField = getDbfField(invoiceField) ?? String.Empty;
				// A saved mapping is shown only if it is one of the offered columns. A null from
				// the delegate counts as no mapping.
				DbfField = !String.IsNullOrEmpty(dbfField) && items.Contains(dbfField) ? dbfField : String.Empty;
			}
		}

		/// <summary>
        /// Обработчик события DragEnter - проверка типа переносимых пользователем данных
		/// </summary>
		private void ComboFields_DragEnter(object sender, DragEventArgs e)
		{
			// Если переносимое значение - не текст, то не будем его принимать
			if (e.Data.GetDataPresent(DataFormats.StringFormat))
				e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Обработчик события DragDrop - принимаем текст как имя поля, огранич. длиной 10
		/// </summary>
		private void ComboFields_DragDrop(object sender, DragEventArgs e)
		{
			// Определяем переносимый текст
			string dbfField = e.Data.GetData(DataFormats.StringFormat, true).ToString();
			
			// Длина имени DBF-поля не более 10 символов
			dbfField = dbfField.Trim();
			// For example, a dropped "SUPPLIER_NAME" becomes "SUPPLIER_N".
			if (dbfField.Length > 10)
				dbfField = dbfField.Substring(0, 10);
		
			// The combo is a drop-down list, so only a name that is among its items can become
			// selected.
			DbfField = dbfField;
		}

		/// <summary>
		/// Обработчик события KeyDown
		/// </summary>
		private void ComboFields_KeyDown(object sender, KeyEventArgs e)
		{
			// Обработка нажатия Ентер - перескочим на следующий контрол
			if (e.KeyData == Keys.Return)
			{
				e.Handled = true;
				// The arguments mean forward, tab stops only, nested controls, and wrap around, so
				// Enter on the last field goes back to the first. This requires the control to sit
				// on a form.
				FindForm().SelectNextControl(this, true, true, true, true);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			lCaption = new Label();
			ComboFields = new ComboBox();
			SuspendLayout();

			lCaption.Dock = DockStyle.Fill;
			lCaption.Location = new Point(0, 0);
			lCaption.Name = "lCaption";
			lCaption.Size = new Size(37, 21);
			lCaption.TabIndex = 0;
			lCaption.Text = "Поле:";
			lCaption.TextAlign = ContentAlignment.MiddleRight;

			ComboFields.AllowDrop = true;
			ComboFields.Dock = DockStyle.Right;
			ComboFields.DropDownStyle = ComboBoxStyle.DropDownList;
			ComboFields.FormattingEnabled = true;
			ComboFields.Location = new Point(37, 0);
			ComboFields.Name = "ComboFields";
			ComboFields.Size = new Size(150, 21);
			ComboFields.TabIndex = 1;
			ComboFields.DragDrop += new DragEventHandler(ComboFields_DragDrop);
			ComboFields.DragEnter += new DragEventHandler(ComboFields_DragEnter);
			ComboFields.KeyDown += new KeyEventHandler(ComboFields_KeyDown);

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(lCaption);
			Controls.Add(ComboFields);
			MaximumSize = new Size(800, 21);
			MinimumSize = new Size(150, 21);
			Name = "FieldSelectControl";
			Size = new Size(187, 21);
			ResumeLayout(false);
		}
	}
}
