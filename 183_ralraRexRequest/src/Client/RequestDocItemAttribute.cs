/*
 * Attribute that tags a member with one RequestDocItemField value, fixed in the constructor and
 * exposed read-only through Field.
 */
using System;

namespace ralraRex.Request.Client
{
    public class RequestDocItemAttribute : Attribute
    {
        private readonly RequestDocItemField _field;

        public RequestDocItemField Field
        {
            get
            {
                return _field;
            }
        }

        public RequestDocItemAttribute(RequestDocItemField field)
        {
            _field = field;
        }
    }
}
