/*
 * A small fixed tool window with one button whose click creates a FarmImporter and calls its
 * LoadData method; the form keeps no import state of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Импорт кодов фармспавки
    /// </summary>
    public class FrmFarmImport : System.Windows.Forms.Form
    {
        public FrmFarmImport()
        {
            InitializeComponent();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            FarmImporter importer = new FarmImporter();
            // Each click builds a fresh importer, so nothing carries over between runs, and any
            // exception from LoadData is not caught in this handler.
            importer.LoadData();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnImport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(12, 12);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(238, 23);
            this.btnImport.TabIndex = 0;
            this.btnImport.Text = "Импорт";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // FrmFarmImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(269, 42);
            this.Controls.Add(this.btnImport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFarmImport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Импорт кодов фармспавки";
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Not assigned in InitializeComponent, so it stays null and the null check in Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnImport;
    }
}
