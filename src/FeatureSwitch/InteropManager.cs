/*
 * Keeps the most recently constructed instance as a static singleton, forwards feature checks to
 * the controller given to SetFsController, stores an identity controller, and passes update
 * notifications on to FeatureSwitchesUpdated subscribers.
 */
namespace SnagitCommonDotNet.FeatureSwitch
{
	public class InteropManager : IFeatureSwitch
	{
		private static InteropManager _instance = null;

		public delegate void FeatureSwitchesUpdatedDelegate();

		public FeatureSwitchesUpdatedDelegate FeatureSwitchesUpdated;

		public static InteropManager Instance()
		{
			return _instance;
		}

		public InteropManager()
		{
			// Each new instance replaces the static one; Instance() returns null until one has
			// been constructed.
			_instance = this;
		}

		public IFeatureSwitchController Controller { get; private set; }

		public void SetFsController(IFeatureSwitchController controller)
		{
			Controller = controller;
		}

		public void SetIdentityFsController(IIdentityController controller)
		{
			IdentityController = controller;
		}

		public IIdentityController IdentityController { get; private set; }

		/// <summary>
		/// Asks the host's feature switches, which SetFsController hands in.
		/// </summary>
		public bool IsFeatureEnabled(SwitchedFeature feature)
		{
			// Throws NullReferenceException if SetFsController has not been called.
			return Controller.IsFeatureEnabled(feature);
		}

		public void OnFeatureSwitchesUpdated()
		{
			// With no subscribers, the notification is dropped.
			if (FeatureSwitchesUpdated != null)
			{
				FeatureSwitchesUpdated();
			}
		}
	}
}
