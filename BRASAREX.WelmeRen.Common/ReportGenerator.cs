using System.IO;
using System.Reflection;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Класс, формирующий документ на базе шаблонаю Документ формируется из шаблона MS Word
    /// Пример класса, наследованного от данного:
    /// <code>
    /// /// &lt;summary&gt;
    /// /// Справка со скоростями
    /// /// &lt;/summary&gt;
    /// public class VelocityPositionReportGenerator: ReportGenerator
    /// {
    /// string _reportTemplateResourceName = "DRANERO.PicusClient.Resources.VelocityPositionReport.docx";
    /// string _reportFileName = "Справка со скоростями.docx";

    /// public override string ReportTemplateResourceName { get { return _reportTemplateResourceName; } }

    /// public override string ReportFileName { get { return _reportFileName; } }

    /// protected override bool PopulateReport(string fileName)
    /// {
    /// return true; // true - успешная подготовка, false - провал
    /// }
    /// }
    /// </code>
    /// </summary>
    public abstract class ReportGenerator
    {
        /// <summary>
        /// Имя файла-шаблона (по умолчанию) в сборке
        /// </summary>
        public abstract string ReportTemplateResourceName { get; }

        /// <summary>
        /// Имя отчета (по умолчанию)
        /// </summary>
        public virtual string ReportFileName => "Отчет.docx";

        /// <summary>
        /// Сгенерировать отчет на базе шаблона
        /// </summary>
        /// <param name="fileName">Имя файла, который формируется</param>
        /// <returns>true - успешное формирование, false - провал</returns>
        public bool Generate(string fileName)
        {
            // The template is copied only when a resource name is given; a null name leaves the
            // target file as it is and PopulateReport works on whatever is there.
            if (ReportTemplateResourceName != null)
                CopyFileFromEmbeddedResource(ReportTemplateResourceName, fileName);
            bool populateOk = false;
            try
            {
                // Only IOException is absorbed here, so a locked or missing file yields false,
                // while any other exception from PopulateReport reaches the caller.
                populateOk = PopulateReport(fileName);
            }
            catch (IOException)
            {
                // nothing to do here
            }
            return populateOk;
        }

        /// <summary>
        /// Copies the embedded template from the assembly of the concrete subclass, so the resource
        /// must live in the same assembly as the derived generator.
        /// </summary>
        private void CopyFileFromEmbeddedResource(string resourceName, string fileName)
        {
            Assembly thisExe = GetType().Assembly;
            try
            {
                using (Stream file = thisExe.GetManifestResourceStream(resourceName))
                {
                    // An unknown resource name returns silently without creating the file, and
                    // Generate still goes on to PopulateReport.
                    if (file == null)
                        return;
                    using (BinaryReader streamReader = new BinaryReader(file))
                    {
                        // File.Create overwrites an existing file at this path.
                        using (Stream o = File.Create(fileName))
                        {
                            file.Position = 0;
                            BinaryWriter writeStream = new BinaryWriter(o);
                            // Copies in 4096-byte chunks; the last Read returns fewer bytes, so
                            // only count bytes are written each time.
                            byte[] tmp = new byte[4096];
                            int count;
                            while ((count = streamReader.Read(tmp, 0, tmp.Length)) > 0)
                            {
                                writeStream.Write(tmp, 0, count);
                            }
                            writeStream.Close();
                        }
                    }
                }
            }
            catch (IOException)
            {

            }
        }

        /// <summary>
        /// The default does nothing and reports success, so a subclass that only supplies a
        /// template still yields true.
        /// </summary>
        protected virtual bool PopulateReport(string fileName)
        {
            return true;
        }
    }
}
