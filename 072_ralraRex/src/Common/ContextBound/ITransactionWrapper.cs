/*
 * Declares a wrapper that runs a delegate with its arguments, or a remoting message through a
 * processing delegate.
 */
using System;
using System.Runtime.Remoting.Messaging;

namespace ralraRex.Common.ContextBound
{
	public delegate IMessage SyncProcessMessageDelegate(IMessage imCall);

	public interface ITransactionWrapper
	{
		object WrapMethod(Delegate method, object[] args);
		IMessage WrapMessage(SyncProcessMessageDelegate method, IMessage imCall);
	}
}
