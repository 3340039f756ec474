/*
 * Declares the callback that receives a target file name and its upload percentage.
 */
using System;

namespace SnagitCommonDotNet.CloudUploader
{
	public interface IUploadProgressChangedCallback
	{
		void OnUploadProgress(String targetFileName, int progressPercentage);
	}
}
