/*
 * Copies the image file of every entry in AppManager.MetaButtons into the directory typed by the
 * user, creating that directory first if it is missing. All the work happens in the OK handler. An
 * image whose source path cannot be resolved is logged and skipped, and an image already present
 * at the destination is left as it is.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.IO;

namespace ralraRex.Designer
{
    public class ExportImageForm : Form
    {
        private IContainer components;
        private UCButtonsPanel ucButtonsPanel;
        private Label label1;
        private TextBox textPath;
        public ExportImageForm()
        {
            this.InitializeComponent();
        }

        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            string newPath = this.textPath.Text.Trim();
            if (!Directory.Exists(newPath))
            {
                Directory.CreateDirectory(newPath);
            }
            foreach (MetaButton mb in AppManager.MetaButtons.Values)
            {
                this.Text = string.Format("Копирование: {0}", mb.ImageName);
                string fileImage = Utils.FindFile(mb.ImageName);
                if (fileImage == null || !File.Exists(fileImage))
                {
                    Logger.Error(string.Format("Не найден файл картинки: {0}", mb.ImageName));
                    continue;
                }
                // Only the file-name part of ImageName is kept, so two buttons whose image names
                // differ only by folder map to one destination and just the first is copied.
                string dest = Path.Combine(newPath, Path.GetFileName(mb.ImageName));
                if(!File.Exists(dest))
                {
                    File.Copy(fileImage, dest);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.textPath = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucButtonsPanel.Location = new System.Drawing.Point(0, 76);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(584, 30);
            this.ucButtonsPanel.TabIndex = 6;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            this.ucButtonsPanel.ButtonOkClick += new System.EventHandler(this.ucButtonsPanel_ButtonOkClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Каталог экспорта";
            // 
            // textPath
            // 
            this.textPath.Location = new System.Drawing.Point(15, 25);
            this.textPath.Name = "textPath";
            this.textPath.Size = new System.Drawing.Size(557, 20);
            this.textPath.TabIndex = 8;
            // 
            // ExportImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 106);
            this.Controls.Add(this.textPath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportImageForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Экспорт картинок";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
