/*
 * Contract for a loaded file that is stepped through line by line.
 */
namespace ralraRex.ImportReestrPrice.Client
{
	public interface IReestrPriceFile
  {
    bool HasMoreData();

		LineLocation ReadLine();
  }
}
