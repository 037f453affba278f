/*
 * Abstract root for replies; subclasses must supply IsSuccess and a settable Message.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.NortaVel
{
    public abstract class BaseResponse
    {
        public abstract bool IsSuccess { get; }

        public abstract string Message { get; set; }

        protected BaseResponse()
        {
        }
    }
}
