/*
 * Each class is a preset of the FrmAscReasonOfSetDocState dialog for one order state change. Its
 * constructor sets the caption, the label text, whether the date field is shown and the
 * isCommentNeed flag. Only the Wait preset shows the date field, and only Delete and Cancel set
 * isCommentNeed. The dialog itself lives in the base class; these classes only configure it.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.Client
{
    #region Удаление заказа
    /// <summary>
    /// Форма для УДАЛЕНИЯ интернет заказа
    /// </summary>
    public class FrmAscReasonOfSetDocStateDelete : FrmAscReasonOfSetDocState
    {
        /// <summary>
        /// Chaining to base() runs the base constructor first, so the values assigned below
        /// overwrite whatever defaults it sets.
        /// </summary>
        public FrmAscReasonOfSetDocStateDelete()
            : base()
        {
            base.CaptionText = "Удаление заказа";
            base.LabelText = "Причина удаления заказа:";
            base.DateToVisible = false;
            // Delete and Cancel are the only presets that set isCommentNeed, so only these two
            // change it from false.
            base.isCommentNeed = true;
        }
    }
    #endregion

    #region Отмена заказа
    /// <summary>
    /// Форма для ОТМЕНЫ интернет заказа
    /// </summary>
    public class FrmAscReasonOfSetDocStateCancel : FrmAscReasonOfSetDocState
    {
        /// <summary>
        /// Same settings as the delete preset; only the caption and label text differ.
        /// </summary>
        public FrmAscReasonOfSetDocStateCancel()
            : base()
        {
            base.CaptionText = "Отмена заказа";
            base.LabelText = "Причина отмены заказа:";
            base.DateToVisible = false;
            base.isCommentNeed = true;
        }
    }
    #endregion

    #region Перевод заказа в ожидаемые

    /// <summary>
    /// Форма для перевода интернет заказа в ожидаемые
    /// </summary>
    public class FrmAscReasonOfSetDocStateWait : FrmAscReasonOfSetDocState
    {
        public FrmAscReasonOfSetDocStateWait()
            : base()
        {
            base.CaptionText = "Отправка заказа в ожидаемые";
            base.LabelText = "Причина ожидания:";
            // The only preset that turns the date field on; every other preset hides it.
            base.DateToVisible = true;
            base.isCommentNeed = false;
        }
    }
    #endregion

    #region Перевод состояния - Отправка заказа курьерской службе
    /// <summary>
    /// Форма для установки состояние заказа "Отправка заказа курьерской службе"
    /// </summary>
    public class FrmAscReasonOfSetDocStateSent : FrmAscReasonOfSetDocState
    {
        /// <summary>
        /// This preset and the four that follow share the "Примечание:" label and leave both
        /// options off, so they differ only in caption.
        /// </summary>
        public FrmAscReasonOfSetDocStateSent()
            : base()
        {
            base.CaptionText = "Передача заказа курьерской службе";
            base.LabelText = "Примечание:";
            base.DateToVisible = false;
            base.isCommentNeed = false;
        }
    }
    #endregion

    #region Перевод состояния - Отмена отправка курьерской службе
    /// <summary>
    /// Форма для возврата состояния заказа "Отправка заказа курьерской службе"
    /// </summary>
    public class FrmAscReasonOfSetDocStateSentBack : FrmAscReasonOfSetDocState
    {
        /// <summary>
        /// Its caption marks it as the reverse of the courier hand-over preset above, and its
        /// settings are identical to that preset.
        /// </summary>
        public FrmAscReasonOfSetDocStateSentBack()
            : base()
        {
            base.CaptionText = "Отмена передачи заказа в курьерскую службу";
            base.LabelText = "Примечание:";
            base.DateToVisible = false;
            base.isCommentNeed = false;
        }
    }
    #endregion 
    
    # region Перевод состояния - Передача заказа покупателю
    /// <summary>
    /// Форма для установки состояние заказа "Передача заказа покупателю"
    /// </summary>
    public class FrmAscReasonOfSetDocStateReturn : FrmAscReasonOfSetDocState
    {
        /// <summary>
        /// Despite the Return class name, the caption set here is the hand-over to the customer.
        /// </summary>
        public FrmAscReasonOfSetDocStateReturn()
            : base()
        {
            base.CaptionText = "Передача заказа покупателю";
            base.LabelText = "Примечание:";
            base.DateToVisible = false;
            base.isCommentNeed = false;
        }
    }
    #endregion

    #region Перевод состояния - Заказ выполнен
    /// <summary>
    /// Форма для установки состояние заказа "Заказ выполнен"
    /// </summary>
    public class FrmAscReasonOfSetDocStateDone : FrmAscReasonOfSetDocState
    {
        public FrmAscReasonOfSetDocStateDone()
            : base()
        {
            base.CaptionText = "Заказ выполнен";
            base.LabelText = "Примечание:";
            base.DateToVisible = false;
            base.isCommentNeed = false;
        }
    }
    #endregion

    # region Перевод состояния - Отправка заказа в аптеку
    /// <summary>
    /// Форма для установки состояние заказа "Отправка заказа в аптеку"
    /// </summary>
    public class FrmAscReasonOfSetDocStateSentToContractor : FrmAscReasonOfSetDocState
    {
        /// <summary>
        /// Same neutral settings as the other note presets, with a caption for sending the order to
        /// a pharmacy.
        /// </summary>
        public FrmAscReasonOfSetDocStateSentToContractor()
            : base()
        {
            base.CaptionText = "Отправка заказа в аптеку";
            base.LabelText = "Примечание:";
            base.DateToVisible = false;
            base.isCommentNeed = false;
        }
    }
    #endregion
}
