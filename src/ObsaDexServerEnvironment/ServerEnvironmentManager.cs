namespace SnagitCommonDotNet.ObsaDexServerEnvironment
{
    /// <summary>
    /// Holds the server environment for the process; Live until it is set.
    /// </summary>
    public class ServerEnvironmentManager : IServerEnvironmentManager
    {
        private ServerEnvironment _serverEnvironment = ServerEnvironment.Live;

        public ServerEnvironment GetServerEnvironment() => _serverEnvironment;

        public void SetServerEnvironment(ServerEnvironment serverEnvironment) => _serverEnvironment = serverEnvironment;
    }
}
