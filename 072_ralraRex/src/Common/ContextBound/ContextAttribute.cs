/*
 * Intercepts calls on context-bound plugin objects through .NET Remoting contexts. The class
 * attribute forces each instance into a new context and installs a server object sink chain in
 * which a pluggable access check runs first and a transaction sink runs next. A failed check is
 * turned into a return message carrying the exception, so the call never reaches the object. The
 * client context and envoy sinks contributed here pass messages through unchanged.
 */
using System;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Reflection;
using System.Security;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Contexts;

namespace ralraRex.Common.ContextBound
{
	/// <summary>
	/// Summary description for ServerPluginBaseWrapper.
	/// </summary>
	public abstract class ServerPluginBaseWrapper
	{
		/// <summary>
		/// Returns null to allow the call; a non-null exception denies it and is delivered to the
		/// caller.
		/// </summary>
		public abstract Exception CheckMethodAccess(MethodInfo mi, Type objType);
	}

	/// <summary>
	/// Summary description for ServerPluginBaseWrapperAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ServerPluginBaseWrapperAttribute : ContextAttribute, IContributeObjectSink
	{
		private ServerPluginBaseWrapper _wrapper;
		protected System.Type _oType;	
		/// <summary>
		/// "prop" is the name of the context property this attribute adds to the new context.
		/// </summary>
		public ServerPluginBaseWrapperAttribute( ServerPluginBaseWrapper wrapper,Type oType )
			: base("prop")
		{
			_wrapper = wrapper;
			_oType=oType;
		}
	
		
		/// <summary>
		/// 检查是否OK,返回true说明没有自己的附加属性
		/// </summary>
		/// <param name="ctx"></param>
		/// <param name="ctor"></param>
		/// <returns></returns>
		public override bool IsContextOK(Context ctx, IConstructionCallMessage ctor)
		{
			// Returning false for every context makes the runtime create a new context on each
			// activation, which is what lets the object sink below be installed.
			return false;
		}

		/// <summary>
		/// Our property was requested in GetPropertiesForNewContext so 
		/// a new Context should be created
		/// </summary>
		/// <param name="ctor"></param>
		public override void GetPropertiesForNewContext(IConstructionCallMessage ctor)
		{
			ctor.ContextProperties.Add(this);		
		}

		public override bool IsNewContextOK(Context newCtx)
		{
			bool bIsOk = base.IsNewContextOK(newCtx);
			System.Console.WriteLine("IsNewContextOK" + bIsOk.ToString());
			return bIsOk;
		}

		/// <summary>
		/// The access-check sink is placed before the transaction sink, so a denied call is
		/// answered before any transaction is begun; each object gets a new TransactionWrapper.
		/// </summary>
		public IMessageSink GetObjectSink(MarshalByRefObject o,IMessageSink m_Next)
		{
			TransactionWrapperSink ts=new TransactionWrapperSink(m_Next,new TransactionWrapper());
			return new ServerPluginBaseWrapperSink(o,ts,_wrapper,_oType);
		}
	

		public IMessageSink GetClientContextSink(IMessageSink nextSink)
		{
			return new ClientPluginBaseWrapperSink(nextSink);
		}
	
		public IMessageSink GetEnvoySink(MarshalByRefObject obj, IMessageSink nextSink)
		{
			return new ClientPluginBaseWrapperSink(nextSink);
		}
	
	
	}

	/// <summary>
	/// Server sink that checks the access to the called method
	/// </summary>
	public class ServerPluginBaseWrapperSink : IMessageSink
	{
		private IMessageSink m_Next;
		private ServerPluginBaseWrapper _wrapper;
		protected ContextBoundServerPluginBase obj;
		private Type _objType;

		internal ServerPluginBaseWrapperSink(MarshalByRefObject o,IMessageSink ims, ServerPluginBaseWrapper wrapper,Type objType)
		{
			// The intercepted object must derive from ContextBoundServerPluginBase, otherwise this
			// cast throws when the sink is created.
			obj = (ContextBoundServerPluginBase) o; 
			_objType=objType;
			m_Next = ims;
			_wrapper = wrapper;
		}
		#region ImessageSink members
		public IMessageSink NextSink {  get {return m_Next;}  }  

		public IMessageCtrl AsyncProcessMessage(IMessage im, 
			IMessageSink ims)
		{
			return m_Next.AsyncProcessMessage(im, ims);
		}

		/// <summary>
		/// Messages that are not method calls, and calls whose MethodBase is not a MethodInfo such
		/// as constructors, pass through without an access check.
		/// </summary>
		public IMessage SyncProcessMessage(
			IMessage imCall)
		{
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
			// check the access  
			Exception e = _wrapper.CheckMethodAccess(mi,_objType);
			if( e != null)
			{
				// The ReturnMessage makes the remoting proxy throw the exception at the caller,
				// and the next sink is never called.
				return new ReturnMessage(e, mcm); 
			}
			return m_Next.SyncProcessMessage(imCall);
		}

		#endregion
	}

	/// <summary>
	/// Forwards every message to the next sink without changes; it exists only to fill the client
	/// context and envoy sink slots.
	/// </summary>
	public class ClientPluginBaseWrapperSink : IMessageSink
	{
		private IMessageSink m_Next;

		internal ClientPluginBaseWrapperSink(IMessageSink ims)
		{
			m_Next = ims;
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
			IMessage imRes = m_Next.SyncProcessMessage(imCall);
			return imRes;
		}

		#endregion
	}
}
