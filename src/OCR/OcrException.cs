/*
 * Exception that BackgroundWorkerDoWork wraps engine failures in; it adds nothing to Exception
 * beyond the standard constructors, including the one serialization uses.
 */
using System;
using System.Runtime.Serialization;

namespace SnagitCommonDotNet.OCR
{
	[Serializable]
	public class OcrException : Exception
	{
		public OcrException()
		{
		}

		public OcrException(string message) : base(message)
		{
		}

		public OcrException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected OcrException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
