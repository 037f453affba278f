namespace ralraRex.Client.Core
{
    partial class UCSysOptionAllowNegativeAdpriceSettings
    {
        #region Код, автоматически созданный конструктором компонентов
        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.mpsContactorGroups = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.cbAllow = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.SuspendLayout();
            // 
            // mpsContactorGroups
            // 
            this.mpsContactorGroups.AllowSaveState = false;
            this.mpsContactorGroups.Caption = "Разрешено для групп контрагентов";
            this.mpsContactorGroups.Location = new System.Drawing.Point(0, 27);
            this.mpsContactorGroups.Mnemocode = "CONTRACTOR_GROUP";
            this.mpsContactorGroups.MultiSelect = true;
            this.mpsContactorGroups.Name = "mpsContactorGroups";
            this.mpsContactorGroups.Pinnable = true;
            this.mpsContactorGroups.Size = new System.Drawing.Size(384, 103);
            this.mpsContactorGroups.TabIndex = 3;
            this.mpsContactorGroups.TabStop = false;
            // 
            // cbAllow
            // 
            this.cbAllow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAllow.FormattingEnabled = true;
            this.cbAllow.Items.AddRange(new object[] {
            "Нет",
            "Да"});
            this.cbAllow.Location = new System.Drawing.Point(0, 0);
            this.cbAllow.Name = "cbAllow";
            this.cbAllow.Size = new System.Drawing.Size(384, 21);
            this.cbAllow.TabIndex = 4;
            this.cbAllow.SelectedIndexChanged += new System.EventHandler(this.cbAllow_SelectedIndexChanged);
            // 
            // UCSysOptionAllowNegativeAdpriceSettings
            // 
            this.Controls.Add(this.cbAllow);
            this.Controls.Add(this.mpsContactorGroups);
            this.Name = "UCSysOptionAllowNegativeAdpriceSettings";
            this.Size = new System.Drawing.Size(393, 143);
            this.ResumeLayout(false);
        }
        #endregion
        private ralraRex.MetaData.Client.UCPluginMultiSelect mpsContactorGroups;
        private CommonEx.Controls.EnumComboBox cbAllow;
    }
}
