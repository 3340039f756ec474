namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// The process priority classes we'd like to allow from the override file.
    /// </summary>
    public enum PriorityClassOverride
    {
        /// <summary>
        /// None means no override, leaving the priority unchanged; higher classes are not offered.
        /// </summary>
        None = 0,
        BelowNormal = 1,
        Normal = 2,
        AboveNormal = 3
    }
}
