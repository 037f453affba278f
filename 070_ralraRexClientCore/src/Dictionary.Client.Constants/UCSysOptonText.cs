/*
 * Edits a string setting. Object2Control shows the raw VALUE and remembers the setting,
 * ValidateValues checks the typed length against that setting's MaxLength, and Control2Object
 * writes the text back, encrypting it when the setting is marked encrypted. UCSysOptonPlugin
 * derives from it and uses the protected text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Редактор строковой настройки. Длина строки ограничена MaxLength из свойств настройки,
    /// значение зашифрованной настройки сохраняется через Utils.Encrypt.
    /// </summary>
    public class UCSysOptonText : UserControl, ISysOptionEditor
    {
        protected TextBox txtValue;
        /// <summary>
        /// Set by Object2Control; ValidateValues reads the length limit from it.
        /// </summary>
        private SYS_OPTION editObject;

        public UCSysOptonText()
        {
            txtValue = new TextBox();
            txtValue.Location = new Point(3, 3);
            txtValue.Size = new Size(300, 20);
            txtValue.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            txtValue.Name = "txtValue";
            Controls.Add(txtValue);
            Name = "UCSysOptonText";
            Size = new Size(340, 30);
        }

        public UserControl Control { get { return this; } }

        public virtual Exception ValidateValues()
        {
            // No limit applies before a setting is loaded or when MaxLength is 0 or less. With
            // MaxLength 10, an 11-character text is rejected.
            int maxLength = editObject != null ? editObject.Property.MaxLength : 0;
            if (maxLength > 0 && txtValue.Text.Length > maxLength)
                return new Exception(string.Format("Длина строки превышает {0}", maxLength));
            return null;
        }

        public virtual void Object2Control(SYS_OPTION item)
        {
            editObject = item;
            txtValue.Text = item.VALUE;
        }

        public virtual void Control2Object(SYS_OPTION item)
        {
            string s = txtValue.Text;
            // Текст, начинающийся с "=", сохраняется как введён.
            if (item.Property.IsEncrypted && !s.StartsWith("="))
                s = Utils.Encrypt(s);
            item.VALUE = s;
            // The display copy receives the same string, encrypted whenever VALUE is.
            item.DISPLAY_VALUE = s;
        }
    }
}
