/*
 * Decides whether identity features may run: allowed when the registry preference is set or the
 * product is unregistered, and, during an active beta, only if beta identity is also permitted.
 * Null collaborators count as preference off and no beta.
 */
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
namespace SnagitCommonDotNet.IdentityIntegration
{
	public class IdentityCheck
	{
		private readonly IAppUtilsController _appUtilsController;
		private readonly IRegistryConfig _registryConfig;

		public IdentityCheck(IAppUtilsController appController, IRegistryConfig registryConfig)
		{
			_appUtilsController = appController;
			_registryConfig = registryConfig;
		}

		public bool IsAllowed(bool isRegistered)
		{
			var isUnregistered = !isRegistered;
			var activePreferences = _registryConfig?.GetValue(BoolItem.AllowIdentity) ?? false;

			var isBeta = _appUtilsController?.IsBetaActive() ?? false;
			var isBetaIdCheck = isBeta && _appUtilsController.AllowIdentityInBeta();
			// Example: registered with the preference off gives false; unregistered with beta
			// active but beta identity not allowed also gives false.
			return (activePreferences || isUnregistered) && (!isBeta || isBetaIdCheck);
		}
	}
}
