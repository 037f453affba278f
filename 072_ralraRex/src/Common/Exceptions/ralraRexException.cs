/*
 * An abstract base exception, so only derived types such as LicenceException can be created; its
 * constructors forward to Exception.
 */
using System;

namespace ralraRex.Common.Exceptions
{
  public abstract class ralraRexException : Exception
  {
    public ralraRexException(string message)
      : base(message)
    {
    }
    public ralraRexException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
