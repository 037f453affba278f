namespace ralraRex.ARMCasherNew.Controls {
    partial class RecommendationsControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.armTableRecommendations = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.SuspendLayout();
            // 
            // armTableRecommendations
            // 
            this.armTableRecommendations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.armTableRecommendations.ApplyMarginSortByDefault = false;
            this.armTableRecommendations.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armTableRecommendations.DataSource = null;
            this.armTableRecommendations.Location = new System.Drawing.Point(0, 3);
            this.armTableRecommendations.Mnemocode = "RECOMMENDATIONS";
            this.armTableRecommendations.Name = "armTableRecommendations";
            this.armTableRecommendations.ObjectList = null;
            this.armTableRecommendations.SearchingEnabled = false;
            this.armTableRecommendations.Size = new System.Drawing.Size(630, 222);
            this.armTableRecommendations.TabIndex = 1;
            // 
            // RecommendationsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.armTableRecommendations);
            this.Name = "RecomendationsControl";
            this.Size = new System.Drawing.Size(630, 225);
            this.ResumeLayout(false);

        }

        #endregion

        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl armTableRecommendations;
    }
}
