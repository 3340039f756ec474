/*
 * Names three server environments and an interface that gets or sets the one in use.
 */
namespace SnagitCommonDotNet.ObsaDexServerEnvironment
{
    public enum ServerEnvironment
    {
        Dev, Stage, Live
    }

    public interface IServerEnvironmentManager
    {
        ServerEnvironment GetServerEnvironment();
        void SetServerEnvironment(ServerEnvironment serverEnvironment);
    }
}
