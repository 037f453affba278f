/*
 * Event signature that passes a single integer size to subscribers.
 */
namespace ralraRex.Communication
{
    public delegate void DataLoadEventHandler(int size);
}
