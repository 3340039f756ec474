/*
 * Two example jobs and a registration hook that use the library's foundation services through the
 * shared container. Settings reads two defaults, writes one bool, one int and one string setting,
 * then reads each back, so a round trip through the settings store shows on the console.
 * FeatureSwitches lets the host object hold the set of enabled switches and then asks the
 * library's IFeatureSwitch for the answer. RegisterFoundationHost has to run after the library has
 * registered its InteropManager instance, so that the host's controller is handed to the same
 * object that answers IFeatureSwitch.
 */
using System;
using Example.Host;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Registry;

namespace Example
{
    public static partial class Program
    {
        /// <summary>settings [INT] [TEXT]: writes and reads back one setting of each kind.</summary>
        static void Settings(string[] args)
        {
            var registry = Dependency.DependencyContainer.Resolve<IRegistryConfig>();
            Console.WriteLine($"defaults: AllowOutputManager={registry.GetValue(BoolItem.AllowOutputManager)} QuickStylesHeight={registry.GetValue(IntItem.QuickStylesHeight)}");
            registry.SetValue(BoolItem.CanvasSnappingEnabled, false);
            // int.Parse throws on text that is not a number; with no second argument the width is
            // 640.
            registry.SetValue(IntItem.OcrResultWidth, args.Length > 1 ? int.Parse(args[1]) : 640);
            // The default is today's date in the current culture's short date format, so the
            // stored text depends on the machine's culture.
            registry.SetValue(StringItem.NextScheduledUpdateDate, args.Length > 2 ? args[2] : DateTime.Today.ToShortDateString());
            Console.WriteLine($"CanvasSnappingEnabled={registry.GetValue(BoolItem.CanvasSnappingEnabled)}");
            Console.WriteLine($"OcrResultWidth={registry.GetValue(IntItem.OcrResultWidth)}");
            Console.WriteLine($"NextScheduledUpdateDate={registry.GetValue(StringItem.NextScheduledUpdateDate)}");
            Console.WriteLine($"KeyExists(SnagitVersion, HKCU)={registry.KeyExists(RegistryKeyPath.SnagitVersion, RegistryKeyRoot.HKCU)}");
        }

        /// <summary>feature-switch [on|off]: the host sets its switches; the library answers.</summary>
        static void FeatureSwitches(string[] args)
        {
            var host = Dependency.DependencyContainer.Resolve<FeatureSwitchControllerHost>();
            // No argument or "on" enables the switch; "off" or any other word leaves the host's
            // set unchanged.
            if (args.Length < 2 || args[1] == "on")
                host.Enabled.Add(SwitchedFeature.SUBSCRIPTION_FEATURE);
            var featureSwitch = Dependency.DependencyContainer.Resolve<IFeatureSwitch>();
            Console.WriteLine($"SUBSCRIPTION_FEATURE enabled: {featureSwitch.IsFeatureEnabled(SwitchedFeature.SUBSCRIPTION_FEATURE)}");
        }

        static void RegisterFoundationHost(DependencyContainer container)
        {
            // One host object is registered as an instance, so the job that resolves
            // FeatureSwitchControllerHost later gets this same set of switches.
            var featureSwitches = new FeatureSwitchControllerHost();
            container.RegisterInstance(featureSwitches);
            // The InteropManager resolved here must be the instance that also serves
            // IFeatureSwitch, or the host's switches would not reach the queries.
            container.Resolve<InteropManager>().SetFsController(featureSwitches);
        }
    }
}
