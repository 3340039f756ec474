/*
 * Converts WPF colors to and from an HSL form and uses that round trip to scale a color's
 * saturation.
 */
using System;
using System.Windows.Media;

namespace SnagitCommonDotNet.Utilities
{
	public static class ColorUtil
	{
        /// <summary>
        /// Increases saturation in the given color by the factor amount
        /// </summary>
        /// <param name="color">Color to be updated</param>
        /// <param name="factor">Factor to increase the colors saturation by</param>
        public static Color AdjustSaturation(Color color, double factor)
        {
            // Alpha is dropped here and HSLToRGB returns 255, so the result is always opaque.
            var hsl = RGBToHSL(color);
            hsl.S *= factor;
            // Saturation is clamped to 0 through 1, for example 0.6 with factor 2 gives 1.2, which
            // becomes 1.
            hsl.S = Math.Max(0, Math.Min(1, hsl.S));

            return HSLToRGB(hsl);
        }

		public static HSL RGBToHSL(Color rgb)
		{
			// The System.Drawing color gives hue in degrees from 0 to 360, and saturation and
			// brightness from 0 to 1.
			var color = System.Drawing.Color.FromArgb(rgb.R, rgb.G, rgb.B);
			return new HSL{
				H = color.GetHue(),
				S = color.GetSaturation(),
				L = color.GetBrightness()};
		}

		public static Color HSLToRGB(HSL hsl)
		{
			// c is the chroma and x is the second-largest component. For H=120, S=1, L=0.5, c=1,
			// hPrime=2 and x=0. The first matching branch gives (0,1,0), and m=0 yields pure green
			// (0,255,0).
			var c = (1 - Math.Abs(2 * hsl.L - 1)) * hsl.S;
			var hPrime = hsl.H / 60;
			var x = c * (1 - Math.Abs(hPrime % 2 - 1));

			// If no branch matches, which happens for a hue outside 0 to 360, all three stay zero
			// and the result is the gray level m.
			var end = Tuple.Create(0d, 0d, 0d);

			//breaking of vectorized Hue
			if(0 <= hPrime && hPrime <= 1)
			{
				end = Tuple.Create(c, x, 0d);
			}
			else if(1 <= hPrime && hPrime <= 2)
			{
				end = Tuple.Create(x, c, 0d);
			}
			else if(2 <= hPrime && hPrime <= 3)
			{
				end = Tuple.Create(0d, c, x);
			}
			else if(3 <= hPrime && hPrime <= 4)
			{
				end = Tuple.Create(0d, x, c);
			}
			else if(4 <= hPrime && hPrime <= 5)
			{
				end = Tuple.Create(x, 0d, c);
			}
			else if(5 <= hPrime && hPrime <= 6)
			{
				end = Tuple.Create(c, 0d, x);
			}

			var m = hsl.L - c / 2;

			return new Color()
			{
				A = byte.MaxValue,
				R = (byte)Math.Round((end.Item1 + m) * 255),
				G = (byte)Math.Round((end.Item2 + m) * 255),
				B = (byte)Math.Round((end.Item3 + m) * 255)
			};
		}
	}
}
