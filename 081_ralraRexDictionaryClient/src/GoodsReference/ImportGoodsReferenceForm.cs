/*
 * Collects a supplier and an import file, then passes both to ImportGoodsReferenceDBFProvider to
 * run the goods reference import. Choosing a file with the file field's select button stores a
 * FileInfo in mFileInfo and shows its full path. Choosing a supplier fills the supplier field's
 * name and ValueId. Each text change in either field recomputes whether the Import button, which
 * starts disabled, is enabled. Clicking Import runs the import and then closes the form; any
 * exception from a handler, including the two that acImport throws for a missing file or supplier,
 * goes to Logger.Exception and the form stays open.
 */
using System;
using System.IO;
using ralraRex.Common.ImpExp;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ToolTipIcon = System.Windows.Forms.ToolTipIcon;

namespace ralraRex.Dictionary.Client.GoodsReference
{
    /// <summary>
    /// Форма импорта справочных данных по товару
    /// </summary>
    public class ImportGoodsReferenceForm : System.Windows.Forms.Form
    {
        #region Какие-либо поля

        /// <summary>
        /// Дополнительный объект для работы с файлом
        /// </summary>
        private FileInfo mFileInfo;

        #endregion

        #region Конструктор

        /// <summary>
        /// Controls exist only after InitializeComponent, so every handler and helper assumes the
        /// constructor has finished.
        /// </summary>
        public ImportGoodsReferenceForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Методы закрытые

        /// <summary>
        /// Получить имя файла
        /// </summary>
        private void acGetFileName()
        {
            //Экземпляр класса по работе с диалогами с параметрами
            ImpExpDBFFileDialog file = new ImpExpDBFFileDialog(EFileDialogsType.OpenFile);
            //Если диалог был закрыт по кнопке ОК
            if (file.RunDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //Получить имя выбранного файла
                mFileInfo = new FileInfo(file.Dialog.FileName);
                //Если указатель не нулевой
                if (mFileInfo != null) //Установить имя файла
                    cbeFileName.Value = mFileInfo.FullName;
                else //Иначе - очистить имя файла
                    cbeFileName.Value = string.Empty;
            }
        }

        /// <summary>
        /// Начать импорт
        /// </summary>
        private void acImport()
        {
            //Если дополнительный объект по работе с файлом - не нулевой
            if (mFileInfo != null)
            {
                //Если выбран поставщик
                if (cbeSupplier.ValueId != 0)
                {
                    //Создать объект обработки файла справочника
                    ImportGoodsReferenceDBFProvider provider =
                        new ImportGoodsReferenceDBFProvider(mFileInfo, cbeSupplier.ValueId);
                    //Запустить импорт
                    provider.RunImport();
                }
                else //Иначе - выбросить исключение о невозможности импорта без выбора поставщика
                    throw new Exception(
                        "Не выбран поставщик! Импортирование невозможно.");
            }
            else //Иначе - выбросить исключение о невозможности импорта без выбора файла
                throw new Exception(
                    "Не выбран файл импорта! Импортирование невозможно.");
        }

        /// <summary>
        /// Закрыть форму
        /// </summary>
        private void acClose()
        {
            //Закрыть форму
            Close();
        }

        /// <summary>
        /// Проверить доступность импорта
        /// </summary>
        private bool acAllowImport()
        {
            // Checks only the displayed texts, not mFileInfo or ValueId; for example, a chosen
            // supplier with an empty file field gives false. acImport repeats its own checks on
            // mFileInfo and ValueId and throws if either is missing.
            return !string.IsNullOrEmpty(cbeFileName.Value) && !string.IsNullOrEmpty(cbeSupplier.Value);
        }

