using System.Drawing;
using System.Threading.Tasks;
using Autofac;
using EVVIVO.Ocr.Pas.Host.IOC;
using EVVIVO.Ocr.Pas.Worker;
using EVVIVO.Ocr.Tesseract;
using EVVIVO.Pas.Ocr.Contracts;
using Xunit;

namespace EVVIVO.Ocr.Pas.Host.Tests
{
    public class OcrManagerTests
    {
        private static Bitmap Page(string text)
        {
            var page = new Bitmap(700, 120);
            using (var graphics = Graphics.FromImage(page))
            using (var font = new Font(FontFamily.GenericSansSerif, 40))
            {
                graphics.Clear(Color.White);
                graphics.DrawString(text, font, Brushes.Black, 10, 20);
            }
            return page;
        }

        private static OcrResponse Ocr(IOcrManager manager, Image image)
        {
            var done = new TaskCompletionSource<OcrResponse>();
            manager.AddToOcrQueue(image, done.SetResult);
            Assert.True(done.Task.Wait(30000));
            return done.Task.Result;
        }

        [Fact]
        public void A_worker_process_reads_printed_text_and_a_new_one_reads_nothing_on_a_blank_image()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<OcrModule>();
            var container = builder.Build();
            var manager = container.Resolve<IOcrManager>();
            try
            {
                var printed = Ocr(manager, Page("INVOICE 12345"));
                Assert.Equal("INVOICE 12345", printed.Result.Text.Trim());
                Assert.True(printed.Result.Confidence > 0);

                // the manager keeps its one worker alive: a killed worker is replaced
                Assert.Single(ProcessExtensions.GetProcessesByExeName("EVVIVO.Ocr.Pas.Worker")).Kill();
                Assert.Equal("", Ocr(manager, Page("")).Result.Text.Trim());
            }
            finally
            {
                container.Dispose();
                manager.ForceKillWorkers();
            }
        }

        [Fact]
        public void TesseractOcr_reads_printed_text()
        {
            using (var ocr = new TesseractOcr())
                Assert.Equal("INVOICE 12345", ocr.Ocr(Page("INVOICE 12345")).Text);
        }
    }
}
