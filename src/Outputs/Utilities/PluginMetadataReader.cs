/*
 * Reads metadata from the assemblies in one installed output folder using Mono.Cecil, which parses
 * the files without loading them to run. The constructor collects the folder's top-level .dll
 * paths once and verifies the package straight away, so a reader exists only for a folder whose
 * FeatureMetadataAttribute first argument is "2.0.0". The other lookups scan the same path list in
 * order and throw InvalidPluginException when nothing matches.
 */
using Mono.Cecil;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    /// <summary>
    /// Reads the main dll of an installed output for information about the output
    /// </summary>
    internal class PluginMetadataReader : IPluginMetadataReader
    {
        #region Members
        private readonly string[] _dlls;
        #endregion

        /// <param name="outputDirectory">the output install directory to read</param>
        public PluginMetadataReader(string outputDirectory)
        {
            // Subfolders are not searched, and the order of this array decides which dll wins when
            // several carry the same attribute.
            _dlls = Directory.GetFiles(outputDirectory, "*.dll", SearchOption.TopDirectoryOnly);
            VerifyPluginPackage();
        }

        public void VerifyPluginPackage()
        {
            // A missing attribute throws InvalidPluginException from GetArchitectureVersion; any
            // other version string throws IncompatiblePluginException.
            if (GetArchitectureVersion() != "2.0.0")
                throw new IncompatiblePluginException();
        }

        public string[] GetAllPluginDllPaths()
        {
            return _dlls;
        }

        /// <returns>the PluginId written above the plugin class</returns>
        public string GetPluginId()
        {
            foreach (var dllFilePath in _dlls)
            {
                // Takes the first constructor argument of PluginMetadataAttribute from the first
                // dll where it is non-empty. Dlls without the attribute yield an empty string and
                // are passed over.
                var pluginId = GetAttributeConstructorParameterIfExists(dllFilePath, typeof(PluginMetadataAttribute), 0);

                if (!string.IsNullOrEmpty(pluginId))
                    return pluginId;
            }

            throw new InvalidPluginException();
        }

        //get the version of the MEF that the plugin was build with
        private string GetArchitectureVersion()
        {
            foreach (var dllFilePath in _dlls)
            {
                var architectureVersion = GetAttributeConstructorParameterIfExists(dllFilePath, typeof(FeatureMetadataAttribute), 0);
                if (!string.IsNullOrEmpty(architectureVersion))
                    return architectureVersion;
            }
            throw new InvalidPluginException();
        }

        /// <returns>the main plugin dll that contains the plugin class</returns>
        public string GetMainPluginDllPath()
        {
            foreach (var dllFilePath in _dlls)
            {
                var types = ReadTypes(dllFilePath);
                foreach (var type in types)
                {
                    // Same test as PluginFilter: the direct base type's simple name must equal
                    // ObsaDexPlugin's.
                    if (type?.BaseType?.Name == typeof(ObsaDexPlugin).Name)
                        return dllFilePath;
                }
            }
            throw new InvalidPluginException();
        }


        /// <returns>the types of a managed dll; none for a native (unmanaged) dll, which Cecil cannot read</returns>
        internal static IEnumerable<TypeDefinition> ReadTypes(string dllFilePath)
        {
            try
            {
                // Only top-level types of the main module are returned, so nested types are not
                // visited by callers.
                return AssemblyDefinition.ReadAssembly(dllFilePath)?.MainModule?.Types;
            }
            catch (BadImageFormatException)
            {
                return Enumerable.Empty<TypeDefinition>();
            }
        }

        // Method retrieves a parameter inside of an attribute constructor for a class attrib
        private static string GetAttributeConstructorParameterIfExists(string filePath, Type attributeType, int parameterConstructorIdx)
        {
            var types = ReadTypes(filePath);

            foreach (var type in types)
            {
                foreach (var customAttribute in type.CustomAttributes)
                {
                    // Compared by full type name, since Cecil attribute references are not runtime
                    // Type objects.
                    if (customAttribute?.AttributeType?.FullName == attributeType.FullName)
                    {
                        try
                        {
                            // The first matching attribute in the file decides the result: its
                            // argument at the given index, or empty when there are fewer
                            // arguments. Other types in the file are not looked at.
                            var param = customAttribute.ConstructorArguments[parameterConstructorIdx];
                            return (string)param.Value;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            return string.Empty;
                        }
                    }
                }
            }
            return string.Empty;
        }
    }
}
