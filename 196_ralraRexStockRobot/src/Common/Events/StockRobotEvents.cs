/*
 * Shares one set of stock-robot pick start and pick complete events. Subscribers attach to
 * Instance. Raisers call the matching On method, or the static OnCompleteEvent, which picks the
 * event by reflection from the argument type.
 */
using System;
using System.Reflection;

namespace ralraRex.StockRobot.Common.Events
{
	public class StockRobotEvents
	{
		private static StockRobotEvents _instance;

		public static StockRobotEvents Instance
		{
			get
			{
				// Created on first access and reused afterwards, so static raisers and subscribers
				// use the same event fields.
				return _instance ?? (_instance = new StockRobotEvents());
			}
		}

		public event EventHandler<StockRobotPickCompleteEventArgs> StockRobotPickCompleteEvent;

		public event EventHandler<StockRobotPickStartEventArgs> StockRobotPickStartEvent;

		public static void OnCompleteEvent<T>(T e) where T : EventArgs
		{
			InvokeEventHandler<T>(e);
		}

		private static void InvokeEventHandler<T>(T e) where T : EventArgs
		{
			// Looks up a private instance field named like T's type name without its Args suffix. If no such field
			// exists or it holds no handlers, nothing is raised.
			string fieldName = typeof(T).Name;
			if (fieldName.EndsWith("Args", StringComparison.Ordinal))
			{
				// Drops the four characters of Args, so StockRobotPickCompleteEventArgs becomes
				// StockRobotPickCompleteEvent, the name of that event's backing field.
				fieldName = fieldName.Substring(0, fieldName.Length - 4);
			}
			FieldInfo field = Instance.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
			if (field != null)
			{
				// The cast expects EventHandler<T>; a same-named field of another type throws
				// InvalidCastException.
				EventHandler<T> eventHandler = (EventHandler<T>)field.GetValue(Instance);
				if (eventHandler != null)
				{
					eventHandler(Instance, e);
				}
			}
		}

		public void OnStockRobotPickCompleteEvent(StockRobotPickCompleteEventArgs e)
		{
			// Read once into a local so the null check and the call use the same handler list.
			EventHandler<StockRobotPickCompleteEventArgs> stockRobotPickCompleteEvent = this.StockRobotPickCompleteEvent;
			if (stockRobotPickCompleteEvent != null)
			{
				stockRobotPickCompleteEvent(this, e);
			}
		}

		public void OnStockRobotPickStartEvent(StockRobotPickStartEventArgs e)
		{
			EventHandler<StockRobotPickStartEventArgs> stockRobotPickStartEvent = this.StockRobotPickStartEvent;
			if (stockRobotPickStartEvent != null)
			{
				stockRobotPickStartEvent(this, e);
			}
		}
	}
}
