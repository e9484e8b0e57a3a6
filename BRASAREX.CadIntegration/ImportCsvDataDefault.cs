using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Раскладка по умолчанию: отдельные файлы вершин, выработок, перемычек и источников тяги со
    /// столбцами, как их пишет экспорт по умолчанию.
    /// </summary>
    public sealed class ImportCsvDataDefault : ImportStringDataBase
    {
        public ImportCsvDataDefault()
        {
            NodeXColumn = 1;
            NodeYColumn = 2;
            NodeZColumn = 3;
            NodeAtmosphereColumn = 4;
            RibFromNodeIdColumn = 1;
            RibToNodeIdColumn = 2;
            SetRibColumns(3);
            RibResistanceColumn = ResistanceColumn;
            // Файлы перемычек и источников тяги: идентификатор выработки, смещение, тип (у источников
            // тяги столбца типа нет, все они простые), сопротивление или напор.
            RibUseJumpersRibIdColumn = 0;
            RibJumpersOffsetColumn = 1;
            RibJumpersTypeColumn = 2;
            RibJumpersResistanceColumn = 3;
            RibUseTractionSourcesRibIdColumn = 0;
            RibTractionSourceOffsetColumn = 1;
            RibTractionSourceTypeColumn = 1;
            RibTractionSourcePressureColumn = 2;
            HasRibJumpers = false;
            HasTractionSource = false;
        }

        public override bool CanImport => base.CanImport
                                          && !string.IsNullOrEmpty(NodesFilePath)
                                          && (!HasRibJumpers || !string.IsNullOrEmpty(RibJumpersFilePath))
                                          && (!HasTractionSource || !string.IsNullOrEmpty(RibTractionSourcesFilePath));

        public string NodesFilePath
        {
            get => _nodesFilePath;
            set => SetProperty(ref _nodesFilePath, value, nameof(NodesFilePath));
        }

        public string RibJumpersFilePath
        {
            get => _ribJumpersFilePath;
            set => SetProperty(ref _ribJumpersFilePath, value, nameof(RibJumpersFilePath));
        }

        public string RibTractionSourcesFilePath
        {
            get => _ribTractionSourcesFilePath;
            set => SetProperty(ref _ribTractionSourcesFilePath, value, nameof(RibTractionSourcesFilePath));
        }

        public int NodeIdColumn { get; set; }

        /// <summary>
        /// Связь с атмосферой: значение столбца, равное AtmosphereValue ("Да"/"Yes", как пишет экспорт).
        /// </summary>
        public bool HasAtmosphere { get; set; } = true;
        public int NodeAtmosphereColumn { get; set; }
        public string AtmosphereValue { get; set; } = IoC.LanguageIsEnglish ? "Yes" : "Да";

        public int RibFromNodeIdColumn { get; set; }
        public int RibToNodeIdColumn { get; set; }

        /// <summary>
        /// Полное сопротивление выработки с перемычками (из него вычитается сопротивление перемычек).
        /// </summary>
        public bool HasRibResistance { get; set; }
        public int RibResistanceColumn { get; set; }

        private string _nodesFilePath;
        private string _ribJumpersFilePath;
        private string _ribTractionSourcesFilePath;
    }
}
