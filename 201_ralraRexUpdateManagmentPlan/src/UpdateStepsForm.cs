/*
 * A modal window that lists update steps in a read-only DevExpress grid with three fixed columns:
 * step, date and description. The caller passes a list to ShowAsDialog, which binds it and blocks
 * until the window closes. A display-text handler turns numeric step codes into Russian labels and
 * formats dates, while the underlying values stay unchanged. The OK button closes the window, and
 * Escape does the same.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.CommonEx.UpdatePlan;
using DevExpress.Utils;

namespace ralraRex.UpdateManagmentPlan
{
    public class UpdateStepsForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl StepsControl;
        private GridView StepsGrid;
        private System.Windows.Forms.Button OkBtn;

        public UpdateStepsForm()
        {
            // InitializeComponent must run first because it creates StepsGrid, which
            // ConfigStepGrid then uses.
            InitializeComponent();
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ConfigStepGrid();
            // Escape activates the same button, so the dialog has only one way out.
            CancelButton = OkBtn;
        }

        public void ShowAsDialog(List<UpdateStep> steps)
        {
            // The list is bound without copying, so rows show the caller's objects; ShowDialog
            // then blocks until Close.
            StepsControl.DataSource = steps;
            ShowDialog();
        }

        private void ConfigStepGrid()
        {
            // With auto-population off, only the columns added below appear. Their FieldName
            // values must match the member names of the bound objects, or the cells stay empty.
            StepsGrid.OptionsBehavior.AutoPopulateColumns = false;

            StepsGrid.Columns.Add(new GridColumn
            {
                Name = "Step",
                FieldName = "STEP",
                Caption = "Шаг",
                VisibleIndex = 0,
                Visible = true,
                AppearanceCell = {Options = { UseTextOptions = true },
                    TextOptions = {HAlignment = HorzAlignment.Near}}
            });

            StepsGrid.Columns.Add(new GridColumn
            {
                Name = "Date",
                FieldName = "DATE",
                Caption = "Дата",
                VisibleIndex = 0,
                Visible = true,
                AppearanceCell = {Options = { UseTextOptions = true },
                    TextOptions = {HAlignment = HorzAlignment.Near}},
                SortIndex = 0,
                SortOrder = DevExpress.Data.ColumnSortOrder.Ascending
            });

            StepsGrid.Columns.Add(new GridColumn
            {
                Name = "Description",
                FieldName = "DESCRIPTION",
                Caption = "Описание",
                VisibleIndex = 0,
                Visible = true,
                AppearanceCell = {Options = { UseTextOptions = true },
                    TextOptions = {HAlignment = HorzAlignment.Near}}
            });

            // The handler changes only the displayed text. Sorting still uses the raw values, so
            // dates sort chronologically, not as formatted strings.
            StepsGrid.CustomColumnDisplayText += StepsGridOnCustomColumnDisplayText;
        }

        private void StepsGridOnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs args)
        {
            if (args.Column.Name == "Step")
            {
                var stepText = "";

                // The raw value is read as a 16-bit integer and cast to the enum. A number that
                // matches no case below leaves the text empty.
                var step = (UpdateStepType)Convert.ToInt16(args.Value);
                switch (step)
                {
                    case UpdateStepType.Download:
                        stepText = "Доставлено";
                        break;
                    case UpdateStepType.Check:
                        stepText = "Проверено";
                        break;
                    case UpdateStepType.Copy:
                        stepText = "Загружено";
                        break;
                    case UpdateStepType.Error:
                        stepText = "Ошибка";
                        break;
                    case UpdateStepType.Inform:
                        stepText = "Информирование";
                        break;
                    case UpdateStepType.Reset:
                        stepText = "Сброшено";
                        break;
                    case UpdateStepType.Update:
                        stepText = "Обновлено";
                        break;
                }

                args.DisplayText = stepText;
            }

            if (args.Column.Name == "Date")
            {
                var date = Convert.ToDateTime(args.Value);

                // Month has no leading zero and day always has two digits, so month 3, day 5 shows
                // as "3.05", with two spaces before the time.
                args.DisplayText = date.ToString("yyyy.M.dd  HH:mm:ss");
            }
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.StepsControl = new DevExpress.XtraGrid.GridControl();
            this.StepsGrid = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.OkBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.StepsControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // StepsControl
            // 
            this.StepsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((
                System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.StepsControl.Location = new System.Drawing.Point(0, 0);
            this.StepsControl.MainView = this.StepsGrid;
            this.StepsControl.Name = "StepsControl";
            this.StepsControl.Size = new System.Drawing.Size(504, 443);
            this.StepsControl.TabIndex = 0;
            this.StepsControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.StepsGrid});
            // 
            // StepsGrid
            // 
            this.StepsGrid.GridControl = this.StepsControl;
            this.StepsGrid.Name = "StepsGrid";
            this.StepsGrid.OptionsBehavior.Editable = false;
            this.StepsGrid.OptionsView.ShowGroupPanel = false;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.OkBtn.AutoSize = true;
            this.OkBtn.Location = new System.Drawing.Point(213, 449);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(83, 23);
            this.OkBtn.TabIndex = 1;
            this.OkBtn.Text = "Ok";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // UpdateStepsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 474);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.StepsControl);
            this.Name = "UpdateStepsForm";
            this.Text = "Шаги обновления";
            ((System.ComponentModel.ISupportInitialize)(this.StepsControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepsGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
