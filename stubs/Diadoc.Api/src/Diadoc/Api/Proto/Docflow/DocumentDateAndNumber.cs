// Stand-in for the Diadoc SDK's DocumentDateAndNumber: a document's date (dd.MM.yyyy text) and number.
namespace Diadoc.Api.Proto.Docflow
{
    public class DocumentDateAndNumber
    {
        public string DocumentDate { get; set; }

        public string DocumentNumber { get; set; }
    }
}
