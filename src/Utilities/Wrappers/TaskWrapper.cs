using System;
using System.Threading;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public class TaskWrapper : ITask
    {
        public Task Delay(TimeSpan delay) => Task.Delay(delay);

        public Task Delay(TimeSpan delay, CancellationToken cancellationToken) => Task.Delay(delay, cancellationToken);

        public Task<Task> WhenAny(params Task[] tasks) => Task.WhenAny(tasks);
    }
}
