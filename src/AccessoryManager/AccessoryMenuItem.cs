/*
 * Carries one accessory menu entry: its numeric id, label, separator flag and owning accessory id,
 * marked for interop data-object generation.
 */
using CodeGeneration;

namespace AccessoryManager
{
    [GenerateInteropDataObject]
    public class AccessoryMenuItem
    {
        public int Id { get; set; }
        public string Label { get; set; }
        public bool IsSeparator { get; set; }
        public string AccessoryId { get; set; }
    }
}
