// Small working replacement for the HttpMultipartParser package, which NuGet does not serve here.
// It parses a multipart/form-data body for real and keeps its file parts; it gets only the body,
// so the boundary is the body's first line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace HttpMultipartParser
{
    /// <summary>
    /// A file part of the body: its bytes as a seekable stream.
    /// </summary>
    public class FilePart
    {
        public FilePart(Stream data)
        {
            Data = data;
        }

        public Stream Data { get; private set; }
    }

    public class MultipartFormDataParser
    {
        private static readonly byte[] lineBreak = { 0x0d, 0x0a };
        private static readonly byte[] headerEnd = { 0x0d, 0x0a, 0x0d, 0x0a };

        public List<FilePart> Files { get; private set; }

        public MultipartFormDataParser(Stream stream)
        {
            Files = new List<FilePart>();
            MemoryStream body = new MemoryStream();
            stream.CopyTo(body);
            byte[] bytes = body.ToArray();

            int boundaryEnd = indexOf(bytes, lineBreak, 0);
            if (boundaryEnd < 0)
            {
                return;
            }
            // each part ends at CRLF followed by the boundary line
            byte[] delimiter = new byte[boundaryEnd + 2];
            Array.Copy(lineBreak, delimiter, 2);
            Array.Copy(bytes, 0, delimiter, 2, boundaryEnd);

            int position = boundaryEnd + 2;
            while (true)
            {
                int headersEnd = indexOf(bytes, headerEnd, position);
                if (headersEnd < 0)
                {
                    break;
                }
                string headers = Encoding.UTF8.GetString(bytes, position, headersEnd - position);
                int dataStart = headersEnd + headerEnd.Length;
                int dataEnd = indexOf(bytes, delimiter, dataStart);
                if (dataEnd < 0)
                {
                    break;
                }
                if (headers.IndexOf("filename=", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    Files.Add(new FilePart(new MemoryStream(bytes, dataStart, dataEnd - dataStart)));
                }
                // "--" after the boundary closes the body, CRLF opens the next part
                position = dataEnd + delimiter.Length;
                if (position + 1 >= bytes.Length || bytes[position] == (byte)'-')
                {
                    break;
                }
                position += lineBreak.Length;
            }
        }

        private static int indexOf(byte[] bytes, byte[] pattern, int start)
        {
            for (int i = start; i <= bytes.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && bytes[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
