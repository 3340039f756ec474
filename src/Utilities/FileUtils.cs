/*
 * Deletes a file and swallows any exception, so a failed delete is silent.
 */
using System;
using System.IO;

namespace SnagitCommonDotNet.Utilities
{
	public class FileUtils
	{
		public static void FileDeleteIgnoreError(string filePath)
		{
			try
			{
				File.Delete(filePath);
			}
			catch(Exception)
			{
				//Do nothing
			}
		}
	}
}
