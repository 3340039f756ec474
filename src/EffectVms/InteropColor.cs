/*
 * Serializable RGB color for interop that converts to and from a WPF Color; alpha is not stored,
 * so ToColor always returns a fully opaque color.
 */
using System;
using CodeGeneration;
using System.Windows.Media;

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	[GenerateInteropDataObject]
	public class InteropColor
	{
		public InteropColor()
			: this(0,0,0)
		{
		}

		public InteropColor(Color color)
			: this(color.R, color.G, color.B)
		{
		}

		public InteropColor(int r, int g, int b)
		{
			Red = r;
			Green = g;
			Blue = b;
		}

		/// <summary>
		/// The byte casts keep only the low 8 bits in an unchecked context, so 256 becomes 0.
		/// </summary>
		public Color ToColor() => new Color { R = (byte)Red, G = (byte)Green, B = (byte)Blue, A = 255 };

		public int Red { get; set;  }
		public int Green { get; set; }
		public int Blue { get; set; }
	}
}
