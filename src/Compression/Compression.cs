/*
 * Compresses and decompresses whole byte arrays in memory using raw Deflate data, with no zlib or
 * gzip header. Decompress reverses Compress, and SheetHolder uses the pair to store its serialized
 * bytes on disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;

namespace Jotter.Compression
{
    class Compression
    {
        public static byte[] Compress(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            DeflateStream deflateStream = new DeflateStream(output, CompressionMode.Compress);

            deflateStream.Write(data, 0, data.Length);
            deflateStream.Flush();
            // Closing the DeflateStream writes the final compressed block into output, so ToArray
            // must come after it. ToArray still works after the MemoryStream is closed.
            deflateStream.Close();

            return output.ToArray();

        }
        public static byte[] Decompress(byte[] data)
        {
            byte[] tmp = new byte[256];
            List<byte[]> parts = new List<byte[]>();
            int bytesRead = 0;
            int total = 0;

            MemoryStream input = new MemoryStream(data);
            DeflateStream deflateStream = new DeflateStream(input, CompressionMode.Decompress);

            // Reads up to 256 bytes at a time. A full buffer is kept as it is and a new one is
            // allocated so later reads can't overwrite it. A short read is copied into an array of
            // exactly that size. For example, 600 bytes might arrive as reads of 256, 256 and 88,
            // giving a total of 600.
            while( (bytesRead = deflateStream.Read(tmp, 0, 256)) > 0)
            {
                if(bytesRead == 256)
                {
                    parts.Add(tmp);
                    tmp = new byte[256];
                }
                else
                {
                    byte[] tmp2 = new byte[bytesRead];
                    Array.Copy(tmp, 0, tmp2, 0, bytesRead);
                    parts.Add(tmp2);
                }
                total += bytesRead;
            }
            byte[] output = new byte[total];
            bytesRead = 0;
            foreach(byte[] b in parts)
            {
                Array.Copy(b, 0, output, bytesRead, b.Length);
                bytesRead += b.Length;
            }
            return output;
        }
    }
}
