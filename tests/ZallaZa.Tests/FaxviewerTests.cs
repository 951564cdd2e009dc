using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using IxmeZa.Fax.Faxviewer;
using Xunit;

namespace ZallaZa.Tests
{
    public class FaxviewerTests
    {
        static byte[] Sample()
        {
            return File.ReadAllBytes(Path.Combine(Ui.Root, "samples", "fax.sff"));
        }

        static bool Black(Bitmap page, int x, int y)
        {
            return page.GetPixel(x, y).GetBrightness() < 0.5;
        }

        /// <summary>Every page decoded (MH) and handed on, the drawing where it was drawn.</summary>
        [Fact]
        public void SampleFaxDecodesToItsPages()
        {
            byte[] data = Sample();
            List<int> progress = new List<int>();
            SffDocument doc = new SffDocument(ref data, (page, percent) => progress.Add(percent));

            Assert.Equal(SffDocument.enumSTATE.OK, doc.state);
            Assert.Equal(new[] { 50, 100 }, progress);
            Bitmap page1 = doc.list_bitmaps[0], page2 = doc.list_bitmaps[1];
            Assert.Equal(new Size(1728, 800), page1.Size);
            // page 2 has 98 lpi: its 400 lines are shown twice
            Assert.Equal(new Size(1728, 800), page2.Size);
            // page 1: black block 100..500 x 100..300, frame at x 40, dotted line at y 700 (a long line record)
            Assert.True(Black(page1, 300, 200));
            Assert.False(Black(page1, 300, 400));
            Assert.True(Black(page1, 42, 400));
            Assert.True(Black(page1, 600, 700) && !Black(page1, 602, 700));
            // page 2: black disc around (1350, 200) of the 400 lines, white in the corner
            Assert.True(Black(page2, 1350, 400));
            Assert.False(Black(page2, 1210, 120));
        }

        [Fact]
        public void FileThatIsNoSffIsReported()
        {
            byte[] data = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 kein Fax, sondern etwas anderes");
            SffDocument doc = new SffDocument(ref data, null);

            Assert.Equal(SffDocument.enumSTATE.NOSFF, doc.state);
            Assert.Empty(doc.list_bitmaps);
        }

        [Fact]
        public void FileThatBreaksOffIsCorruptAndKeepsDecodedPages()
        {
            byte[] sample = Sample();
            // cut in the middle of page 2
            byte[] data = sample.Take(sample.Length - 200).ToArray();
            SffDocument doc = null;

            List<string> messages = Ui.Answer(() => doc = new SffDocument(ref data, null), Ui.Press(System.Windows.Forms.DialogResult.OK));

            Assert.Equal(SffDocument.enumSTATE.CORRUPT, doc.state);
            Assert.Single(doc.list_bitmaps);
            Assert.StartsWith("Fehler 001", Assert.Single(messages));
        }
    }
}
