using CodeGeneration;

namespace SnagitCommonDotNet.FeatureSwitch
{
	public enum SwitchedFeature
	{
		SUBSCRIPTION_FEATURE
	}

	/// <summary>
	/// Answers whether a switched feature is on.
	/// </summary>
	public interface IFeatureSwitch
	{
		bool IsFeatureEnabled(SwitchedFeature feature);
	}

	/// <summary>
	/// The host's feature switches.
	/// </summary>
	[GenerateInteropController]
	public interface IFeatureSwitchController
	{
		bool IsFeatureEnabled(SwitchedFeature feature);
	}
}
