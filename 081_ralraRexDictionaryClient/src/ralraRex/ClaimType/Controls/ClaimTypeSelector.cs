/*
 * Read-only selector control bound to the CLAIM_TYPE dictionary plugin. Before the base class
 * accepts a chosen row, it builds the displayed text from that row's RECLAMATION and REASON.
 */
using System.ComponentModel;
using ralraRex.ClaimType.BusinessObjects;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;

namespace ralraRex.ClaimType.Controls
{
    public class ClaimTypeSelector : MetaPluginDictionarySelectControl
    {
        private IContainer components = null;

        /// <summary>
        /// Выбранный тип претензии
        /// </summary>
        private CLAIM_TYPE ClaimType { get; set; }

        public override string PluginMnemocode
        {
            get
            {
                return "CLAIM_TYPE";
            }
        }

        /// <summary>
        /// Проверка на возможность установить значение, перед этим установится значение поля Text!
        /// </summary>
        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            // The text is composed first and the base check runs afterwards, so the base class
            // sees the combined name. A null value or null row skips composition.
            if (value != null && value.Row != null)
            {
                // Получаем претензию
                var reclamation = (string)value.Row["RECLAMATION"];
                // A null REASON becomes an empty string, so RECLAMATION 'Broken' with no reason is
                // shown as 'Broken ' with a trailing space.
                var reason = value.Row.IsNull("REASON") ? string.Empty : (string)value.Row["REASON"];

                // Задаём полное название
                value.Text = reclamation + " " + (reason ?? string.Empty);
            }

            // Получаем результат события родителя
            bool result = base.OnCancelValueChanging(value);

            return result;
        }

        #region Constructors
        public ClaimTypeSelector()
        {
            InitializeComponent();

            // ReadOnly is forced on for every instance.
            ReadOnly = true;
        }
        #endregion

        #region Disposing

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
