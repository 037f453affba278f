using System;

namespace ralraRex.Common.Exceptions
{
  /// <summary>
  /// A rule of the server's business logic refused the operation; the message says why.
  /// </summary>
  public class BusinessLogicException : ralraRexException
  {
    public BusinessLogicException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
