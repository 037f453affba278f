namespace ralraRex.Communication
{
	// Из-за старых версий софта, использующего эту реализацию забираем имя переходим к новой,
	// но сохраняем имя класса
	public class FTPClient : FTPClientBasedOnTcpClient
	{ }
}
