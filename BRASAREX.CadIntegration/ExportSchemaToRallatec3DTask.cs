using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Задача экспорта схемы в 3D текстовый файл: по строке на участок видимой выработки,
    /// "X1 Y1 Z1 X2 Y2 Z2" (координаты начала и конца участка по геолокации схемы, высотные отметки) через табуляцию.
    /// </summary>
    internal sealed class ExportSchemaToRallatec3DTask
    {
        private readonly string _fileName;

        public ExportSchemaToRallatec3DTask(string fileName)
        {
            _fileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
        }

        public async Task ExportAsync(CancellationToken token = default(CancellationToken))
        {
            var sb = new StringBuilder();
            foreach (var segment in IoC.Scene.VisibleRibs().SelectMany(r => r.Segments))
            {
                token.ThrowIfCancellationRequested();
                var from = IoC.Geolocation.NorthEast(segment.FromNode.Location, segment.FromNode.Elevation);
                var to = IoC.Geolocation.NorthEast(segment.ToNode.Location, segment.ToNode.Elevation);
                sb.AppendLine(string.Join("\t", new[] { from.X, from.Y, segment.FromNode.Elevation, to.X, to.Y, segment.ToNode.Elevation }
                    .Select(v => v.ToString(CultureInfo.InvariantCulture))));
            }

            await Task.Run(() => File.WriteAllText(_fileName, sb.ToString(), Encoding.UTF8), token);
        }
    }
}
