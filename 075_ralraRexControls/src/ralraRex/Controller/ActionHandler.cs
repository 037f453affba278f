/*
 * Holds one action's code, its enabled and visible state and its Executed subscribers, and mirrors
 * them onto each control adapter registered with it. Setting Enabled or Visible stores the value
 * and pushes it to every adapter at once. AddControlItemActionAdapter copies the current state and
 * code onto a new adapter and attaches the handlers subscribed so far. MenuItemActionAdapter
 * applies all of this to a WinForms MenuItem, using the code as its text and Click as the trigger.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Controller
{
    /// <summary>
    /// 动作处理器
    /// </summary>
    public class ActionHandler
    {
        private string code;
        /// <summary>
        /// Created in the constructor, so the Enabled and Visible setters never iterate a null
        /// list; adapters are updated in the order they were added.
        /// </summary>
        private IList<ControlItemActionAdapter> controlItemActionAdapters;
        /// <summary>
        /// 操作编码
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        private bool enabled = true;
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                // Pushes the value to every adapter even when it did not change.
                foreach( ControlItemActionAdapter citemAdapter in controlItemActionAdapters )
                {
                    citemAdapter.SetEnabled( value );
                }       
            }
        }


        private bool visible = true;
        /// <summary>
        /// 是否可见
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                foreach( ControlItemActionAdapter citemAdapter in controlItemActionAdapters )
                {
                    citemAdapter.SetVisible( value );
                }
            }
        }

        /// <summary>
        /// Combined delegate behind Executed; it stays null until a handler is added.
        /// </summary>
        private EventHandler executedEventHandler;
        /// <summary>
        /// 操作执行时发生。
        /// </summary>
        public event EventHandler Executed
        {
            add
            {
                executedEventHandler += value;
            }
            remove
            {
                executedEventHandler -= value;
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public ActionHandler( string code )
        {
            this.code = code;
            controlItemActionAdapters = new List<ControlItemActionAdapter>();            
        }

        /// <summary>
        /// 执行
        /// </summary>
        public void Execute( object sender, EventArgs args )
        {
            // Null when nothing has subscribed, so the check avoids invoking a null delegate;
            // sender and args pass through unchanged.
            if( this.executedEventHandler != null )
                this.executedEventHandler( sender, args );
        }


        #region ControlItemActionAdapter
        internal void AddControlItemActionAdapter( ControlItemActionAdapter controlItemActionAdapter )
        {
            controlItemActionAdapters.Add( controlItemActionAdapter );
            // Copies the current state first, so a control added after Enabled or Visible was set
            // still matches the action.
            controlItemActionAdapter.SetEnabled( Enabled );
            controlItemActionAdapter.SetVisible( Visible );
            controlItemActionAdapter.SetCode( Code );
            // Attaches only the handlers subscribed so far: a handler added to Executed after this
            // call runs through Execute but not through this adapter's control event.
            controlItemActionAdapter.AddHandler( executedEventHandler );
        }
        #endregion
    }


    /// <summary>
    /// Links an ActionHandler to one UI element; each subclass decides how enabled, visible, code
    /// and the execute handler map onto its control.
    /// </summary>
    internal abstract class ControlItemActionAdapter
    {
        /// <summary>
        /// 设置控件可用状态
        /// </summary>
        public abstract void SetEnabled( bool enabled );

        /// <summary>
        /// 设置控件可见状态
        /// </summary>
        public abstract void SetVisible( bool visible );

        /// <summary>
        /// 设置控件编码
        /// </summary>
        public abstract void SetCode( string code );

        /// <summary>
        /// 添加事件处理
        /// </summary>
        public abstract void AddHandler( EventHandler handler );
    }


    internal class MenuItemActionAdapter : ControlItemActionAdapter
    {
        private System.Windows.Forms.MenuItem menuItem;

        public MenuItemActionAdapter( System.Windows.Forms.MenuItem menuItem )
        {
            this.menuItem = menuItem;
        }

        public override void SetEnabled( bool enabled )
        {
            menuItem.Enabled = enabled;
        }

        public override void SetVisible( bool visible )
        {
            menuItem.Visible = visible;
        }

        public override void SetCode( string code )
        {
            // The action code becomes the visible menu caption.
            menuItem.Text = code;
        }
        public override void AddHandler( EventHandler handler )
        {
            menuItem.Click += handler;
        }
    }
}
