/*
 * Converts MyColors to and from a JSON string.
 */
namespace SnagitCommonDotNet.Utilities
{
   public interface IMyColorsSerialization
   {
      string Serialize(MyColors myColors);
      MyColors Deserialize(string json);
   }
}
