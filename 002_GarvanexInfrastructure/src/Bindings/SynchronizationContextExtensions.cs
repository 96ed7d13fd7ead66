/*
 * Wraps SynchronizationContext.Post and Send so callers get a Task or a return value. The
 * PostAsync and SendAsync forms run the delegate on the context and route its result or exception
 * into a TaskCompletionSource, so failures surface when the task is awaited instead of being
 * thrown. An exception from Post or Send itself faults the task the same way. The Send forms that
 * return directly let ordinary exceptions propagate and swallow only
 * InvalidAsynchronousStateException.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Garvanex.Infrastructure.Bindings
{
    public static class SynchronizationContextExtensions
    {
        public static Task<TResult> PostAsync<TResult>(this SynchronizationContext synchronizationContext, Func<TResult> func)
        {
            var tcs = new TaskCompletionSource<TResult>();

            try
            {
                // Post queues the delegate and returns at once, so the task completes only when
                // the context later runs it.
                synchronizationContext.Post(x =>
                {
                    try
                    {
                        tcs.TrySetResult(func());
                    }
                    catch (Exception e)
                    {
                        tcs.TrySetException(e);
                    }
                }, null);
            }
            catch (Exception e)
            {
                tcs.TrySetException(e);
            }

            return tcs.Task;
        }

        public static Task PostAsync(this SynchronizationContext synchronizationContext, Action func)
        {
            var tcs = new TaskCompletionSource<bool>();

            try
            {
                synchronizationContext.Post(x =>
                {
                    try
                    {
                        func();
                        tcs.TrySetResult(true);
                    }
                    catch (Exception e)
                    {
                        tcs.TrySetException(e);
                    }
                }, null);
            }
            catch (Exception e)
            {
                tcs.TrySetException(e);
            }

            return tcs.Task;
        }

        /// <summary>
        /// Runs action synchronously on the context. An InvalidAsynchronousStateException from the
        /// dispatch is swallowed, so the action may not have run.
        /// </summary>
        public static void Send(this SynchronizationContext synchronizationContext, Action action)
        {
            try
            {
                synchronizationContext.Send(x =>
                {
                    action();
                }, null);
            }
            catch (InvalidAsynchronousStateException)
            {
                // Disposed or cancelled, just eat it
            }
        }

        /// <summary>
        /// The lambda assigns the captured result parameter. If Send throws
        /// InvalidAsynchronousStateException before func completes, the caller gets the value
        /// passed in, or default(TResult) when it was omitted.
        /// </summary>
        public static TResult Send<TResult>(this SynchronizationContext synchronizationContext, Func<TResult> func, TResult result = default(TResult))
        {
            try
            {
                synchronizationContext.Send(x =>
                {
                    result = func();
                }, null);
            }
            catch (InvalidAsynchronousStateException)
            {
                // Disposed or cancelled, just eat it and return whatever the result currently is
            }

            return result;
        }

        public static Task SendAsync(this SynchronizationContext synchronizationContext, Action func)
        {
            var tcs = new TaskCompletionSource<bool>();
            
            try
            {
                // Send blocks until the delegate has run, so the returned task is normally already
                // complete when this method returns. Unlike the Send extension, exceptions end up
                // in the task instead of being thrown.
                synchronizationContext.Send(x =>
                {
                    try
                    {
                        func();
                        tcs.TrySetResult(true);
                    }
                    catch (Exception e)
                    {
                        tcs.TrySetException(e);
                    }
                }, null);                
            }
            catch (Exception e)
            {
                tcs.TrySetException(e);
            }

            return tcs.Task;
        }

        public static Task<TResult> SendAsync<TResult>(this SynchronizationContext synchronizationContext, Func<TResult> func)
        {
            var tcs = new TaskCompletionSource<TResult>();
            
            try
            {
                synchronizationContext.Send(x =>
                {
                    try
                    {
                        tcs.TrySetResult(func());
                    }
                    catch (Exception e)
                    {
                        tcs.TrySetException(e);
                    }
                }, null);
            }
            catch (Exception e)
            {
                tcs.TrySetException(e);
            }

            return tcs.Task;            
        }
    }
}
