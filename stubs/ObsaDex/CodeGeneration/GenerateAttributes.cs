// Stand-in for the maker's CodeGeneration library (not served by any registry): the markers that
// its interop generator reads. They carry no behaviour.
using System;

namespace CodeGeneration
{
    /// <summary>Marks an interface that the native host calls.</summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public class GenerateInteropInterfaceAttribute : Attribute { }

    /// <summary>Marks an interface that the native host implements and hands in.</summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public class GenerateInteropControllerAttribute : Attribute { }

    /// <summary>Marks a type that crosses the interop boundary as data.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
    public class GenerateInteropDataObjectAttribute : Attribute { }
}
