/*
 * Marker attribute with no data, which can be placed only on classes.
 */
using System;

namespace SnagitCommonDotNet.Utilities
{
	[AttributeUsage(AttributeTargets.Class)]
	public class IgnoreWindowForParentingAttribute : Attribute
	{
	}
}
