/*
 * Enumerates the media kinds that an output can accept.
 */
namespace SnagitCommonDotNet.ProgramOutput
{
   public enum OutputType
   {
      Image,
      AnimatedGIF,
      Video,
      ImageAndVideo
   }
}
