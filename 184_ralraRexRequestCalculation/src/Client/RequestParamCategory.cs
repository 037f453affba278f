/*
 * Groups a named set of request parameters with an IRequestParamMethods object kept alongside
 * them. The constructor stores the params array as given, and the properties expose it without
 * setters.
 */
namespace ralraRex.Request.Calculation.Client
{
    public class RequestParamCategory
    {
        private string name;
        private IRequestParamMethods control;
        private IRequestParam[] paramerets;

        public IRequestParam[] Paramerets
        {
            get { return paramerets; }
        }
        public string Name
        {
            get { return name; }
        }
        public IRequestParamMethods Control
        {
            get { return control; }
        }

        /// <summary>
        /// When called with no trailing arguments, params supplies an empty array rather than null.
        /// </summary>
        public RequestParamCategory(string name, IRequestParamMethods control, params IRequestParam[] parameters)
        {
            this.name = name;
            this.control = control;
            paramerets = parameters;
        }
    }
}
