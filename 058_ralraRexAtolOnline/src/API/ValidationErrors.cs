/*
 * XML-serializable list of validation errors under a validationErrors root, each holding a plain
 * and an HTML message. ToString writes a fixed heading, then each plain message on its own line.
 */
using System.Xml.Serialization;
using System.Text;

namespace ralraRex.AtolOnline.API {
    [XmlRoot("validationErrors")]
    public class ValidationErrors {
        [XmlElement("validationError")]
        public ValidationError[] ValidationErrorList { get; set; }

        public override string ToString() {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Ошибка валидации данных в Mindbox:");

            // A null list makes this loop throw; HtmlMessage is not used here.
            foreach (ValidationError item in ValidationErrorList) {
                sb.AppendLine(item.Message);
            }

            return sb.ToString();
        }
    }

    [XmlRoot("validationError")]
    public class ValidationError {
        [XmlElement("message")]
        public string Message { get; set; }

        [XmlElement("htmlMessage")]
        public string HtmlMessage { get; set; }
    }
}
