using System;
using System.Threading;
using System.Threading.Tasks;

namespace DALRIZO.DataStudio.Utilities.Extensions
{
    public static class TaskFactoryExtensions
    {
        /// <summary>
        /// The Do methods run their work on the thread pool (TaskScheduler.Default), also when
        /// called from a task on the UI scheduler, whose work would otherwise run on the UI thread.
        /// </summary>
        public static Task Do(this TaskFactory factory, Action action)
        {
            return factory.Do(action, CancellationToken.None);
        }

        public static Task Do(this TaskFactory factory, Action action, CancellationToken token)
        {
            return factory.StartNew(action, token, TaskCreationOptions.None, TaskScheduler.Default);
        }

        public static Task<T> Do<T>(this TaskFactory factory, Func<T> function)
        {
            return factory.StartNew(function, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// Completes when every task has completed; faults if any of them faulted.
        /// </summary>
        public static Task WhenAll(this TaskFactory factory, params Task[] tasks)
        {
            return Task.WhenAll(tasks);
        }

        public static Task CompletedTask(this TaskFactory factory)
        {
            return Task.FromResult<object>(null);
        }
    }
}
