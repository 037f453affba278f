/*
 * Derives from ralraRexException, and both constructors only pass the message and optional inner
 * exception to the base.
 */
using ralraRex.Common.Exceptions;
using System;

namespace ralraRex.Common.CopyProtection
{
  public class LicenceException : ralraRex.Common.Exceptions.ralraRexException
  {
    public LicenceException(string message)
      : base(message)
    {
    }
    public LicenceException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
