namespace ralraRex.Common.Exceptions
{
  /// <summary>
  /// A report could not be built or printed; the message says why.
  /// </summary>
  public class ReportException : ralraRexException
  {
    public ReportException(string message)
      : base(message)
    {
    }
  }
}
