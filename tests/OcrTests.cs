/*
 * Checks the OCR wrapper without its native engine. A run against a dummy bitmap handle must
 * return UnknownError, and each COM error code must map to a fixed result. A packed resolution
 * must split into its horizontal and vertical halves.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using SnagitCommonDotNet.ABBYY;
using SnagitCommonDotNet.OCR;
using SnagitCommonDotNet.Utilities.Wrappers;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    public class OcrTests
    {
        [Fact]
        public void Ocr_WithoutTheNativeEngine_ReportsUnknownError()
        {
            var engine = new AbbyyFreOcr(new FileAccessor());
            var rtf = Path.Combine(Path.GetTempPath(), $"OcrTest_{Guid.NewGuid()}.rtf");

            // IntPtr(1) is not a real image, and the resolutions are 300 by 150 with a temporary
            // RTF path; with no native engine the run must still return UnknownError.
            Assert.Equal(OcrEngineResult.UnknownError, engine.Ocr(new IntPtr(1), 300, 150, rtf, new BackgroundWorker()));
        }

        /// <summary>
        /// The hex codes are wider than int.MaxValue as literals, so unchecked is needed to pass
        /// them as negative ints.
        /// </summary>
        [Theory]
        [InlineData(unchecked((int)0x80004004), OcrEngineResult.Canceled)]
        [InlineData(unchecked((int)0x8007000E), OcrEngineResult.OutOfMemory)]
        [InlineData(unchecked((int)0x80070070), OcrEngineResult.DiskFull)]
        [InlineData(unchecked((int)0x80070027), OcrEngineResult.DiskFull)]
        [InlineData(unchecked((int)0x80004005), OcrEngineResult.UnknownError)]
        public void EngineErrors_MapToResults(int hresult, OcrEngineResult expected)
        {
            // The code travels in the exception's HResult, and the mapping must return the result
            // named on the same InlineData line.
            Assert.Equal(expected, AbbyyFreOcr.ResultFromException(new COMException("engine", hresult)));
        }

        [Fact]
        public void CompositeResolution_HorizontalIsHighWord_VerticalIsLowWord()
        {
            // The value packs horizontal resolution into the high 16 bits: (300 << 16) | 150 =
            // 19660800 + 150 = 19660950.
            int Unpack(string name) => (int)typeof(Ocr).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { (300 << 16) | 150 });

            Assert.Equal(300, Unpack("HorizResFromCompositeRes"));
            Assert.Equal(150, Unpack("VertResFromCompositeRes"));
        }
    }
}
