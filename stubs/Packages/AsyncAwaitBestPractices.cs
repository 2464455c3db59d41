// Stand-in for the NuGet package AsyncAwaitBestPractices (not served here).
// SafeFireAndForget has the >=4.x shape (Action<Exception> first); WeakEventManager<TEventArgs> keeps HandleEvent.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace AsyncAwaitBestPractices
{
    public static class SafeFireAndForgetExtensions
    {
        /// <summary>
        /// Unlike the package, which only catches a fault when a handler is set and otherwise lets
        /// it escape the async void method, this stub swallows every fault, including any thrown by
        /// onException; a null task is also ignored here.
        /// </summary>
        public static void SafeFireAndForget(this Task task, Action<Exception> onException = null, bool continueOnCapturedContext = false)
        {
            HandleSafeFireAndForget(task, continueOnCapturedContext, onException);
        }

        static async void HandleSafeFireAndForget(Task task, bool continueOnCapturedContext, Action<Exception> onException)
        {
            try
            {
                if (task != null)
                    await task.ConfigureAwait(continueOnCapturedContext);
            }
            catch (Exception ex)
            {
                try
                {
                    onException?.Invoke(ex);
                }
                catch
                {
                    // never rethrown
                }
            }
        }
    }

    public class WeakEventManager<TEventArgs>
    {
        sealed class Subscription
        {
            public Subscription(object target, MethodInfo method)
            {
                Target = target == null ? null : new WeakReference(target);
                Method = method;
            }

            public WeakReference Target { get; }   // null for a static handler
            public MethodInfo Method { get; }
        }

        readonly Dictionary<string, List<Subscription>> _eventHandlers = new Dictionary<string, List<Subscription>>();
        readonly object _gate = new object();

        public void AddEventHandler(EventHandler<TEventArgs> handler, [CallerMemberName] string eventName = "")
        {

            // Neither argument is checked: a null handler fails with NullReferenceException at
            // GetInvocationList and a blank name becomes a key, whereas the package throws
            // ArgumentNullException for both.
            lock (_gate)
            {
                if (!_eventHandlers.TryGetValue(eventName, out var list))
                {
                    list = new List<Subscription>();
                    _eventHandlers[eventName] = list;
                }
                foreach (var d in handler.GetInvocationList())
                    list.Add(new Subscription(d.Target, d.Method));
            }
        }

        public void RemoveEventHandler(EventHandler<TEventArgs> handler, [CallerMemberName] string eventName = "")
        {

            lock (_gate)
            {
                if (!_eventHandlers.TryGetValue(eventName, out var list))
                    return;
                foreach (var d in handler.GetInvocationList())
                {
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        var s = list[i];
                        object target = s.Target?.Target;
                        bool sameTarget = s.Target == null ? d.Target == null : ReferenceEquals(target, d.Target);
                        if (sameTarget && s.Method.Equals(d.Method))
                        {
                            list.RemoveAt(i);
                            break;
                        }
                    }
                }
                if (list.Count == 0)
                    _eventHandlers.Remove(eventName);
            }
        }

        public void HandleEvent(object sender, TEventArgs eventArgs, string eventName)
        {
            var toRaise = new List<(object Target, MethodInfo Method)>();
            lock (_gate)
            {
                if (eventName == null || !_eventHandlers.TryGetValue(eventName, out var list))
                    return;
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    var s = list[i];
                    if (s.Target == null)
                    {
                        toRaise.Add((null, s.Method));
                        continue;
                    }
                    object target = s.Target.Target;
                    if (target == null)
                        list.RemoveAt(i);          // the subscriber is gone
                    else
                        toRaise.Add((target, s.Method));
                }
                if (list.Count == 0)
                    _eventHandlers.Remove(eventName);
            }

            toRaise.Reverse();                     // subscription order
            foreach (var (target, method) in toRaise)
                method.Invoke(target, new object[] { sender, eventArgs });
        }
    }
}
