/*
 * Adds null-tolerant raising of event delegates, so code with no subscribers can still raise an
 * event without checking for null first.
 */
using System;

namespace DALRIZO.Utilities
{
    public static class EventExtensions
    {
#pragma warning disable CA1030 // Use events where appropriate
        public static void SafeInvoke<T>(this EventHandler<T> evt, Object sender, T e) where T : EventArgs
        {
            EventHandler<T> handler = evt;
            // When no handler is attached, the delegate is null and the call does nothing.
            if (handler != null) handler(sender, e);
        }
#pragma warning restore CA1030 // Use events where appropriate

        public static void SafeInvoke(this EventHandler evt, Object sender)
        {
            EventHandler handler = evt;
            // Handlers receive EventArgs.Empty as the arguments.
            if (handler != null) handler(sender, EventArgs.Empty);
        }
    }
}
