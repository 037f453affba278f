using System.Runtime.CompilerServices;

// The cash-register tests reach the card terminals and managers the part keeps internal.
[assembly: InternalsVisibleTo("ralraRex.ARMCasherNew.Tests")]
