/*
 * Clears a file's hidden attribute for the lifetime of a using block and sets it again on Dispose.
 */
using System;
using System.IO;

namespace SnagitCommonDotNet.Utilities
{
	public sealed class FileUnhiderRehider : IDisposable
	{
		private readonly string _file;

		public FileUnhiderRehider(string file)
		{
			if(!File.Exists(file))
			{
				return;
			}

			var fileAttributes = File.GetAttributes(file);
			if((fileAttributes & FileAttributes.Hidden) != FileAttributes.Hidden)
			{
				return;
			}

			File.SetAttributes(file, fileAttributes & ~FileAttributes.Hidden);
			// The path is kept only when this constructor actually unhid the file. Files that were
			// missing or already visible are left untouched by Dispose.
			_file = file;
		}

		public void Dispose()
		{
			if(!string.IsNullOrEmpty(_file) && File.Exists(_file))
			{
				File.SetAttributes(_file, File.GetAttributes(_file) | FileAttributes.Hidden);
			}
		}
	}
}
