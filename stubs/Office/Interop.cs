// Stand-in for Office's COM objects: the add-in declares Office's interfaces as embedded interop
// types, which no other assembly can implement by name, so a proxy of the add-in's own interface
// forwards each call to the method of the same name on a plain object.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Office
{
    public class Interop : RealProxy
    {
        private readonly object target;

        private Interop(Type type, object target) : base(type)
        {
            this.target = target;
        }

        /// <summary>
        /// An object of the add-in's interop interface (for example
        /// Microsoft.Office.Interop.Word._Application) whose calls reach the target.
        /// </summary>
        public static object Implement(string interfaceName, object target)
        {
            Type type = typeof(ixdeTor.AddinModule).Assembly.GetType(interfaceName, true);
            return new Interop(type, target).GetTransparentProxy();
        }

        /// <summary>
        /// The target's method takes the call's leading arguments (an optional one left out, Missing,
        /// as null); the rest are not needed.
        /// </summary>
        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            MethodInfo method = target.GetType().GetMethods().First(m => m.Name == call.MethodName);
            try
            {
                object result = method.Invoke(target, call.Args.Take(method.GetParameters().Length).Select(a => a == Type.Missing ? null : a).ToArray());
                return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, call);
            }
        }
    }
}
