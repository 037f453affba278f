using System.Runtime.CompilerServices;

// The tests run the internal parts of the jobs directly.
[assembly: InternalsVisibleTo("ralraRex.Acts.Tests")]
