using System.Threading.Tasks;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Wrapper for <see cref="Task"/>, used for unit testing
    /// </summary>
    public interface ITask
    {
        /// <inheritdoc cref="Task.Delay(System.TimeSpan)"/>
        Task Delay(System.TimeSpan delay);

        /// <inheritdoc cref="Task.Delay(System.TimeSpan, System.Threading.CancellationToken)"/>
        Task Delay(System.TimeSpan delay, System.Threading.CancellationToken cancellationToken);

        /// <inheritdoc cref="Task.WhenAny(Task[])"/>
        Task<Task> WhenAny(params System.Threading.Tasks.Task[] tasks);
    }
}
