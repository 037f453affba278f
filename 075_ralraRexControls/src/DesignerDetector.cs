using System;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Diagnostics;
using System.Reflection;

namespace ralraRex.Controls
{
    //Code modified from the solution submitted to http://support.microsoft.com/?kbid=814168
    //it is an alternative way to determine if some component or control is running in design mode

    /// Utility class to assist in detecting whether controls 
    /// are hosted in a designer
    public sealed class DesignerDetector
    {
        //This static member of this class performs the following:
        // *Analyzes the execution stack
        // *Determines if a class that implements IDesignerHost 
        // (specifically DesignSupport) assigns a property
        //of a class that implements IComponent 
        //(specifically Control or Component) and returns a boolean result

        private static readonly Type sm_Interface_Match = typeof(System.ComponentModel.Design.IDesignerHost);
        /// <summary>
        /// The first frames belong to this method and its immediate callers and are skipped.
        /// </summary>
        private const int START_FRAME = 4;

        private DesignerDetector()
        {
        }

        /// Determines whether a control or component is inside a designer
        /// 
        /// the component or control to evaluate
        /// true when it is inside the designer, otherwise false
        public static bool IsComponentInDesignMode(System.ComponentModel.IComponent component)
        {

            // A sited component reports design mode directly; the stack is walked only for unsited
            // ones, such as during construction.
            if (component.Site != null)
            {
                return component.Site.DesignMode;
            }

            StackTrace stackTrace = new StackTrace();

            // Walks from START_FRAME toward the outermost frame but stops before the last frame.
            // Any method declared on an IDesignerHost type counts as being hosted.
            for (int i = stackTrace.FrameCount - 1, currFrame = START_FRAME; currFrame < i; currFrame++)
            {
                StackFrame stackFrame = stackTrace.GetFrame(currFrame);

                MethodBase methodBase = stackFrame.GetMethod();

                Type methodDeclaringType = methodBase.DeclaringType;

                if (sm_Interface_Match.IsAssignableFrom(methodDeclaringType))
                {
                    return true;
                }

            }

            return false;
        }
    }
}
