using System.Runtime.CompilerServices;

// The tests put their own answers in place of the message boxes of ValidationUtils.
[assembly: InternalsVisibleTo("ralraRex.CommonEx.Tests")]
