/*
 * Holds the outcome of one KIZ item check as a message and a kind. A blank or whitespace message
 * counts as passed whatever the kind, so the Error and Warning factories set only the kind and
 * leave validity to the message.
 */
namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Результат проверки КИЗ: сообщение и его вид. Пустое сообщение - проверка пройдена.
    /// </summary>
    public class KizItemValidation
    {
        public KizItemValidation(string message, EKizItemValidationType validationType)
        {
            // Null becomes empty, so IsValid and any code that joins messages can read Message
            // without a null check.
            Message = message ?? string.Empty;
            ValidationType = validationType;
        }

        public string Message { get; private set; }

        public EKizItemValidationType ValidationType { get; private set; }

        /// <summary>
        /// Проверка пройдена (сообщения нет).
        /// </summary>
        public bool IsValid
        {
            get { return string.IsNullOrWhiteSpace(Message); }
        }

        public static KizItemValidation Error(string message)
        {
            return new KizItemValidation(message, EKizItemValidationType.Error);
        }

        /// <summary>
        /// With the default null message the result is a valid warning, which callers can use as a
        /// pass.
        /// </summary>
        public static KizItemValidation Warning(string message = null)
        {
            return new KizItemValidation(message, EKizItemValidationType.Warning);
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
