/*
 * Compresses 20,000 generated bytes with SharpZipLib's BZip2 at level 9. It checks that the output
 * starts with the bzip2 'B' magic byte, then decompresses it back to the original bytes.
 */
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.BZip2;
using Xunit;

namespace DALRIZO.Utilities.Tests
{
    public class BZip2Tests
    {
        [Fact]
        public void CompressThenDecompressGivesBackTheData()
        {
            // % and / bind tighter than ^, so each byte is (i % 251) XOR (i / 97), truncated to a
            // byte.
            var data = Enumerable.Range(0, 20000).Select(i => (byte)(i % 251 ^ i / 97)).ToArray();
            var packed = new MemoryStream();
            BZip2.Compress(new MemoryStream(data), packed, 9);
            var bytes = packed.ToArray();
            Assert.Equal((byte)'B', bytes[0]);
            var unpacked = new MemoryStream();
            BZip2.Decompress(new MemoryStream(bytes), unpacked);
            Assert.Equal(data, unpacked.ToArray());
        }
    }
}
