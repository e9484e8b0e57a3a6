using System;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Настройки импорта из строкового файла: разделитель, файл выработок, номера столбцов (с нуля)
    /// и их наличие. Номера по умолчанию задают наследники по раскладке экспорта.
    /// </summary>
    public abstract class ImportStringDataBase : StringDataBase
    {
        /// <summary>
        /// Изменилось любое свойство (путь к файлу и т.п.): форма проверяет CanImport заново.
        /// </summary>
        public event EventHandler DataChanged;

        public override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        public virtual bool CanImport => !string.IsNullOrEmpty(RibsFilePath);

        public string Separator { get; set; } = ",";

        public string RibsFilePath
        {
            get => _ribsFilePath;
            set => SetProperty(ref _ribsFilePath, value, nameof(RibsFilePath));
        }

        /// <summary>
        /// Расстояние (в единицах координат), в пределах которого вершины разных выработок - один узел.
        /// </summary>
        public double NodeDiff { get; set; } = 0.01;

        public int RibIdColumn { get; set; }
        public int NodeXColumn { get; set; }
        public int NodeYColumn { get; set; }
        public int NodeZColumn { get; set; }

        public bool HasRibName { get; set; } = true;
        public int RibNameColumn { get; set; }
        public bool HasRibLength { get; set; } = true;
        public int RibLengthColumn { get; set; }
        public bool HasRibType { get; set; } = true;
        public int RibTypeColumn { get; set; }
        public bool HasRibCrossArea { get; set; } = true;
        public int RibCrossAreaColumn { get; set; }
        public bool HasRibPerimeter { get; set; } = true;
        public int RibPerimeterColumn { get; set; }
        public bool HasRibQ { get; set; } = true;
        public int RibQColumn { get; set; }
        public bool HasResistance { get; set; } = true;
        public int ResistanceColumn { get; set; }
        public bool HasRibLayer { get; set; } = true;
        public int RibLayerColumn { get; set; }

        /// <summary>
        /// Перемычки: столбец наличия (в отдельном файле - идентификатор выработки), смещение, тип,
        /// сопротивление.
        /// </summary>
        public bool HasRibJumpers { get; set; } = true;
        public int RibUseJumpersRibIdColumn { get; set; }
        public int RibJumpersOffsetColumn { get; set; }
        public int RibJumpersTypeColumn { get; set; }
        public int RibJumpersResistanceColumn { get; set; }

        /// <summary>
        /// Источники тяги: столбец наличия (в отдельном файле - идентификатор выработки), смещение,
        /// тип, напор.
        /// </summary>
        public bool HasTractionSource { get; set; } = true;
        public int RibUseTractionSourcesRibIdColumn { get; set; }
        public int RibTractionSourceOffsetColumn { get; set; }
        public int RibTractionSourceTypeColumn { get; set; }
        public int RibTractionSourcePressureColumn { get; set; }

        /// <summary>
        /// Столбцы выработки в порядке экспорта (название, длина, тип, сечение, периметр, расход,
        /// сопротивление, слой), затем перемычки и источники тяги, начиная с first.
        /// </summary>
        protected void SetRibColumns(int first)
        {
            RibNameColumn = first;
            RibLengthColumn = first + 1;
            RibTypeColumn = first + 2;
            RibCrossAreaColumn = first + 3;
            RibPerimeterColumn = first + 4;
            RibQColumn = first + 5;
            ResistanceColumn = first + 6;
            RibLayerColumn = first + 7;
            RibUseJumpersRibIdColumn = first + 8;
            RibJumpersOffsetColumn = first + 9;
            RibJumpersTypeColumn = first + 10;
            RibJumpersResistanceColumn = first + 11;
            RibUseTractionSourcesRibIdColumn = first + 12;
            RibTractionSourceOffsetColumn = first + 13;
            RibTractionSourceTypeColumn = first + 14;
            RibTractionSourcePressureColumn = first + 15;
        }

        private string _ribsFilePath;
    }
}
