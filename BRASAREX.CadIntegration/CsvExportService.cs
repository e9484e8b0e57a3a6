/*
 * Builds CSV text for exporting mine workings (ribs): header rows with quoted column titles in
 * English or Russian, and data rows with values converted to display units and rounded. Subclasses
 * assemble the whole document in GetCsvStringAsync, calling the protected helpers, which all
 * append to one shared StringBuilder. Each cell is followed by the separator, so rows end with a
 * trailing separator. Columns are chosen by Has* and Consider* flags on the export data. The
 * header writers and value writers test those flags in the same order, so calling them as matching
 * pairs keeps the columns aligned. Bulkhead and traction-source columns come in two layouts:
 * summary cells on the rib row, or one row per item keyed by a rib id.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Generic base for CSV exporters; T fixes which export-data type a subclass accepts, while the
    /// helpers take the base type so any subclass can use them.
    /// </summary>
    public abstract class CsvExportService<T> where T : ExportStringDataBase
    {
        /// <summary>
        /// Produces the complete CSV text for the given export settings; the token lets a long
        /// export be cancelled.
        /// </summary>
        public abstract Task<string> GetCsvStringAsync(T data, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// экранирование строки
        /// </summary>
        protected string EscapeCsvString(string value)
        {
            // Doubles every embedded quote, then wraps the whole value in quotes, so separators
            // and quotes inside a name stay in one cell. For example, Shaft "A" becomes "Shaft
            // ""A""". The value must not be null, since Replace is called on it.
            value = value.Replace("\"", "\"\"");
            return $"\"{value}\"";
        }

        /// <summary>
        /// Appends one escaped cell and its separator. The position-properties header uses it, so
        /// those titles and their units are quoted together.
        /// </summary>
        protected void WriteData(StringBuilder sb, string data, string separator)
        {
            sb.Append(EscapeCsvString(data));
            sb.Append(separator);
        }

        /// <summary>
        /// запись данных выработки в строку
        /// </summary>
        protected void WriteRibComponentsCsvString(StringBuilder sb, ExportStringDataBase data, IRib rib, IRibSegment ribSegment, string separator = null)
        {
            // Writes the per-rib value cells in the same order as the matching titles in
            // WriteColumnNames. When ribSegment is given, length and resistance describe only that
            // segment, while the other cells describe the whole rib.
            if (data.HasRibName)
            {
                string ribName = EscapeCsvString(rib.Name);
                sb.Append(ribName);
                sb.Append(separator);
            }

            if (data.HasRibLength)
            {
                string ribLength;
                // A user-defined length has no segment geometry of its own, so a segment's share
                // is found from the ratio of on-screen lengths. For example, a user length of 120
                // with a segment of screen length 30 on a rib of screen length 90 gives a ratio of
                // 1/3, so 40 is written. A zero rib screen length gives NaN or Infinity, because
                // this is double division.
                if (rib.LengthIsUserDefined)
                {
                    double userDefinedLength = rib.UserDefinedLength;
                    if (ribSegment != null)
                    {
                        double ratio = ribSegment.ScreenLength() / rib.ScreenLength();
                        userDefinedLength = userDefinedLength * ratio;
                    }
                    userDefinedLength = data.RibLengthUnit.DisplayValue(userDefinedLength);
                    // The length is rounded to 2 decimals after unit conversion. Math.Round uses
                    // round-half-to-even by default.
                    ribLength = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(userDefinedLength, 2));
                }
                else
                {
                    // Without a user-defined length, the real geometric length of the segment or
                    // the whole rib is used directly, with no ratio.
                    double length = ribSegment != null ? ribSegment.RealLength() : rib.RealLength();
                    length = data.RibLengthUnit.DisplayValue(length);
                    ribLength = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(length, 2));
                }
                sb.Append(ribLength);
                sb.Append(separator);
            }

            if (data.HasRibType)
            {
                // A rib with no type gets an empty cell, which still keeps its separator, so the
                // columns stay aligned.
                string ribType = RibProperties.RibType(rib) != null ? EscapeCsvString(RibProperties.RibType(rib).Name) : string.Empty;
                sb.Append(ribType);
                sb.Append(separator);
            }

            if (data.HasRibCrossArea)
            {
                double crossSectionArea = RibProperties.CrossSectionArea(rib);
                crossSectionArea = data.RibCrossAreaUnit.DisplayValue(crossSectionArea);
                string s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(crossSectionArea, 2));
                sb.Append(s);
                sb.Append(separator);
            }

            if (data.HasRibPerimeter)
            {
                // The perimeter keeps 4 decimals, where most other values here keep 2.
                double perimeter = RibProperties.CalculatePerimeter(rib);
                perimeter = data.RibPerimeterUnit.DisplayValue(perimeter);
                string s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(perimeter, 4));
                sb.Append(s);
                sb.Append(separator);
            }

            if (data.HasRibQ)
            {
                double q = rib.Q;
                q = data.RibQUnit.DisplayValue(q);
                string s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(q, 2));
                sb.Append(s);
                sb.Append(separator);
            }

            if (data.HasRibResistance)
            {
                // The bulkhead resistance is subtracted only when the data is
                // ExportStringDataDefault with ConsiderJumpers set. In that case WriteBulkheads
                // reports it in its own column. With other data types the full resistance is
                // written.
                bool considerJumpers = data is ExportStringDataDefault d && d.ConsiderJumpers;
                double bulkheadR = RibProperties.CalculateBulkheadR(rib);
                double fullR = RibProperties.CalculateFullR(rib) - (considerJumpers ? bulkheadR : 0d);
                // Resistance is shared out by the ratio of real lengths, not screen lengths. For
                // example, fullR 0.02 on a segment 50 long of a 200-long rib gives 0.005. The
                // result keeps 7 decimals.
                double ratio = ribSegment != null ? ribSegment.RealLength() / rib.RealLength() : 1d;
                fullR = fullR * ratio;
                fullR = data.RibResistanceUnit.DisplayValue(fullR);
                string s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(fullR, 7));
                sb.Append(s);
                sb.Append(separator);
            }

            if (data.HasRibLayer)
            {
                // The rib must also implement ILayerLevelObject, otherwise the cast throws
                // InvalidCastException. A missing layer gives an empty cell.
                ILayer ribLayer = ((ILayerLevelObject)rib).Layer;
                string layerName = ribLayer != null ? EscapeCsvString(ribLayer.DisplayName) : string.Empty;
                sb.Append(layerName);
                sb.Append(separator);
            }
        }

        /// <summary>
        /// запись заголовка таблицы ребер 3d модели
        /// </summary>
        /// <param name="skipServiceColumns">пропустить сервисные столбцы (перемычки, источники тяги...)</param>
        protected static void WriteColumnNames(StringBuilder sb, ExportStringDataBase data, string separator, bool skipServiceColumns = false)
        {
            //Идентификатор выработки + координаты или идентификаторы узлов

            switch (data)
            {
                // The leading identifier or coordinate columns depend on the concrete data type,
                // and any other type gets none. WriteRibComponentsCsvString writes no values for
                // these columns, so a caller must write them before calling it.
                case ExportStringDataDefault d:
                    if (d.HasRibIdForRib)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"Rib id\"" : "\"Идентификатор выработки\"");
                        sb.Append(separator);
                    }

                    if (d.HasStartVertexId)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"Start node id\"" : "\"Идентификатор начального узла\"");
                        sb.Append(separator);
                    }

                    if (d.HasEndVertexId)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"End node id\"" : "\"Идентификатор конечного узла\"");
                        sb.Append(separator);
                    }

                    break;

                case ExportStringDataMicromine d:
                    if (d.HasXCoordinate)
                    {
                        // The opening quote is closed only after the unit is appended, so the
                        // title and unit share one cell, as in "X coordinate, <unit>".
                        sb.Append(IoC.LanguageIsEnglish ? "\"X coordinate" : "\"Координата X");
                        sb.Append($", {data.CoordinatesUnit.UnitStr}\"");
                        sb.Append(separator);
                    }

                    if (d.HasYCoordinate)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"Y coordinate" : "\"Координата Y");
                        sb.Append($", {data.CoordinatesUnit.UnitStr}\"");
                        sb.Append(separator);
                    }

                    if (d.HasZCoordinate)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"Elevation" : "\"Высотная отметка");
                        sb.Append($", {data.CoordinatesUnit.UnitStr}\"");
                        sb.Append(separator);
                    }

                    if (d.HasJoin)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"Join\"" : "\"Соединение\"");
                        sb.Append(separator);
                    }

                    break;
                // This layout has start and end coordinates for each rib. The flags named X2, Y2
                // and Z2 control the end-node columns.
                case ExportCsvDataVentsim d:
                    if (d.HasRibId)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"Rib id\"" : "\"Идентификатор выработки\"");
                        sb.Append(separator);
                    }

                    if (d.HasStartXCoordinate)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"X coordinate of start node" : "\"Координата X начального узла");
                        sb.Append($", {data.CoordinatesUnit.UnitStr}\"");
                        sb.Append(separator);
                    }

                    if (d.HasStartYCoordinate)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"Y coordinate of start node" : "\"Координата Y начального узла");
                        sb.Append($", {data.CoordinatesUnit.UnitStr}\"");
                        sb.Append(separator);
                    }

                    if (d.HasStartZCoordinate)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"Elevation of start node" : "\"Высотная отметка начального узла");
                        sb.Append($", {data.CoordinatesUnit.UnitStr}\"");
                        sb.Append(separator);
                    }

                    if (d.HasStartX2Coordinate)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"X coordinate of end node" : "\"Координата X конечного узла");
                        sb.Append($", {data.CoordinatesUnit.UnitStr}\"");
                        sb.Append(separator);
                    }

                    if (d.HasStartY2Coordinate)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"Y coordinate of end node" : "\"Координата Y конечного узла");
                        sb.Append($", {data.CoordinatesUnit.UnitStr}\"");
                        sb.Append(separator);
                    }

                    if (d.HasStartZ2Coordinate)
                    {
                        sb.Append(IoC.LanguageIsEnglish ? "\"Elevation of end node" : "\"Высотная отметка конечного узла");
                        sb.Append($", {data.CoordinatesUnit.UnitStr}\"");
                        sb.Append(separator);
                    }

                    break;
            }


            // The titles from here on follow the same flag order as WriteRibComponentsCsvString.
            if (data.HasRibName)
            {
                sb.Append(IoC.LanguageIsEnglish ? "\"Rib name\"" : "\"Название выработки\"");
                sb.Append(separator);
            }

            if (data.HasRibLength)
            {
                sb.Append(IoC.LanguageIsEnglish ? "\"Rib length" : "\"Длина выработки");
                sb.Append($", {data.RibLengthUnit.UnitStr}\"");
                sb.Append(separator);
            }

            if (data.HasRibType)
            {
                sb.Append(IoC.LanguageIsEnglish ? "\"Rib type\"" : "\"Тип выработки\"");
                sb.Append(separator);
            }

            if (data.HasRibCrossArea)
            {
                sb.Append(IoC.LanguageIsEnglish ? "\"Rib cross area" : "\"Площадь поперечного сечения выработки");
                sb.Append($", {data.RibCrossAreaUnit.UnitStr}\"");
                sb.Append(separator);
            }

            if (data.HasRibPerimeter)
            {
                sb.Append(IoC.LanguageIsEnglish ? "\"Rib perimeter" : "\"Периметр выработки");
                sb.Append($", {data.RibPerimeterUnit.UnitStr}\"");
                sb.Append(separator);
            }

            if (data.HasRibQ)
            {
                sb.Append(IoC.LanguageIsEnglish ? "\"Rib Q" : "\"Расход выработки");
                sb.Append($", {data.RibQUnit.UnitStr}\"");
                sb.Append(separator);
            }

            if (data.HasRibResistance)
            {
                sb.Append(IoC.LanguageIsEnglish ? "\"Rib resistance" : "\"Сопротивление выработки");
                sb.Append($", {data.RibResistanceUnit.UnitStr}\"");
                sb.Append(separator);
            }

            if (data.HasRibLayer)
            {
                sb.Append(IoC.LanguageIsEnglish ? "\"Rib layer\"" : "\"Слой выработки\"");
                sb.Append(separator);
            }

            // This title comes from the language text table rather than from an inline
            // English/Russian pair.
            if (data.HasPositionId)
            {
                sb.Append(IoC.Language.Text(ExportCsvFormText.PositionId));
                sb.Append(separator);
            }

            // Setting skipServiceColumns leaves out the bulkhead and traction-source titles, for
            // callers that do not write those cells on the rib row. When included, bulkheads come
            // first, matching the order in WriteJumpersAndTractionSources.
            if (!skipServiceColumns)
            {
                if (data.ConsiderJumpers)
                {
                    WriteBulkheadsColumnNames(sb, data, separator);
                }

                if (data.ConsiderTractionSource)
                {
                    WriteTractionSourcesColumnNames(sb, data, separator);
                }
            }

            // Ends the header row. Environment.NewLine depends on the platform, for example CRLF
            // on Windows.
            sb.Append(Environment.NewLine);

        }

        /// <summary>
        /// запись заголовка таблицы источников тяги
        /// </summary>
        /// <param name="default">стандартный шаблон колонок для проекций горных выработок, иначе - для горной выработки с источниками тяги</param>
        protected static void WriteTractionSourcesColumnNames(StringBuilder sb, ExportStringDataBase data, string separator, bool @default = true)
        {
            // With @default, the four summary titles are written for the rib row. Otherwise the
            // per-item layout is written: a rib id, the offset and the pressure, with no type
            // column. This matches the cells written by WriteTractionSources in each mode.
            if (@default)
                sb.Append(IoC.LanguageIsEnglish ? "\"Traction source availability\"" : "\"Наличие источников тяги\"");
            else
                sb.Append(IoC.LanguageIsEnglish ? "\"Rib id\"" : "\"Идентификатор выработки\"");
            sb.Append(separator);
            sb.Append(IoC.LanguageIsEnglish ? "\"Bulkhead traction source, %\"" : "\"Смещение источника тяги, %\"");
            sb.Append(separator);
            if (@default)
            {
                sb.Append(IoC.LanguageIsEnglish ? "\"Traction source type\"" : "\"Тип источника тяги\"");
                sb.Append(separator);
            }
            // The pressure unit is appended inside the same quoted title cell.
            if (@default)
                sb.Append(IoC.LanguageIsEnglish ? "\"Traction source sum pressure" : "\"Суммарый напор источников тяги");
            else
                sb.Append(IoC.LanguageIsEnglish ? "\"Traction source pressure" : "\"Напор источника тяги");
            sb.Append($", {data.FanPressureUnit.UnitStr}\"");
            sb.Append(separator);
        }

        /// <summary>
        /// запись колонок свойств обозначения в строку
        /// </summary>
        protected void WritePositionPropertiesColumnNames(StringBuilder sb, ExportStringDataBase data, string separator)
        {
            // Unlike WriteColumnNames, these titles go through WriteData, so they are escaped and
            // quoted. This method ends the row with a newline itself.
            if (data.HasPositionPropsId)
            {
                WriteData(sb, IoC.Language.Text(ExportCsvFormText.PositionLabelId), separator);

            }

            if (data.HasPositionPropsCoordX)
            {
                WriteData(sb, IoC.Language.Text(ExportCsvFormText.CoordinateXId) + ", " + data.CoordinatesUnit.UnitStr, separator);

            }

            if (data.HasPositionPropsCoordY)
            {
                WriteData(sb, IoC.Language.Text(ExportCsvFormText.CoordinateYId) + ", " + data.CoordinatesUnit.UnitStr, separator);
            }

            if (data.HasPositionPropsCoordZ)
            {
                WriteData(sb, IoC.Language.Text(ExportCsvFormText.CoordinateZId) + ", " + data.CoordinatesUnit.UnitStr, separator);
            }

            if (data.HasPositionNumber)
            {
                WriteData(sb, IoC.Language.Text(ExportCsvFormText.PositionNumberId), separator);
            }

            if (data.HasPositionName)
            {
                WriteData(sb, IoC.Language.Text(ExportCsvFormText.PositionNameId), separator);
            }

            if (data.HasPositionType)
            {
                WriteData(sb, IoC.Language.Text(ExportCsvFormText.PositionTypeId), separator);
            }

            if (data.HasPositionBorderColor)
            {
                WriteData(sb, IoC.Language.Text(ExportCsvFormText.PositionBorderColorId), separator);
            }

            sb.Append(Environment.NewLine);
        }

        /// <summary>
        /// запись заголовка таблицы перемычек 3d модели
        /// </summary>
        /// <param name="default">стандартный шаблон колонок для проекций горных выработок, иначе - для горной выработки с перемычками</param>
        protected static void WriteBulkheadsColumnNames(StringBuilder sb, ExportStringDataBase data, string separator, bool @default = true)
        {
            // Both modes have four columns. Only the first title and the resistance title differ:
            // summary totals for the rib row, or per-bulkhead values headed by a rib id.
            if (@default)
                sb.Append(IoC.LanguageIsEnglish ? "\"Bulkheads availability\"" : "\"Наличие перемычек\"");
            else
                sb.Append(IoC.LanguageIsEnglish ? "\"Rib id\"" : "\"Идентификатор выработки\"");
            sb.Append(separator);
            sb.Append(IoC.LanguageIsEnglish ? "\"Bulkhead offset, %\"" : "\"Смещение перемычки, %\"");
            sb.Append(separator);
            sb.Append(IoC.LanguageIsEnglish ? "\"Bulkhead type\"" : "\"Тип перемычки\"");
            sb.Append(separator);
            if (@default)
                sb.Append(IoC.LanguageIsEnglish ? "\"Bulkheads sum resistance" : "\"Суммарное сопротивление перемычек");
            else
                sb.Append(IoC.LanguageIsEnglish ? "\"Bulkhead resistance" : "\"Сопротивление перемычки");
            // Resistance uses the rib resistance unit, the same unit as the rib resistance column.
            sb.Append($", {data.RibResistanceUnit.UnitStr}\"");
            sb.Append(separator);
        }

        /// <summary>
        /// запись данных источников тяги и перемычек выработки в строку
        /// </summary>
        protected static void WriteJumpersAndTractionSources(StringBuilder sb, ExportStringDataBase data, IRib rib, IRibSegment ribSegment, string separator)
        {
            // Bulkheads must be written before traction sources to match the header order. No
            // ribGuid is passed, so both write summary cells.
            WriteBulkheads(sb, data, rib, ribSegment, separator);
            WriteTractionSources(sb, data, ribSegment, separator);
        }

        /// <summary>
        /// запись источника тяги
        /// </summary>
        /// <param name="rib">горная выработка (для режима "для перемычки отдельной строкой")</param>
        /// <param name="ribGuid">идентификатор горной выработки</param>
        /// <returns>true - записан, иначе - false</returns>
        protected static bool WriteTractionSources(StringBuilder sb, ExportStringDataBase data, IRibSegment ribSegment, string separator,
            IRib rib = null, Guid ribGuid = default(Guid))
        {
            // When the flag is off, nothing is written and false is returned. The header also
            // leaves these columns out, so the rows stay aligned.
            if (data.ConsiderTractionSource)
            {
                // A fan counts only if its template has the fan property enabled and its display
                // name matches one of two names in the current UI language. Templates named any
                // other way are not exported.
                IRibItem[] items = ribSegment.Items.Where(i =>
                    i.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty) &&
                    (i.Template.DisplayName == (IoC.LanguageIsEnglish ? "Auxiliary fan" : "Вентилятор местного проветривания, временный") || i.Template.DisplayName == (IoC.LanguageIsEnglish ? "Main fan" : "Вентилятор стационарный"))).ToArray();

                // The default Guid selects summary mode: four cells on the current row. Any other
                // Guid selects per-item mode: one row per fan, each starting with that Guid.
                if (ribGuid == default(Guid))
                {
                    sb.Append(items.Length != 0 ? (IoC.LanguageIsEnglish ? "Yes" : "Да") : IoC.LanguageIsEnglish ? "No" : "Нет");
                    sb.Append(separator);
                    if (items.Length != 0)
                    {
                        // With more than one fan, a fixed offset of 0.5 is written instead of the
                        // individual offsets. A single fan's offset is rounded to 4 decimals.
                        if (items.Length > 1)
                            sb.Append(0.5);
                        else
                        {
                            string s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(items.Single().RibSegmentRelativeOffset, 4));
                            sb.Append(s);
                        }
                    }
                    else
                        sb.Append(string.Empty);
                    sb.Append(separator);

                    if (items.Length != 0)
                    {
                        if (items.Length > 1)
                        {
                            // With several fans, the type is "simple" if any of them is an
                            // auxiliary fan, and "main" otherwise. These labels are not
                            // translated.
                            bool simpleFan = items.Any(s => s.Template.DisplayName == (IoC.LanguageIsEnglish ? "Auxiliary fan" : "Вентилятор местного проветривания, временный"));
                            sb.Append(simpleFan ? "simple" : "main");
                        }
                        else
                        {
                            bool simpleFan = items.Single().Template.DisplayName == (IoC.LanguageIsEnglish ? "Auxiliary fan" : "Вентилятор местного проветривания, временный");
                            sb.Append(simpleFan ? "simple" : "main");
                        }
                    }
                    else
                        sb.Append(string.Empty);
                    sb.Append(separator);

                    if (items.Length != 0)
                    {
                        // Pressures are summed and rounded to 7 decimals before unit conversion,
                        // so the converted value is not rounded again. Summary mode passes false
                        // to CalculateFanPressure, while per-item mode passes true.
                        double sum = Math.Round(items.Sum(s => FanProperties.CalculateFanPressure(s, false)), 7);
                        sum = data.FanPressureUnit.DisplayValue(sum);
                        string s = ExportSchemaToCsvTask.GetWritableDouble(sum);
                        sb.Append(s);
                    }
                    else
                        sb.Append(string.Empty);
                    sb.Append(separator);
                }
                else
                {
                    // In per-item mode, a segment with no fans writes nothing and returns false,
                    // so the caller can skip that row.
                    if (items.Length == 0)
                        return false;

                    for (int i = 0; i < items.Length; i++)
                    {
                        IRibItem item = items[i];
                        sb.Append(ribGuid);
                        sb.Append(separator);

                        string s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(item.RibSegmentRelativeOffset, 4));
                        sb.Append(s);
                        sb.Append(separator);

                        double pressure = Math.Round(FanProperties.CalculateFanPressure(item, true), 7);
                        pressure = data.FanPressureUnit.DisplayValue(pressure);
                        s = ExportSchemaToCsvTask.GetWritableDouble(pressure);
                        sb.Append(s);
                        sb.Append(separator);

                        // Rows between items are separated by a newline, but none follows the last
                        // one, so the caller ends the final row.
                        if (items.Length > 1 && i != items.Length - 1)
                            sb.Append(Environment.NewLine);
                    }
                }

                // Summary mode also returns true when there are no fans, because it has still
                // written its four cells (No and three empty cells).
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// запись перемычек
        /// </summary>
        /// <param name="ribGuid">идентификатор горной выработки</param>
        /// <returns>true - записана, иначе - false</returns>
        protected static bool WriteBulkheads(StringBuilder sb, ExportStringDataBase data, IRib rib, IRibSegment ribSegment, string separator,
            Guid ribGuid = default(Guid))
        {
            // When ConsiderJumpers is off, no cells are written and false is returned, matching
            // the header, which then leaves out these columns.
            if (data.ConsiderJumpers)
            {
                // Bulkheads are chosen only by the bulkhead property on the template, with no
                // display-name check as there is for fans.
                IRibItem[] items = ribSegment.Items.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty)).ToArray();

                if (ribGuid == default(Guid))
                {
                    sb.Append(items.Length != 0 ? (IoC.LanguageIsEnglish ? "Yes" : "Да") : IoC.LanguageIsEnglish ? "No" : "Нет");
                    sb.Append(separator);

                    if (items.Length != 0)
                    {
                        // With more than one bulkhead, a fixed offset of 0.5 is written. A single
                        // bulkhead's offset is rounded to 4 decimals.
                        if (items.Length > 1)
                            sb.Append(0.5);
                        else
                        {
                            string s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(items.Single().RibSegmentRelativeOffset, 4));
                            sb.Append(s);
                        }
                    }
                    else
                        sb.Append(string.Empty);
                    sb.Append(separator);

                    if (items.Length != 0)
                    {
                        if (items.Length > 1)
                        {
                            // With several bulkheads, the type is "vent" if any of them lacks the
                            // seal property, and "seal" only when all of them are seals.
                            bool vent = items.Any(i => !i.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty));
                            sb.Append(vent ? "vent" : "seal");
                        }
                        else
                        {
                            bool vent = !items.Single().Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty);
                            sb.Append(vent ? "vent" : "seal");
                        }
                    }
                    else
                        sb.Append(string.Empty);
                    sb.Append(separator);

                    if (items.Length != 0)
                    {
                        // The summary resistance is calculated for the whole rib, not summed over
                        // this segment's items. So every segment of the same rib gets the same
                        // value, and rib must not be null here.
                        double resistance = Math.Round(RibProperties.CalculateBulkheadR(rib), 7);
                        resistance = data.RibResistanceUnit.DisplayValue(resistance);
                        string s = ExportSchemaToCsvTask.GetWritableDouble(resistance);
                        sb.Append(s);
                    }
                    else
                        sb.Append(string.Empty);
                    sb.Append(separator);
                }
                else
                {
                    // In per-item mode, no bulkheads means no rows are written and false is
                    // returned.
                    if (items.Length == 0)
                        return false;

                    for (int i = 0; i < items.Length; i++)
                    {
                        IRibItem item = items[i];
                        sb.Append(ribGuid);
                        sb.Append(separator);

                        string s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(item.RibSegmentRelativeOffset, 4));
                        sb.Append(s);
                        sb.Append(separator);

                        bool vent = !item.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty);
                        sb.Append(vent ? "vent" : "seal");
                        sb.Append(separator);

                        // In per-item mode, each bulkhead's own resistance is calculated from the
                        // item. It is rounded to 7 decimals and then converted to the rib
                        // resistance unit.
                        double resistance = Math.Round(BulkheadProperties.CalculateBulkheadR(item), 7);
                        resistance = data.RibResistanceUnit.DisplayValue(resistance);
                        s = ExportSchemaToCsvTask.GetWritableDouble(resistance);
                        sb.Append(s);
                        sb.Append(separator);

                        // Item rows are separated by newlines, with none after the last. Each row
                        // keeps its trailing separator, like the rest of the file.
                        if (items.Length > 1 && i != items.Length - 1)
                            sb.Append(Environment.NewLine);
                    }
                }

                return true;
            }
            else
                return false;
        }
    }
}
