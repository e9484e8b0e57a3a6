/*
 * Writes one ViewFrameDto into a package part named by the schema path, as UTF-16 XML, then
 * reopens the file, reads the part back into a new DTO and compares every field at once.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Text;
using System.Xml;
using BRASAREX.FileDataProvider;
using Xunit;

namespace BRASAREX.Tests.FileDataProvider
{
    /// <summary>
    /// The program's own file (*.brasarex): a zip package whose /schema.xml part holds the scheme
    /// in UTF-16 XML. The layers of SchemaDto hold WPF colours, so here a view frame stands for
    /// the scheme.
    /// </summary>
    public class BrasarexFileTests
    {
        [Fact]
        public void ViewFrameIsSavedInPackageAndReadBack()
        {
            var frame = new ViewFrameDto { Id = Guid.NewGuid(), Name = "Кадр 1", TopLeftX = 10.5, TopLeftY = -20, Width = 300, Height = 200, ProjectionType = 1, GroundRotationAngle = 15, OZDistortion = 0.5 };
            // CreatePartUri needs a relative URI and gives the rooted part name used in both
            // opens.
            var partUri = PackUriHelper.CreatePartUri(new Uri(DataProvider.SchemaDocumentPath, UriKind.Relative));
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".brasarex");
            try
            {
                // Disposing the writer and package before reopening flushes the part into the
                // file.
                using (var package = Package.Open(file, FileMode.Create))
                using (var writer = new XmlTextWriter(package.CreatePart(partUri, "text/xml", CompressionOption.Normal).GetStream(), Encoding.Unicode))
                    frame.WriteXml(writer);

                var read = new ViewFrameDto();
                using (var package = Package.Open(file, FileMode.Open))
                using (var reader = new XmlTextReader(package.GetPart(partUri).GetStream()) { XmlResolver = null })
                {
                    // MoveToContent skips the XML declaration so ReadXml starts on the element.
                    reader.MoveToContent();
                    read.ReadXml(reader);
                }

                // Literals such as -20.0 are written as doubles so the tuple types match those of
                // the read fields.
                Assert.Equal((frame.Id, "Кадр 1", 10.5, -20.0, 300.0, 200.0, 1, 15.0, 0.5), (read.Id, read.Name, read.TopLeftX, read.TopLeftY, read.Width, read.Height, read.ProjectionType, read.GroundRotationAngle, read.OZDistortion));
            }
            finally { File.Delete(file); }
        }
    }
}