        /// <summary>
        /// Получить информацию о поставщике
        /// </summary>
        private void acGetSupplier()
        {
            // The using block disposes the selection wrapper after the dialog, whatever it
            // returns.
            using (ContractorSelectWrapper view = new ContractorSelectWrapper())
            {
                // Limits the choice to suppliers. A cancelled dialog, a null contractor or one
                // with ID_CONTRACTOR 0 leaves the field's current name and id unchanged.
                view.ContractorGroup = EContractorGroup.Supplier;
                view.IdContractor = 0;
                //Если диалог был закрыт по кнопке ОК
                if (view.Show() == EChooseResult.OK)
                {
                    //Получить информацию о выбранном поставщике
                    CONTRACTOR newValue = view.Contractor;
                    //Если объект ненулевой
                    if (newValue != null && newValue.ID_CONTRACTOR != 0)
                    {
                        //Установить отображаемую информацию о поставщике
                        cbeSupplier.Value = newValue.NAME;
                        //Установить идентификатор поставщика
                        cbeSupplier.ValueId = newValue.ID_CONTRACTOR;
                    }
                }
            }
        }

        #endregion

        #region Обработчики событий

        /// <summary>
        /// Обработка события Click - Кнопка отменить
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            // Any failure while closing is logged and not passed on to the event loop.
            try
            {
                acClose();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Обработка события Click - Кнопка импорт
        /// </summary>
        private void btImport_Click(object sender, EventArgs e)
        {
            // acClose runs only if acImport returns normally. If the file or supplier is missing,
            // or the provider fails, the exception skips the close, is logged, and the dialog
            // stays open for another try.
            try
            {
                //Начать импорт справочных данных по товару
                acImport();
                //Закрыть форму
                acClose();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Обработка события CollectionButtonClick - Поле "Имя файла"
        /// </summary>
        private void cbeFileName_CollectionButtonClick(object sender, CollectionButtonEventArgs e)
        {
            // Only button index 0 opens the file dialog; it is the select button, added to Buttons
            // first. Other indexes, such as the delete button added second, do nothing in this
            // handler.
            try
            {
                //Получить индекс нажатой кнопки
                int buttonIndex = e.ButtonIndex;
                //В зависимости от индекса кнопки
                switch (buttonIndex)
                {
                    //Первая кнопка
                    case 0:
                        {
                            //Получить имя файла
                            acGetFileName();
                            //Выход
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Обработка события TextChanged - Поле "Имя файла"
        /// </summary>
        private void cbeFileName_TextChanged(object sender, EventArgs e)
        {
            // Runs whenever the field's text changes, so a newly chosen or emptied path
            // re-evaluates the Import button at once.
            try
            {
                //Доступность кнопки импорта - в зависимости от проверки о возможности импорта
                btImport.Enabled = acAllowImport();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Обработка события TextChanged - Поле "Поставщик"
        /// </summary>
        private void cbeSupplier_TextChanged(object sender, EventArgs e)
        {
            // The same re-evaluation as for the file field, so whichever field changes last
            // decides the button state.
            try
            {
                //Доступность кнопки импорта - в зависимости от проверки о возможности импорта
                btImport.Enabled = acAllowImport();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Обработка события CollectionButtonClick - Поле "Поставщик"
        /// </summary>
        private void cbeSupplier_CollectionButtonClick(object sender, CollectionButtonEventArgs e)
        {
            // As with the file field, only index 0 (the select button) acts here, opening the
            // supplier selection.
            try
            {
                //Получить индекс нажатой кнопки
                int buttonIndex = e.ButtonIndex;
                //В зависимости от индекса кнопки
                switch (buttonIndex)
                {
                    //Первая кнопка
                    case 0:
                        {
                            //Получить данные о выбранном поставщике
                            acGetSupplier();
                            //Выход
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        #endregion

        #region Разметка формы

        /// <summary>
        /// Owns the tooltip and every control built with it in InitializeComponent, and is released
        /// in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ralraRexButton btImport;
        private ralraRexButton btCancel;
        private ralraRexLabel lblFileNameDesc;
        private ralraRexCollectionButtonEdit cbeFileName;
        private ralraRexCollectionButton cbtSelectFileName;
        private System.Windows.Forms.ToolTip ttMain;
        private ralraRexCollectionButton cbtDeleteFileName;
        private ralraRexCollectionButtonEdit cbeSupplier;
        private ralraRexCollectionButton cbtSelectSupplier;
        private ralraRexCollectionButton cbtDeleteSupplier;
        private ralraRexLabel lblSupplierDesc;

        /// <summary>
        /// Components are released only on an explicit dispose, not from a finalizer path; the base
        /// Form then frees the window itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the supplier field at the top (tab index 1) and the file field below it (tab
        /// index 3), matching the numbered labels. Both fields are ReadOnly and required. In each
        /// field the select button is the action button bound to Space, and the delete button is
        /// bound to Delete. btImport is created disabled, so only the TextChanged handlers can
        /// enable it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ttMain = new System.Windows.Forms.ToolTip(components);
            cbeFileName = new ralraRexCollectionButtonEdit(components);
            cbtSelectFileName = new ralraRexCollectionButton(components);
            cbtDeleteFileName = new ralraRexCollectionButton(components);
            btCancel = new ralraRexButton(components);
            btImport = new ralraRexButton(components);
            cbeSupplier = new ralraRexCollectionButtonEdit(components);
            cbtSelectSupplier = new ralraRexCollectionButton(components);
            cbtDeleteSupplier = new ralraRexCollectionButton(components);
            lblFileNameDesc = new ralraRexLabel(components);
            lblSupplierDesc = new ralraRexLabel(components);
            cbeFileName.SuspendLayout();
            cbeSupplier.SuspendLayout();
            SuspendLayout();
            // 
            // ttMain
            // 
            ttMain.ToolTipIcon = ToolTipIcon.Info;
            ttMain.ToolTipTitle = "Описание";
            // 
            // cbeFileName
            // 
            cbeFileName.ActionButton = cbtSelectFileName;
            cbeFileName.BackColor = System.Drawing.SystemColors.Window;
            cbeFileName.Buttons.Add(cbtSelectFileName);
            cbeFileName.Buttons.Add(cbtDeleteFileName);
            cbeFileName.Controls.Add(cbtSelectFileName);
            cbeFileName.Controls.Add(cbtDeleteFileName);
            cbeFileName.DataMember = null;
            cbeFileName.DataMemberId = "";
            cbeFileName.EnterMoveNextControl = true;
            cbeFileName.Location = new System.Drawing.Point(15, 64);
            cbeFileName.Name = "cbeFileName";
            cbeFileName.NumericOnly = false;
            cbeFileName.ReadOnly = true;
            cbeFileName.Size = new System.Drawing.Size(409, 20);
            cbeFileName.TabIndex = 3;
            ttMain.SetToolTip(cbeFileName, "Путь к файлу импорта");
            cbeFileName.Value = "";
            cbeFileName.ValueId = 0;
            cbeFileName.ValueRequired = true;
            cbeFileName.CollectionButtonClick += new ralraRexCollectionButtonEdit.CollectionButtonClickEventHandler(cbeFileName_CollectionButtonClick);
            cbeFileName.TextChanged += new EventHandler(cbeFileName_TextChanged);
            // 
            // cbtSelectFileName
            // 
            cbtSelectFileName.ButtonShortcut = System.Windows.Forms.Keys.Space;
            cbtSelectFileName.ButtonStyle = ECollectionButtonStyle.Select;
            cbtSelectFileName.Cursor = System.Windows.Forms.Cursors.Arrow;
            cbtSelectFileName.DataMember = "";
            cbtSelectFileName.DataMemberId = "";
            cbtSelectFileName.Dock = System.Windows.Forms.DockStyle.Right;
            cbtSelectFileName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cbtSelectFileName.Location = new System.Drawing.Point(369, 0);
            cbtSelectFileName.Name = "cbtSelectFileName";
            cbtSelectFileName.ParentCtrl = cbeFileName;
            cbtSelectFileName.Size = new System.Drawing.Size(20, 16);
            cbtSelectFileName.TabIndex = 0;
            cbtSelectFileName.TabStop = false;
            cbtSelectFileName.Text = "...";
            ttMain.SetToolTip(cbtSelectFileName, "Выбрать файл для импорта (Space)");
            cbtSelectFileName.UseCompatibleTextRendering = true;
            cbtSelectFileName.UseVisualStyleBackColor = true;
            cbtSelectFileName.Value = "";
            cbtSelectFileName.ValueId = 0;
            cbtSelectFileName.ValueRequired = false;
            // 
            // cbtDeleteFileName
            // 
            cbtDeleteFileName.ButtonShortcut = System.Windows.Forms.Keys.Delete;
            cbtDeleteFileName.ButtonStyle = ECollectionButtonStyle.Delete;
            cbtDeleteFileName.Cursor = System.Windows.Forms.Cursors.Arrow;
            cbtDeleteFileName.DataMember = "";
            cbtDeleteFileName.DataMemberId = "";
            cbtDeleteFileName.Dock = System.Windows.Forms.DockStyle.Right;
            cbtDeleteFileName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cbtDeleteFileName.Location = new System.Drawing.Point(389, 0);
            cbtDeleteFileName.Name = "cbtDeleteFileName";
            cbtDeleteFileName.ParentCtrl = cbeFileName;
            cbtDeleteFileName.Size = new System.Drawing.Size(16, 16);
            cbtDeleteFileName.TabIndex = 1;
            cbtDeleteFileName.TabStop = false;
            cbtDeleteFileName.Text = "X";
            ttMain.SetToolTip(cbtDeleteFileName, "Удалить выбранный файл");
            cbtDeleteFileName.UseCompatibleTextRendering = true;
            cbtDeleteFileName.UseVisualStyleBackColor = true;
            cbtDeleteFileName.Value = "";
            cbtDeleteFileName.ValueId = 0;
            cbtDeleteFileName.ValueRequired = false;
            // 
            // btCancel
            // 
            btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btCancel.Location = new System.Drawing.Point(349, 99);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(75, 23);
            btCancel.TabIndex = 5;
            btCancel.Text = "Отмена";
            ttMain.SetToolTip(btCancel, "Отменить импорт");
            btCancel.UseCompatibleTextRendering = true;
            btCancel.UseVisualStyleBackColor = true;
            btCancel.Click += new EventHandler(btCancel_Click);
            // 
            // btImport
            // 
            btImport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btImport.Enabled = false;
            btImport.Location = new System.Drawing.Point(268, 99);
            btImport.Name = "btImport";
            btImport.Size = new System.Drawing.Size(75, 23);
            btImport.TabIndex = 4;
            btImport.Text = "Импорт";
            ttMain.SetToolTip(btImport, "Начать импорт справочных данных по товару");
            btImport.UseCompatibleTextRendering = true;
            btImport.UseVisualStyleBackColor = true;
            btImport.Click += new EventHandler(btImport_Click);
            // 
            // cbeSupplier
            // 
            cbeSupplier.ActionButton = cbtSelectSupplier;
            cbeSupplier.BackColor = System.Drawing.SystemColors.Window;
            cbeSupplier.Buttons.Add(cbtSelectSupplier);
            cbeSupplier.Buttons.Add(cbtDeleteSupplier);
            cbeSupplier.Controls.Add(cbtSelectSupplier);
            cbeSupplier.Controls.Add(cbtDeleteSupplier);
            cbeSupplier.DataMember = null;
            cbeSupplier.DataMemberId = "";
            cbeSupplier.EnterMoveNextControl = true;
            cbeSupplier.Location = new System.Drawing.Point(15, 25);
            cbeSupplier.Name = "cbeSupplier";
            cbeSupplier.NumericOnly = false;
            cbeSupplier.ReadOnly = true;
            cbeSupplier.Size = new System.Drawing.Size(409, 20);
            cbeSupplier.TabIndex = 1;
            ttMain.SetToolTip(cbeSupplier, "Поставщик");
            cbeSupplier.Value = "";
            cbeSupplier.ValueId = 0;
            cbeSupplier.ValueRequired = true;
            cbeSupplier.CollectionButtonClick += new ralraRexCollectionButtonEdit.CollectionButtonClickEventHandler(cbeSupplier_CollectionButtonClick);
            cbeSupplier.TextChanged += new EventHandler(cbeSupplier_TextChanged);
            // 
            // cbtSelectSupplier
            // 
            cbtSelectSupplier.ButtonShortcut = System.Windows.Forms.Keys.Space;
            cbtSelectSupplier.ButtonStyle = ECollectionButtonStyle.Select;
            cbtSelectSupplier.Cursor = System.Windows.Forms.Cursors.Arrow;
            cbtSelectSupplier.DataMember = "";
            cbtSelectSupplier.DataMemberId = "";
            cbtSelectSupplier.Dock = System.Windows.Forms.DockStyle.Right;
            cbtSelectSupplier.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cbtSelectSupplier.Location = new System.Drawing.Point(369, 0);
            cbtSelectSupplier.Name = "cbtSelectSupplier";
            cbtSelectSupplier.ParentCtrl = cbeSupplier;
            cbtSelectSupplier.Size = new System.Drawing.Size(20, 16);
            cbtSelectSupplier.TabIndex = 0;
            cbtSelectSupplier.TabStop = false;
            cbtSelectSupplier.Text = "...";
            ttMain.SetToolTip(cbtSelectSupplier, "Выбрать поставщика (Space)");
            cbtSelectSupplier.UseCompatibleTextRendering = true;
            cbtSelectSupplier.UseVisualStyleBackColor = true;
            cbtSelectSupplier.Value = "";
            cbtSelectSupplier.ValueId = 0;
            cbtSelectSupplier.ValueRequired = false;
            // 
            // cbtDeleteSupplier
            // 
            cbtDeleteSupplier.ButtonShortcut = System.Windows.Forms.Keys.Delete;
            cbtDeleteSupplier.ButtonStyle = ECollectionButtonStyle.Delete;
            cbtDeleteSupplier.Cursor = System.Windows.Forms.Cursors.Arrow;
            cbtDeleteSupplier.DataMember = "";
            cbtDeleteSupplier.DataMemberId = "";
            cbtDeleteSupplier.Dock = System.Windows.Forms.DockStyle.Right;
            cbtDeleteSupplier.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cbtDeleteSupplier.Location = new System.Drawing.Point(389, 0);
            cbtDeleteSupplier.Name = "cbtDeleteSupplier";
            cbtDeleteSupplier.ParentCtrl = cbeSupplier;
            cbtDeleteSupplier.Size = new System.Drawing.Size(16, 16);
            cbtDeleteSupplier.TabIndex = 1;
            cbtDeleteSupplier.TabStop = false;
            cbtDeleteSupplier.Text = "X";
            ttMain.SetToolTip(cbtDeleteSupplier, "Удалить выбранного поставщика");
            cbtDeleteSupplier.UseCompatibleTextRendering = true;
            cbtDeleteSupplier.UseVisualStyleBackColor = true;
            cbtDeleteSupplier.Value = "";
            cbtDeleteSupplier.ValueId = 0;
            cbtDeleteSupplier.ValueRequired = false;
            // 
            // lblFileNameDesc
            // 
            lblFileNameDesc.AutoSize = true;
            lblFileNameDesc.Location = new System.Drawing.Point(12, 48);
            lblFileNameDesc.Name = "lblFileNameDesc";
            lblFileNameDesc.Size = new System.Drawing.Size(181, 13);
            lblFileNameDesc.TabIndex = 2;
            lblFileNameDesc.Text = "2) Укажите путь к файлу импорта:";
            // 
            // lblSupplierDesc
            // 
            lblSupplierDesc.AutoSize = true;
            lblSupplierDesc.Location = new System.Drawing.Point(12, 9);
            lblSupplierDesc.Name = "lblSupplierDesc";
            lblSupplierDesc.Size = new System.Drawing.Size(394, 13);
            lblSupplierDesc.TabIndex = 0;
            lblSupplierDesc.Text = "1) Укажите поставщика от которого импортируется информация по товару:";
            // 
            // ImportGoodsReferenceForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(436, 134);
            Controls.Add(cbeSupplier);
            Controls.Add(cbeFileName);
            Controls.Add(btCancel);
            Controls.Add(btImport);
            Controls.Add(lblSupplierDesc);
            Controls.Add(lblFileNameDesc);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ImportGoodsReferenceForm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Импорт справочных данных по товару";
            cbeFileName.ResumeLayout(false);
            cbeSupplier.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
