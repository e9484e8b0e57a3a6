using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Вершина, прочитанная из файла (во внутренних единицах). EndNode - узел схемы, когда он создан.
    /// </summary>
    public sealed class NodeDto
    {
        public string Id { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public bool HasAtmosphere { get; set; }

        public IRibEndNode EndNode { get; set; }
    }

    /// <summary>
    /// Выработка, прочитанная из файла (во внутренних единицах). Layer и RibType находятся по именам
    /// после чтения.
    /// </summary>
    public sealed class RibDto
    {
        public string Id { get; set; }

        public NodeDto FromNode { get; set; }

        public NodeDto ToNode { get; set; }

        public string Name { get; set; }

        public double? Length { get; set; }

        public double? CrossArea { get; set; }

        public double? Perimeter { get; set; }

        public double? Q { get; set; }

        public double? Resistance { get; set; }

        public double? Alpha { get; set; }

        public string LayerName { get; set; }

        public ILayer Layer { get; set; }

        public string RibTypeName { get; set; }

        public RibType RibType { get; set; }

        public BulkheadDto[] Bulkheads { get; set; }

        public TractionSourceDto[] TractionSources { get; set; }
    }

    public enum CsvImportBulkheadType
    {
        Seal,
        Vent
    }

    public enum CsvImportTractionSourceType
    {
        Simple
    }

    /// <summary>
    /// Перемычка выработки: относительное смещение на выработке, тип и сопротивление.
    /// </summary>
    public sealed class BulkheadDto
    {
        public double Offset { get; set; }

        public CsvImportBulkheadType Type { get; set; }

        public double Resistance { get; set; }
    }

    /// <summary>
    /// Источник тяги выработки: относительное смещение, тип и напор.
    /// </summary>
    public sealed class TractionSourceDto
    {
        public double Offset { get; set; }

        public CsvImportTractionSourceType Type { get; set; }

        public double Pressure { get; set; }
    }
}
