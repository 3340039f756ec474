// Stands in for the native host: its feature switches, answered from a set it keeps.
using System.Collections.Generic;
using SnagitCommonDotNet.FeatureSwitch;

namespace Example.Host
{
    public class FeatureSwitchControllerHost : IFeatureSwitchController
    {
        public HashSet<SwitchedFeature> Enabled { get; } = new HashSet<SwitchedFeature>();

        public bool IsFeatureEnabled(SwitchedFeature feature) => Enabled.Contains(feature);
    }
}
