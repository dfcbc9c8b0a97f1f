// Stand-in for Silverlight 5: COM automation. A ProgId names a loaded class marked
// [System.Runtime.InteropServices.ProgId("...")]; its events are reached by name.
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace System.Runtime.InteropServices.Automation
{
    public sealed class AutomationEventArgs : EventArgs
    {
        internal AutomationEventArgs(object[] arguments)
        {
            Arguments = arguments;
        }
        public object[] Arguments { get; private set; }
    }

    public sealed class AutomationEvent
    {
        internal AutomationEvent(object source, EventInfo info)
        {
            // The source's event, whatever its delegate type, raises EventRaised with its
            // arguments packed into an array.
            var invoke = info.EventHandlerType.GetMethod("Invoke");
            var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var array = Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object))));
            Action<object[]> raise = Raise;
            var body = Expression.Invoke(Expression.Constant(raise), array);
            info.AddEventHandler(source, Expression.Lambda(info.EventHandlerType, body, ps).Compile());
        }

        public event EventHandler<AutomationEventArgs> EventRaised;

        void Raise(object[] args)
        {
            var h = EventRaised;
            if (h != null)
                h(this, new AutomationEventArgs(args));
        }
    }

    public static class AutomationFactory
    {
        static readonly Dictionary<string, object> Shared = new Dictionary<string, object>();

        /// <summary>Host-facing setter: false stands for a plug-in run without the shell.</summary>
        public static bool IsAvailable { get; set; } = true;

        /// <summary>The one shared instance of the class with this ProgId, or null when there is none.</summary>
        public static dynamic GetObject(string progId)
        {
            lock (Shared)
            {
                object o;
                if (!Shared.TryGetValue(progId, out o))
                {
                    o = CreateObject(progId);
                    if (o != null)
                        Shared[progId] = o;
                }
                return o;
            }
        }

        /// <summary>A new instance of the class with this ProgId, or null when there is none.</summary>
        public static dynamic CreateObject(string progId)
        {
            if (!IsAvailable)
                return null;
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a =>
                {
                    try
                    {
                        return a.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        return e.Types.Where(t => t != null).ToArray();
                    }
                })
                .FirstOrDefault(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
                    .Cast<ProgIdAttribute>().Any(p => p.Value == progId));
            return type == null ? null : Activator.CreateInstance(type);
        }

        public static AutomationEvent GetEvent(object automationObject, string eventName)
        {
            var info = automationObject.GetType().GetEvent(eventName);
            if (info == null)
                throw new ArgumentException("No event " + eventName);
            return new AutomationEvent(automationObject, info);
        }

        /// <summary>Host-facing: forgets the shared instances, so the next app gets new ones.</summary>
        internal static void Reset()
        {
            lock (Shared)
                Shared.Clear();
        }
    }
}
