namespace ralraRex.MetaData.Core.MFS
{
    /// <summary>
    /// Вид значения мульти фильтр строки (MFS): код, название в списке, описание и проверка
    /// значения.
    /// </summary>
    public class MFSItem
    {
        /// <summary>
        /// Пустой элемент: не принимает ни одного значения.
        /// </summary>
        public static readonly MFSItem Empty = new MFSItem(string.Empty, string.Empty, string.Empty, null);

        private readonly string code;
        private readonly string caption;
        private readonly string description;
        private readonly MFSValidateMethod validateMethod;

        public MFSItem(string pCode, string pCaption, string pDescription, MFSValidateMethod pValidateMethod)
        {
            code = pCode;
            caption = pCaption;
            description = pDescription;
            validateMethod = pValidateMethod;
        }

        public string Code
        {
            get { return code; }
        }

        public string Caption
        {
            get { return caption; }
        }

        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// true, если значение подходит этому виду.
        /// </summary>
        public bool Validate(string pValue)
        {
            return validateMethod != null && validateMethod(pValue);
        }

        public override string ToString()
        {
            return caption;
        }
    }
}
