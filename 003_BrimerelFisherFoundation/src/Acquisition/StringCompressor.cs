namespace BrimerelFisher.Foundation.Acquisition
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Text;

    /// <summary>
    /// Implements a compressor on a string.  Uses GZip to compress the string.
    /// </summary>
    public class StringCompressor
    {
        /// <summary>
        /// Compress the given text.
        /// </summary>
        /// <param name="text">
        ///  The text.
        /// </param>
        /// <returns>
        /// The Compressed string.
        /// </returns>
        public static string Compress(string text)
        {
           // Output layout: a four-byte length of these UTF-8 bytes, then the gzip data, all
           // Base64 encoded. For "abc" the prefix holds 3.
           var byteArray = Encoding.UTF8.GetBytes(text);

           // Memory Stream for Output Compressed Data.
           var outputMemStream = new MemoryStream();

           // The third parameter means the output stream will not be destroyed when the GZipStream is destroyed.
           using (GZipStream gzip = new GZipStream(outputMemStream, CompressionMode.Compress, true))
           {
               gzip.Write(byteArray, 0, byteArray.Length);
           }
        
           // The GZipStream has been disposed above, which writes its final block. Rewind before
           // copying the result out.
           outputMemStream.Position = 0;

           var compressedData = new Byte[outputMemStream.Length];
           outputMemStream.Read(compressedData, 0, compressedData.Length);

           //// Add first four bytes of uncompressedData.Length to compressedData.
           //// This data is then used by Decompress, to create a Byte[] to hold uncompressed data.
           var gZipCompressedBuffer = new Byte[compressedData.Length + 4];
           Buffer.BlockCopy(compressedData, 0, gZipCompressedBuffer, 4, compressedData.Length);
           // BitConverter uses the machine's byte order, so both ends are expected to share it.
           Buffer.BlockCopy(BitConverter.GetBytes(byteArray.Length), 0, gZipCompressedBuffer, 0, 4);

           return Convert.ToBase64String(gZipCompressedBuffer);
        }

        /// <summary>
        /// Decompresses compressed text.
        /// </summary>
        /// <param name="compressedText">
        /// The compressed text.
        /// </param>
        /// <returns>
        /// Decompressed string.
        /// </returns>
        public static string Decompress(string compressedText)
        {
           var gZipBuffer = Convert.FromBase64String(compressedText);
           using (MemoryStream memStreamInput = new MemoryStream())
           {
               // The prefix sizes the output buffer; the remaining bytes are the gzip stream.
               int dataLength = BitConverter.ToInt32(gZipBuffer, 0);
               memStreamInput.Write(gZipBuffer, 4, gZipBuffer.Length - 4);

               var unCompressedData = new Byte[dataLength];
               memStreamInput.Position = 0;
               
               using (GZipStream gzip = new GZipStream(memStreamInput, CompressionMode.Decompress))
               {
                   // A read may return fewer bytes than asked, so reading goes on until the buffer
                   // is full or the stream ends.
                   int offset = 0;
                   int read;
                   while ((read = gzip.Read(unCompressedData, offset, unCompressedData.Length - offset)) > 0)
                   {
                       offset += read;
                   }
               }

               // Decoded as UTF-8 to match Compress.
               return Encoding.UTF8.GetString(unCompressedData);
           }
        }
    }
}
