/*
 * Decodes Base64 text into a binary file, detects a file's character set with the Ude detector,
 * and re-encodes a file from the system default code page into UTF-8. The two file-writing methods
 * return the target path when the file exists afterwards, and an empty string otherwise.
 */
using System;
using System.Text;

namespace OnSignClass
{
    public static class ConvertClass
    {
        public static string AnsiBase64ToBinaryFile(string ansi, string fileName)
        {
            // Invalid Base64 throws a FormatException here and nothing is written.
            byte[] b = Convert.FromBase64String(ansi);
            System.IO.File.WriteAllBytes(fileName, b);
            // WriteAllBytes replaces any existing file.
            if (System.IO.File.Exists(fileName)) return fileName;
            return string.Empty;
        }

        public static string GetFileEncoding(string fileName)
        {
            using (System.IO.FileStream fs = System.IO.File.OpenRead(fileName))
            {
                Ude.CharsetDetector cdet = new Ude.CharsetDetector();
                cdet.Feed(fs);
                cdet.DataEnd();
                // The detected charset name is upper-cased so callers can compare it without
                // regard to case; an empty string means no charset was detected.
                return ((cdet.Charset ?? string.Empty).ToUpper());
            }
        }
                

        public static string ConvertFromAnsiToUtf8(string ansiFile, string utfFile)
        {
            byte[] bansi = System.IO.File.ReadAllBytes(ansiFile);
            // The bytes are read as the system default code page. Writing with Encoding.UTF8 then
            // adds a UTF-8 byte order mark at the start of the output.
            string strTxt = Encoding.Default.GetString(bansi);
            System.IO.File.WriteAllText(utfFile, strTxt, Encoding.UTF8);
            if (System.IO.File.Exists(utfFile)) return utfFile;
            return string.Empty;
        }
    }
}
