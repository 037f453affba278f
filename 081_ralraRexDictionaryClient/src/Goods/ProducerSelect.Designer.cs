namespace ralraRex.Dictionary.Client.Goods
{
    partial class ProducerSelect
    {
    }
}
