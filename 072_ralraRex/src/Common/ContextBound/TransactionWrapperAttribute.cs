/*
 * Wraps calls on context-bound objects in database transactions opened across all providers of
 * ConnectionManager. A class attribute adds a sink that hands each method call to the wrapper,
 * which starts transactions only for methods marked with TransactionalAttribute and then commits
 * or rolls back depending on how the call ended. WrapMethod offers the same begin, commit or roll
 * back cycle for an ordinary delegate.
 */
using System;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Activation;
using System.Reflection;
using System.Runtime.Remoting.Messaging;

using ralraRex.Interfaces;

namespace ralraRex.Common.ContextBound
{
	using ralraRex.Common.Data;

	/// <summary>
	/// Summary description for TransactionWrapper.
	/// </summary>
	public class TransactionWrapper:ITransactionWrapper
	{
		#region ITransactionWrapper members

		public TransactionWrapper()
		{			
		}

		/// <summary>
		/// Begins transactions before the call and commits them after it; any exception, from the
		/// delegate or from the commit, rolls back all providers and is rethrown.
		/// </summary>
		public object WrapMethod(Delegate method, object[] args )
		{
			try
			{
				ConnectionManager.BeginTransationsAllProviders();
				object result = method.DynamicInvoke(args);
				//如果一切OK提交所有事务
				ConnectionManager.CommitTransationsAllProviders();					
				return result;
			}
			catch
			{
				ConnectionManager.RollbackTransationsAllProviders();
				throw;
			}
		}

		#endregion

		
		#region ITransactionWrapper members

		/// <summary>
		/// Only a TransactionalAttribute on the called method itself is looked at, through the
		/// message's MethodBase.
		/// </summary>
		public bool RequiresTransaction(IMessage imCall)
		{
			//通过反射取得是否有事务标志
			TransactionalAttribute attr = Attribute.GetCustomAttribute(((IMethodMessage)imCall).MethodBase,typeof(TransactionalAttribute)) as TransactionalAttribute;
			return (attr != null);
		}

		/// <summary>
		/// Through remoting, an exception in the target usually comes back inside the return
		/// message instead of being thrown, so the result's Exception is checked: a call that fails
		/// this way is rolled back and its message returned as is, while a message without an
		/// exception is committed.
		/// </summary>
		public IMessage WrapMessage(SyncProcessMessageDelegate method, IMessage imCall)
		{
			//有时候需要开启事务
			//有时候不需要
			if(RequiresTransaction(imCall))
			{
				ConnectionManager.BeginTransationsAllProviders();
				IMessage result=null;
				try
				{
					
					result =method.Invoke(imCall);
					IMethodReturnMessage mcm=result as IMethodReturnMessage;
					
					if(mcm!=null&&mcm.Exception!=null)
					{
						ConnectionManager.RollbackTransationsAllProviders();	
					}
					else
					{
						//如果一切OK提交所有事务
						ConnectionManager.CommitTransationsAllProviders();	
					}
					return result;
				}
				catch(Exception e)
				{
					// If the chain or the commit throws, everything is rolled back and the
					// exception is reported to the caller in a return message.
					ConnectionManager.RollbackTransationsAllProviders();
					// Reached when the sink chain or the commit throws; all transactions are
					// rolled back and the exception is returned in a message, not thrown.
					return new ReturnMessage(e, imCall as IMethodCallMessage);
				}
			}
			else
			{
				return method.Invoke(imCall);
			}
		}

		#endregion
	}

	public abstract class AbstractTransactionWrapperAttribute : ContextAttribute,IContributeObjectSink
	{
		private ITransactionWrapper _wrapper;
	
		/// <summary>
		/// Takes the concrete TransactionWrapper but stores it as the interface, which is what the
		/// sink uses.
		/// </summary>
		public AbstractTransactionWrapperAttribute(TransactionWrapper wrapper)
			: base("prop")
		{
			_wrapper = wrapper;
		}

		#region implemetation of ContextAttribute

		/// <summary>
		/// As in the plugin attribute, returning false forces a new context so GetObjectSink can
		/// add the transaction sink.
		/// </summary>
		public override bool IsContextOK(Context ctx, IConstructionCallMessage ctor)
		{
			return false;
		}

		public override void GetPropertiesForNewContext(IConstructionCallMessage ctor)
		{
			ctor.ContextProperties.Add(this);		
		}

		public override bool IsNewContextOK(Context newCtx)
		{
			bool bIsOk = base.IsNewContextOK(newCtx);
			return bIsOk;
		}

		#endregion

		#region IContributeObjectSink Members

		public IMessageSink GetObjectSink(MarshalByRefObject o, IMessageSink m_Next)
		{
			return new TransactionWrapperSink(m_Next,_wrapper);
		}

		#endregion
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TransactionWrapperAttribute : AbstractTransactionWrapperAttribute
	{	
		public TransactionWrapperAttribute() : base( new TransactionWrapper())
		{
		}
	}

	public class TransactionWrapperSink : IMessageSink
	{
		private ITransactionWrapper transactionWrapper;
		private IMessageSink m_Next;

		internal TransactionWrapperSink(IMessageSink ims,ITransactionWrapper wrapper)
		{
			m_Next = ims;
			transactionWrapper=wrapper;
		}

		#region ImessageSink members
		public IMessageSink NextSink {  get {return m_Next;}  }  

		public IMessageCtrl AsyncProcessMessage(IMessage im, 
			IMessageSink ims)
		{
			return m_Next.AsyncProcessMessage(im, ims);
		}

		public IMessage SyncProcessMessage(
			IMessage imCall)
		{
			// Non-call messages and constructor calls skip the wrapper and never start a
			// transaction.
			IMethodCallMessage mcm = imCall as IMethodCallMessage;
			if (mcm == null)
			{
				return m_Next.SyncProcessMessage(imCall);
			}
			MethodInfo mi = mcm.MethodBase as MethodInfo;
			if (mi== null)
			{
				return m_Next.SyncProcessMessage(imCall);
			}
			if(transactionWrapper!=null)
			{
				
				ITransactionWrapper it = transactionWrapper;

				// The next sink's SyncProcessMessage is passed as the delegate, so the wrapper
				// decides whether the rest of the chain runs inside transactions.
				IMessage imRes =  it.WrapMessage(new SyncProcessMessageDelegate(m_Next.SyncProcessMessage), imCall);
				
				return imRes;
			}			
			else
			{
				return m_Next.SyncProcessMessage(imCall);
			}
		}

		#endregion
	}

}
