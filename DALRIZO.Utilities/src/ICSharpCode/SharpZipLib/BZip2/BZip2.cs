using System;
using System.IO;

namespace ICSharpCode.SharpZipLib.BZip2 {
    /// <summary>
    /// Provides static methods for compressing and decompressing streams
    /// using BZip2.
    /// </summary>
    public sealed class BZip2 {
        /// <summary>
        /// <para>
        /// Decompresses the input stream and writes the result to the output
        /// stream using the BZip2 decompression algorithm.
        /// </para>
        /// </summary>
        /// <param name="inStream">
        /// The stream containing the compressed input.
        /// </param>
        /// <param name="outStream">
        /// The stream where the output will be written.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="inStream"/> or <paramref name="outStream"/> is null.
        /// </exception>
        /// <exception cref="IOException">
        /// An I/O error occurs during decompression.
        /// </exception>
        public static void Decompress(Stream inStream, Stream outStream) {
            // The argument checks come before the using blocks, so a null argument throws without
            // disposing the other stream.
            if (inStream == null) {
                throw new ArgumentNullException("inStream");
            }
            if (outStream == null) {
                throw new ArgumentNullException("outStream");
            }

            // Stream the bytes one at a time.
            using (outStream) {
                // The caller's output stream is disposed when this method returns, on success or
                // failure, so it can't be written to again afterwards.
                using (BZip2InputStream bis = new BZip2InputStream(inStream)) {
                    // Read one byte and process until EOF
                    int b = bis.ReadByte();
                    // ReadByte returns -1 only at end of data, so the cast to byte only ever sees
                    // values from 0 to 255.
                    while (b != -1) {
                        outStream.WriteByte((byte)b);
                        b = bis.ReadByte();
                    }
                }
            }
        }

        /// <summary>
        /// <para>
        /// Reads all data from the input stream and compresses the result using
        /// the BZip2 compression algorithm. The compressed data is written to
        /// the output stream. The compressor block size is specified by
        /// <paramref name="blockSize"/>.
        /// </para>
        /// </summary>
        /// <param name="inStream">
        /// The stream which contains the data to compress.
        /// </param>
        /// <param name="outStream">
        /// The stream to which the compressed data will be written.
        /// </param>
        /// <param name="blockSize">
        /// An <b>int</b> from <b>1</b> and <b>9</b> indicating the BZip2 block
        /// size. Large values give better compression but take more
        /// processing power and memory to compress and decompress.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="inStream"/> or <paramref name="outStream"/> is null.
        /// </exception>
        /// <exception cref="IOException">
        /// An I/O error occurs.
        /// </exception>
        public static void Compress(Stream inStream, 
                                    Stream outStream, 
                                    int blockSize) {
            if (inStream == null) {
                throw new ArgumentNullException("inStream");
            }
            if (outStream == null) {
                throw new ArgumentNullException("outStream");
            }

            // Stream the bytes one at a time.
            using (inStream) {
                // blockSize goes unchanged to BZip2OutputStream. The compressed output is complete
                // only once bos is disposed at the end of this block, and the caller's input
                // stream is disposed after it.
                using (BZip2OutputStream bos = new BZip2OutputStream(outStream,
                    blockSize)) {
                    int b = inStream.ReadByte();
                    while (b != -1) {
                        bos.WriteByte((byte)b);
                        b = inStream.ReadByte();
                    }
                }
            }
        }

        /// <summary>
        /// Private so that no instance is ever created; callers use the static methods.
        /// </summary>
        private BZip2() { }
    }
}
