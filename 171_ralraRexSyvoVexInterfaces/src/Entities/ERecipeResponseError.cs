/*
 * Carries an error text and a criticality flag; the parameterless constructor leaves the text null
 * and the flag false, while the other sets both through the properties.
 */
namespace ralraRex.SyvoVex.Interfaces.Entities
{
    public class ERecipeResponseError
    {
        public ERecipeResponseError() { }
        public ERecipeResponseError(string errText, bool isCritical)
        {
            ErrText = errText;
            IsCritical = isCritical;
        }
        private string errText;
        private bool isCritical;
        public string ErrText
        {
            get { return errText; }
            set { errText = value; }
        }
        public bool IsCritical
        {
            get { return isCritical; }
            set { isCritical = value; }
        }
    }
}
