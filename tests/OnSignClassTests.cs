/*
 * Exercises SgnClass, which unpacks delivered messages into forms, attachments and HTML, runs XSLT
 * transforms and converts text files between UTF-8, code page 1250 and Base64. Every test works on
 * its own temporary copy of the files in data, so calls that write or rewrite files never touch
 * the originals. Methods that produce a file return its path, or an empty string when they fail,
 * and most tests check both outcomes. WithAnsi1250 lets a test run a call as if the system's ANSI
 * code page were 1250.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using OnSignClass;
using Xunit;

namespace Tests
{
    public class OnSignClassTests : IDisposable
    {
        private readonly SgnClass sgn = new SgnClass();
        private readonly string dir = Path.Combine(Path.GetTempPath(), "sgn-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from fresh copies.
        /// </summary>
        public OnSignClassTests()
        {
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data")))
                File.Copy(f, P(Path.GetFileName(f)));
        }

        public void Dispose() => Directory.Delete(dir, true);

        private string P(string name) => Path.Combine(dir, name);

        private static readonly Encoding Cp1250 = Encoding.GetEncoding(1250);

        // Runs the action with code page 1250 as the "ANSI" Encoding.Default, as on a Slovak Windows.
        private static void WithAnsi1250(Action action)
        {
            // Relies on the runtime's Encoding class having a private static field of this name;
            // without it GetField returns null and the test throws. The old value is put back in
            // finally, even when the action throws, so later tests see the usual default.
            FieldInfo field = typeof(Encoding).GetField("defaultEncoding", BindingFlags.Static | BindingFlags.NonPublic);
            object old = field.GetValue(null);
            field.SetValue(null, Cp1250);
            try { action(); }
            finally { field.SetValue(null, old); }
        }

        [Fact]
        public void ParseSkTalk2_Multipart_WritesFormsAttachmentsAndTheMessage()
        {
            // The output folder is named after the input file without its extension. Forms go to
            // forms, attachments go to attachments, and the message itself is saved under its
            // message id.
            string outDir = sgn.ParseSkTalk2(P("multipart.xml"), P("out"), "", "", "", 0, 0);
            Assert.Equal(P("out/multipart"), outDir);
            Assert.Equal(File.ReadAllText(P("form.xml")), File.ReadAllText(P("out/multipart/forms/Ziadost.xml")));
            Assert.Equal("Ahoj svet", File.ReadAllText(P("out/multipart/attachments/Poznamka.txt")));
            Assert.Equal(File.ReadAllBytes(P("container.xzep")), File.ReadAllBytes(P("out/multipart/attachments/Podpis.xzep")));
            Assert.True(File.Exists(P("out/multipart/msg-multi.xml")));

            // With a message id that holds slashes, the message file takes only the last segment
            // as its name, and the folder still follows the input file name.
            File.WriteAllText(P("slash.xml"), File.ReadAllText(P("multipart.xml")).Replace(">msg-multi<", ">sk/2024/77<"));
            Assert.Equal(P("out/slash"), sgn.ParseSkTalk2(P("slash.xml"), P("out"), "", "", "", 0, 0));
            Assert.True(File.Exists(P("out/slash/77.xml")));
        }

        [Fact]
        public void ParseSkTalk2_TextTransformDocument_WritesTheHtml()
        {
            sgn.ParseSkTalk2(P("texttransform.xml"), P("out"), "", "", "", 0, 0);
            Assert.Contains("Meno: Jan Novák", File.ReadAllText(P("out/texttransform/msg-text.html")));

            // With the last argument set to 1 and a 1250 ANSI default, the HTML must still hold
            // the correct accented text and the source file must keep its own text.
            WithAnsi1250(() => sgn.ParseSkTalk2(P("texttransform.xml"), P("ansi"), "", "", "", 0, 1));
            Assert.Contains("Jan Novák", File.ReadAllText(P("texttransform.xml")));
            Assert.Contains("Meno: Jan Novák", File.ReadAllText(P("ansi/texttransform/msg-text.html")));
        }

        [Fact]
        public void Stylesheet_IncludesResolveForTheCallersFileOnly()
        {
            // main.xslt includes inc.xslt by a relative href, and its own template matches "/x",
            // so the expected text can only come from the included copy. The include must
            // therefore resolve against main.xslt's folder.
            File.WriteAllText(P("main.xslt"), File.ReadAllText(P("form.xslt")).Replace("<xsl:template match=\"/\">", "<xsl:include href=\"inc.xslt\"/><xsl:template match=\"/x\">"));
            File.WriteAllText(P("inc.xslt"), File.ReadAllText(P("form.xslt")));
            Assert.Equal(P("t.html"), sgn.TransformXml(P("form.xml"), P("main.xslt"), P("t.html")));
            Assert.Contains("Meno: Jan Novák", File.ReadAllText(P("t.html")));

            string message = File.ReadAllText(P("texttransform.xml"));
            int from = message.IndexOf("<xsl:template"), to = message.IndexOf("</xsl:stylesheet>");
            // This stylesheet, embedded in a message, keeps only an include by absolute file URI,
            // and no HTML must be written for it.
            File.WriteAllText(P("include.xml"), message.Substring(0, from) + "<xsl:include href=\"" + new Uri(P("inc.xslt")) + "\"/>" + message.Substring(to));
            sgn.ParseSkTalk2(P("include.xml"), P("out"), "", "", "", 0, 0);
            Assert.False(File.Exists(P("out/include/msg-text.html")));
        }

        [Fact]
        public void ParseSkTalk2_NotXml_ReturnsTheExceptionPage()
        {
            File.WriteAllText(P("bad.xml"), "not xml");
            string page = sgn.ParseSkTalk2(P("bad.xml"), P("out"), "", "", "", 0, 0);
            // The error page is a file named Exception.html, returned in place of the output
            // folder; "Chyba" is text it is expected to contain.
            Assert.Equal("Exception.html", Path.GetFileName(page));
            Assert.Contains("Chyba", File.ReadAllText(page));
        }

        [Fact]
        public void ParseSkTalk2_UnknownEnvelopeVersion_ReturnsEmpty()
        {
            Assert.Equal("", sgn.ParseSkTalk2(P("unknownversion.xml"), P("out"), "", "", "", 0, 0));
            // Nothing is written, not even the output folder.
            Assert.False(Directory.Exists(P("out")));
        }

        [Fact]
        public void TransformXml_WritesTheHtml()
        {
            Assert.Equal(P("t.html"), sgn.TransformXml(P("form.xml"), P("form.xslt"), P("t.html")));
            Assert.Contains("Meno: Jan Novák", File.ReadAllText(P("t.html")));
        }

        [Fact]
        public void TransformXml_StylesheetThatDoesNotLoad_ReturnsEmpty()
        {
            // form.xml passed as the stylesheet is not XSLT, so loading fails, the result is empty
            // and no output file is created.
            Assert.Equal("", sgn.TransformXml(P("form.xml"), P("form.xml"), P("t.html")));
            Assert.False(File.Exists(P("t.html")));
        }

        [Fact]
        public void GetUtf8_TransformsTheFormTheMessageCarries()
        {
            Assert.Equal(P("t.html"), sgn.GetUtf8(P("multipart.xml"), P("form.xslt"), P("t.html")));
            Assert.Contains("Meno: Jan Novák", File.ReadAllText(P("t.html")));
            // A message that does not carry the form as multipart.xml does is expected to give an
            // empty result.
            Assert.Equal("", sgn.GetUtf8(P("texttransform.xml"), P("form.xslt"), P("t2.html")));
        }

        [Fact]
        public void GetUtf8F_TransformsTheTextOfBothFiles()
        {
            Assert.Equal(P("t.html"), sgn.GetUtf8F(P("form.xml"), P("form.xslt"), P("t.html")));
            Assert.Contains("Meno: Jan Novák", File.ReadAllText(P("t.html")));
        }

        [Fact]
        public void OsetriANSI_KeepsTheTextAndReturnsThePath()
        {
            File.WriteAllText(P("a.txt"), "Ahoj svet");
            // File.WriteAllText without an encoding writes UTF-8 with no byte order mark.
            // OsetriANSI must leave that text readable as before and return the path, and it must
            // return an empty string for a missing file.
            Assert.Equal(P("a.txt"), sgn.OsetriANSI(P("a.txt")));
            Assert.Equal("Ahoj svet", File.ReadAllText(P("a.txt")));
            Assert.Equal("", sgn.OsetriANSI(P("missing.txt")));

            File.WriteAllText(P("a.txt"), "Jan Novák čšž");
            // With 1250 as the ANSI code page the accented letters must survive too, and still
            // read back as UTF-8.
            WithAnsi1250(() => Assert.Equal(P("a.txt"), sgn.OsetriANSI(P("a.txt"))));
            Assert.Equal("Jan Novák čšž", File.ReadAllText(P("a.txt")));
        }

        [Fact]
        public void GetFileEncoding_DetectsUtf8()
        {
            // UTF8Encoding(false) writes no byte order mark, so the detection must work from the
            // bytes themselves; an empty file gives no name.
            File.WriteAllText(P("u.txt"), "Jan Novák čšž košík žltý kôň", new UTF8Encoding(false));
            Assert.Equal("UTF-8", sgn.GetFileEncoding(P("u.txt")));
            File.WriteAllText(P("empty.txt"), "");
            Assert.Equal("", sgn.GetFileEncoding(P("empty.txt")));
        }

        [Fact]
        public void ConvertAnsiToUtf8_WritesUtf8WithByteOrderMark()
        {
            File.WriteAllText(P("a.txt"), "Ahoj", Encoding.ASCII);
            Assert.Equal(P("u.txt"), sgn.ConvertAnsiToUtf8(P("a.txt"), P("u.txt")));
            // The output starts with the UTF-8 byte order mark, followed by the unchanged ASCII
            // bytes.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF, (byte)'A', (byte)'h', (byte)'o', (byte)'j' }, File.ReadAllBytes(P("u.txt")));
        }

        [Fact]
        public void Cp1250_ConvertAndReplace()
        {
            File.WriteAllText(P("u.txt"), "čšž;Ahoj", Encoding.UTF8);
            sgn.ConvertUTFFileToAnsi1250(P("u.txt"), P("a.txt"));
            // Only the first four bytes are compared: the three letters and the semicolon.
            Assert.Equal(new byte[] { 0xE8, 0x9A, 0x9E, (byte)';' }, new ArraySegment<byte>(File.ReadAllBytes(P("a.txt")), 0, 4));
            // The replacement rewrites the 1250 file in place, which is why the text is read back
            // with Cp1250.
            sgn.ReplaceCharsInString1250(P("a.txt"), "š", "s");
            Assert.Equal("čsž;Ahoj", File.ReadAllText(P("a.txt"), Cp1250));
        }

        [Fact]
        public void Base64_ToFileAndToText()
        {
            // Returns the path of the written file, which holds the decoded Base64 bytes.
            Assert.Equal(P("b.bin"), sgn.Base64StringToFile("AAEC/w==", P("b.bin")));
            Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(P("b.bin")));
            // FromBase64 is expected to read the decoded bytes as UTF-8 text.
            Assert.Equal("Jan Novák", sgn.FromBase64("SmFuIE5vdsOhaw=="));
        }

        [Fact]
        public void Encrypt_GivesWhatThePasswordDecrypts()
        {
            // The test only requires that the output differs from the plain text and that
            // XmlReaderClass.DecryptStringI with the same password gives the plain text back.
            string secret = sgn.Encrypt("Object", "heslo");
            Assert.NotEqual("Object", secret);
            Assert.Equal("Object", XmlReaderClass.DecryptStringI(secret, "heslo"));
        }

        [Fact]
        public void ExtractInfoFromDelivery_GivesTheMessageInfo()
        {
            string info = sgn.ExtractInfoFromDelivery(P("multipart.xml"));
            // The result is the MessageInfo element as XML text; a message without one gives an
            // empty string.
            Assert.StartsWith("<MessageInfo", info);
            Assert.Contains("<MessageID>msg-multi</MessageID>", info);
            Assert.Contains("<BusinessID>b-1</BusinessID>", info);
            Assert.Equal("", sgn.ExtractInfoFromDelivery(P("noinfo.xml")));
        }

        [Fact]
        public void GetZepFromDelivery_ThenGetFormularFromZep()
        {
            // The extracted container must match container.xzep byte for byte, and the form inside
            // it must match form.xml. A message with no container, or a file that is not a
            // container, gives an empty string.
            Assert.Equal(P("z.xzep"), sgn.GetZepFromDelivery(P("multipart.xml"), P("z.xzep")));
            Assert.Equal(File.ReadAllBytes(P("container.xzep")), File.ReadAllBytes(P("z.xzep")));
            Assert.Equal(P("f.xml"), sgn.GetFormularFromZep(P("z.xzep"), P("f.xml")));
            Assert.Equal(File.ReadAllText(P("form.xml")), File.ReadAllText(P("f.xml")));
            Assert.Equal("", sgn.GetZepFromDelivery(P("texttransform.xml"), P("z2.xzep")));
            Assert.Equal("", sgn.GetFormularFromZep(P("form.xml"), P("f2.xml")));
        }
    }
}
