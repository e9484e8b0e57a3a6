/*
 * Reads a Ventsim branch CSV into rib DTOs and connects those ribs through nodes that lie within a
 * coordinate tolerance. The view model holds one data object and one import task in static fields,
 * so every window instance shares them. Selecting an import mode builds those objects, carries the
 * units over from the previous data, and applies the separator. ImportCommand runs the task's
 * ProcessAsync only while Data.CanImport holds. The constructor sets the separator before the
 * mode: Data is still null at the first step, so the separator is actually applied during the mode
 * switch.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

using BRASAREX.CadIntegration.UI.StringConversionBase;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.CadIntegration.UI.Import_From_Ventsim
{
	public class ImportVentsimTask : ImportFromCsvTask<ImportTxtDataVentsim>
	{
		public ImportVentsimTask([NotNull] ImportTxtDataVentsim data ) : base( data ) { }
		/// <summary>
		/// The notification is sent on the calling thread before the background work starts. The
		/// token is passed only to Task.Run, so it can stop the work before it begins, but the row
		/// loop does not check it.
		/// </summary>
		protected override System.Threading.Tasks.Task FillUpNodesAndRibsAsync([NotNull] ImportTxtDataVentsim data, CancellationToken token = default)
		{
			if (IoC.Notification != null)
				IoC.Notification.Notify(IoC.LanguageIsEnglish ? "Opening the schema" : "Открытие схемы из файла",
					IoC.LanguageIsEnglish ? "Loading has begun" : "Начато чтение схемы из файла");
			return System.Threading.Tasks.Task.Run(
				() =>
				{
					Nodes.Clear();

					// Only the first character of Data.Separator is used as the field delimiter.
					var reader = new CustomReaderCSV { Separator = Data.Separator.ToCharArray().First() };

					reader.Read(data.RibsFilePath, Data.Stage.ToString());

					foreach (var row in reader.Rows)
					{
						var length = row.Length;

						// Rows too short to hold the rib id column are skipped.
						if (Data.RibIdColumn >= length)
							continue;

						// A row is skipped when ReadDouble throws on its X1 cell, so rows without
						// a numeric start coordinate produce no rib.
						try
						{
							var tmp = ReadDouble(row[reader.Titles.IndexOf("X1")]);
						}
						catch (Exception)
						{
							continue;
						}

						// Each coordinate is converted from the file's coordinate unit into the
						// internal unit before it becomes part of a node.
						var x1Value = Data.CoordinatesUnit.InternalValue(ReadDouble(row[reader.Titles.IndexOf("X1")]));
						var y1Value = Data.CoordinatesUnit.InternalValue(ReadDouble(row[reader.Titles.IndexOf("Y1")]));
						var z1Value = Data.CoordinatesUnit.InternalValue(ReadDouble(row[reader.Titles.IndexOf("Z1")]));

						var startNode = new NodeDto { X = x1Value, Y = y1Value, Z = z1Value };

						var x2Value = Data.CoordinatesUnit.InternalValue(ReadDouble(row[reader.Titles.IndexOf("X2")]));
						var y2Value = Data.CoordinatesUnit.InternalValue(ReadDouble(row[reader.Titles.IndexOf("Y2")]));
						var z2Value = Data.CoordinatesUnit.InternalValue(ReadDouble(row[reader.Titles.IndexOf("Z2")]));

						var endNode = new NodeDto { X = x2Value, Y = y2Value, Z = z2Value };

						var id = row[reader.Titles.IndexOf("GUID")];

						var item = new RibDto { Id = id, FromNode = startNode, ToNode = endNode };


						// Each optional column is read only when its header exists. Numeric
						// columns also need a parsable value; otherwise the DTO property keeps its
						// default.
						if (reader.Titles.IndexOf("Branch Name") != -1)
						{
							var tmp = row[reader.Titles.IndexOf("Branch Name")];
							item.Name = tmp;
						}

						if (reader.Titles.IndexOf("kFactor") != -1)
						{
							var tmp = GetDoubleValueFrom(row[reader.Titles.IndexOf("kFactor")]);
							if (tmp != null)
							{
								var alpha = Data.KFactorUnit.InternalValue(tmp.Value);
								item.Alpha = alpha;
							}
						}

						if (reader.Titles.IndexOf("Area") != -1)
						{
							var tmp = GetDoubleValueFrom(row[reader.Titles.IndexOf("Area")]);
							if (tmp != null)
							{
								var cs = Data.RibCrossAreaUnit.InternalValue(tmp.Value);
								item.CrossArea = cs;
							}
						}

						if (reader.Titles.IndexOf("Length") != -1)
						{
							var tmp = GetDoubleValueFrom(row[reader.Titles.IndexOf("Length")]);
							if (tmp != null)
							{
								var ribLength = Data.RibLengthUnit.InternalValue(tmp.Value);
								item.Length = ribLength;
							}
						}


						if (reader.Titles.IndexOf("Secondary Layer") != -1)
						{
							var tmp = row[reader.Titles.IndexOf("Secondary Layer")];
							item.LayerName = tmp;
						}

						if (reader.Titles.IndexOf("Perimeter") != -1)
						{
							var tmp = GetDoubleValueFrom(row[reader.Titles.IndexOf("Perimeter")]);
							if (tmp != null)
							{
								var perimeter = Data.RibPerimeterUnit.InternalValue(tmp.Value);
								item.Perimeter = perimeter;
							}
						}

						if (reader.Titles.IndexOf("Quantity") != -1)
						{
							var tmp = GetDoubleValueFrom(row[reader.Titles.IndexOf("Quantity")]);

							if (tmp != null)
							{
								var q = Data.RibQUnit.InternalValue(tmp.Value);
								item.Q = q;
							}
						}

						if (reader.Titles.IndexOf("Resistance Total") != -1)
						{
							var tmp = GetDoubleValueFrom(row[reader.Titles.IndexOf("Resistance Total")]);

							if (tmp != null)
							{
								var resistance = Data.RibResistanceUnit.InternalValue(tmp.Value);

								item.Resistance = resistance;
							}
						}

						if (reader.Titles.IndexOf("Type") != -1)
						{
							var tmp = row[reader.Titles.IndexOf("Type")];
							item.RibTypeName = tmp;
						}


						if (reader.Titles.IndexOf("Resistance Type") != -1)

						{
							var tmpres = GetDoubleValueFrom(row[reader.Titles.IndexOf("Resistance Type")]);

							// A missing or unparsable value is null and creates no door.
							if (tmpres != null && tmpres != 0)
							{
								var bulkeadDto = new BulkheadDto();
								item.Bulkheads = new[] { bulkeadDto };

								bulkeadDto.Offset = (double)GetDoubleValueFrom(row[reader.Titles.IndexOf("iconpos")]);
								bulkeadDto.Type = CsvImportBulkheadType.Vent;

								bulkeadDto.Resistance = 0;
							}
						}

						if (reader.Titles.IndexOf("Pressure Fan") != -1)

						{
							var tmpres = GetDoubleValueFrom(row[reader.Titles.IndexOf("Pressure Fan")]);

							// A nonzero fan pressure creates one simple traction source at the
							// "iconpos" offset. Its pressure is converted through FanPressureUnit,
							// so with an identity unit a cell of "250" becomes a pressure of 250.
							if (tmpres != null && tmpres != 0)
							{
								var tractionSourceDto = new TractionSourceDto();
								item.TractionSources = new[] { tractionSourceDto };

								tractionSourceDto.Offset = (double)GetDoubleValueFrom(row[reader.Titles.IndexOf("iconpos")]);
								tractionSourceDto.Type = CsvImportTractionSourceType.Simple;

								var tmx = (double)GetDoubleValueFrom(row[reader.Titles.IndexOf("Pressure Fan")]);

								var pressure = Data.FanPressureUnit.InternalValue(tmx);
								tractionSourceDto.Pressure = pressure;
							}
						}



						Ribs.Add(item);
					}
				},
				token);
		}
		/// <summary>
		/// Commas are turned into dots and the result is parsed with en-US rules, so "1,5" and
		/// "1.5" both give 1.5. A value that still fails to parse, such as "1,234.5" (which becomes
		/// "1.234.5"), gives null.
		/// </summary>
		private Double? GetDoubleValueFrom( String str )
		{
			str = str.Replace( ",", "." );
			if (Double.TryParse( str, System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo( "en-US" ), out var rezD ))
				return rezD;

			return null;
		}

		/// <summary>
		/// Returns the end node of an already added node lying within NodeDiff on every axis, or
		/// null when none does. For example, with a tolerance of 0.1, a new node at (1.05, 2, 3)
		/// reuses the node at (1, 2, 3).
		/// </summary>
		protected override IRibEndNode CombineNodes(NodeDto newNodeDto, (NodeDto nodeDto, IRibEndNode endNode)[] addedNodes )
		{
			var acc = Data.NodeDiff;
			// NodeDiff is given in the coordinate unit, so it is converted the same way as the
			// coordinates it is compared against.
			var accValue = Data.CoordinatesUnit.InternalValue( acc );
			foreach (var (nodeDto, _) in addedNodes)
			{
				var x = nodeDto.X;
				var y = nodeDto.Y;
				var z = nodeDto.Z;

				// Signed coordinates are compared, so mirrored points such as (5, 0, 0) and (-5, 0,
				// 0) do not match. The first match in list order wins.
				if (Math.Abs( newNodeDto.X - x ) <= accValue &&
				    Math.Abs( newNodeDto.Y - y ) <= accValue &&
				    Math.Abs( newNodeDto.Z - z ) <= accValue)
					return nodeDto.EndNode;
			}

			return null;
		}
	}

	public class ImportFromVentsimVM : NotifyObject
	{
		/// <summary>
		/// Static, so the task and the Ventsim data survive between windows, and a later window
		/// starts from the settings of an earlier one.
		/// </summary>
		private static IImportCsvTask _importTask;
		public ImportStringDataBase Data
		{
			get => _data;
			private set => SetProperty( ref _data, value );
		}

		public Window OwnerWindow { get; }
		private static ImportTxtDataVentsim _previousVentsimtData;

		public ObservableCollection<StringConversionMode> ImportModes { get; } =
			new ObservableCollection<StringConversionMode>();

		public ObservableCollection<SeparatorInfo> Separators { get; } = new ObservableCollection<SeparatorInfo>
		{
			new SeparatorInfo(" ; "),
			new SeparatorInfo(" , "),
		};

		private StringConversionMode _selectedImportMode;

		public StringConversionMode SelectedImportMode
		{
			get => _selectedImportMode;
			set => SetProperty( ref _selectedImportMode, value );
		}

		private SeparatorInfo _selectedSeparator;
		private ImportStringDataBase _data;
		private Int32 _countStage;

		public SeparatorInfo SelectedSeparator
		{
			get => _selectedSeparator;
			set => SetProperty( ref _selectedSeparator, value );
		}

		public ImportFromVentsimVM( [NotNull] Window ownerWindow )
		{
			this.OwnerWindow = ownerWindow ?? throw new ArgumentNullException( nameof( ownerWindow ) );
			// The command is enabled by Data.CanImport. FilePathChanged re-evaluates that whenever
			// the data raises DataChanged.
			this.ImportCommand = new RelayCommand( _ => Data.CanImport, async _ => await ImportAsync() );
			this.SelectUnitsCommand = new RelayCommand( args => SelectUnits() );

			this.ImportModes.Add( new VentsimStringConversionMode() );
			// Order matters: the separator is set while Data is still null and is applied only
			// once the mode assignment creates Data.
			this.SelectedSeparator = this.Separators.Last();
			this.SelectedImportMode = this.ImportModes.First();
		}

		public override void OnPropertyChanged( String propertyName )
		{
			base.OnPropertyChanged( propertyName );
			if (propertyName == nameof(SelectedSeparator) && this.Data != null)
			{
				// The separator strings are padded with spaces, so taking the second character
				// turns " ; " into ";".
				this.Data.Separator = new String( SelectedSeparator.SeparatorString.Skip( 1 ).Take( 1 ).ToArray() );
			}

			if (propertyName == nameof(SelectedImportMode))
			{
				// The old data is kept so its units can be copied onto the newly selected data.
				var oldData = this.Data;
				if (this.Data != null)
				{
					// The handler is unhooked before the swap so that reselecting the same data
					// object does not attach it twice.
					this.Data.DataChanged -= FilePathChanged;
				}

				if (SelectedImportMode is VentsimStringConversionMode)
				{
					_previousVentsimtData = _previousVentsimtData ?? new ImportTxtDataVentsim();
					this.Data = _previousVentsimtData;
					_importTask = new ImportVentsimTask( _previousVentsimtData );
				}
				else
				{
					// Only VentsimStringConversionMode is handled. It is also the only mode the
					// constructor adds.
					throw new InvalidEnumArgumentException();
				}

				if (oldData != null)
				{
					CopyUnits( this.Data, oldData );
				}


				this.Data.DataChanged += FilePathChanged;
				this.Data.Separator = new String( SelectedSeparator.SeparatorString.Skip( 1 ).Take( 1 ).ToArray() );
			}
		}

		void FilePathChanged( Object sender, EventArgs e ) => this.ImportCommand.RefreshCanExecute();

		/// <summary>
		/// Copies the coordinate, length, perimeter, Q, resistance and cross-area units from the
		/// old data to the new data.
		/// </summary>
		private static void CopyUnits( ImportStringDataBase data, ImportStringDataBase oldData )
		{
			data.CoordinatesUnit = oldData.CoordinatesUnit;
			data.RibLengthUnit = oldData.RibLengthUnit;
			data.RibPerimeterUnit = oldData.RibPerimeterUnit;
			data.RibQUnit = oldData.RibQUnit;
			data.RibResistanceUnit = oldData.RibResistanceUnit;
			data.RibCrossAreaUnit = oldData.RibCrossAreaUnit;
		}

		private void SelectUnits()
		{
			// The units dialog edits the current Data and is shown modally over the owner window.
			var units = new StringUnits( Data ) { Owner = this.OwnerWindow };
			units.ShowDialog();
		}

		[NotNull]
		private System.Threading.Tasks.Task ImportAsync()
		{
			// CanImport is checked again here, so a call made without it returns an already
			// completed task and imports nothing.
			if (_data.CanImport)
				return _importTask.ProcessAsync( CancellationToken.None );
			return System.Threading.Tasks.Task.CompletedTask;
		}

		public ICommand SelectUnitsCommand { get; }

		public RelayCommand ImportCommand { get; }
	}

}
