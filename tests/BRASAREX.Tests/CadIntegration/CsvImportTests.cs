/*
 * Exercises the reading step of each CSV and TXT import on temporary files and checks the RibDto
 * list it builds: nodes shared between ribs, values converted to internal units, bulkheads and
 * traction sources. WriteFile creates and records each file so that Dispose deletes them after the
 * test. Read calls the task's non-public FillUpNodesAndRibsAsync by reflection, waits for it and
 * returns the task's Ribs. The same data object, holding separator, paths, flags and units, goes
 * to both the task's constructor and Read, and the tests change it between reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.CadIntegration;
using BRASAREX.CadIntegration.UI.Import_From_Ventsim;
using Xunit;

namespace BRASAREX.Tests.CadIntegration
{
    // The import's default values follow IoC's language, which other tests of the collection switch.
    [Collection("IoC")]
    public class CsvImportTests : IDisposable
    {
        private readonly List<string> _files = new List<string>();

        /// <summary>
        /// This runs after every test, because xUnit disposes each test's class instance, and it
        /// removes all files that WriteFile made.
        /// </summary>
        public void Dispose()
        {
            _files.ForEach(File.Delete);
        }

        /// <summary>
        /// Lines are joined with the platform newline and no trailing one and written as UTF-8;
        /// with no lines the file holds no text.
        /// </summary>
        private string WriteFile(params string[] lines)
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, string.Join(Environment.NewLine, lines), Encoding.UTF8);
            _files.Add(file);
            return file;
        }

        // The reading step of the import (the scene step needs WPF).
        private static List<RibDto> Read<T>(ImportFromCsvTask<T> task, T data) where T : ImportStringDataBase
        {
            // GetMethod with Instance and NonPublic finds only a non-public instance method, so
            // renaming it or making it public leaves fill null, and the test fails with a
            // NullReferenceException. GetAwaiter().GetResult() rethrows the task's own exception
            // rather than an AggregateException, which is what lets
            // Assert.Throws<InvalidDelimiterException> match.
            var fill = task.GetType().GetMethod("FillUpNodesAndRibsAsync", BindingFlags.Instance | BindingFlags.NonPublic);
            ((Task)fill.Invoke(task, new object[] { data, CancellationToken.None })).GetAwaiter().GetResult();
            // Ribs is read only after the fill has finished, so it holds everything the files
            // produced.
            return task.Ribs;
        }

        [Fact]
        public void EachExportLayoutReadsBackIntoNodesRibsBulkheadsAndFans()
        {
            // Default layout: the export's vertex table, segment table, bulkhead and fan tables, one file each.
            var nodes = WriteFile(
                "\"Идентификатор вершины\";\"X координата\";\"Y координата\";\"Высотная отметка\";\"Связь с атмосферой\";",
                "1;0;0;0;Да;",
                "2;100,5;0;-10;Нет;",
                "2;999;999;999;Нет;",
                "3;100,5;50;-10;Нет;");
            var ribs = WriteFile(
                "---\"Идентификатор выработки\";\"Идентификатор начального узла\";\"Идентификатор конечного узла\";\"Название выработки\";\"Длина выработки, м\";\"Тип выработки\";\"Площадь поперечного сечения выработки, м2\";\"Периметр выработки, м\";\"Расход выработки, м3/с\";\"Сопротивление выработки, Нс2/м8\";\"Слой выработки\";\"Обозначение позиции\";",
                "11111111-1111-1111-1111-111111111111;1;2;\"Ствол; клетевой\";100,5;\"Ствол\";12,5;14;30;0,002;\"Горизонт 1\";\"\";",
                "22222222-2222-2222-2222-222222222222;2;3;\"Штрек\";50;;9;12;20;0,004;\"\";\"\";",
                "33333333-3333-3333-3333-333333333333;2;9;\"Без узла\";1;;1;1;1;1;\"\";\"\";");
            var jumpers = WriteFile(
                "---\"Наличие перемычек\";\"Смещение перемычки, %\";\"Тип перемычки\";\"Суммарное сопротивление перемычек, Нс2/м8\";",
                "22222222-2222-2222-2222-222222222222;0,25;vent;0,5;",
                "22222222-2222-2222-2222-222222222222;0,75;seal;2;");
            var fans = WriteFile(
                "---\"Наличие источников тяги\";\"Смещение источника тяги, %\";\"Суммарый напор источников тяги, Па\";",
                "11111111-1111-1111-1111-111111111111;0,5;1500;");
            var defaultData = new ImportCsvDataDefault
            {
                Separator = ";", NodesFilePath = nodes, RibsFilePath = ribs,
                HasRibJumpers = true, RibJumpersFilePath = jumpers, HasTractionSource = true, RibTractionSourcesFilePath = fans
            };
            Assert.True(defaultData.CanImport);
            var read = Read(new ImportFromCsvDefaultTask(defaultData), defaultData);

            // Two ribs come back, not three, because the third ends at node 9, which the nodes
            // file lacks. The quoted first name comes through whole even though it holds the
            // separator.
            Assert.Equal(new[] { "Ствол; клетевой", "Штрек" }, read.Select(r => r.Name));
            var shaft = read[0];
            var drift = read[1];
            Assert.True(shaft.FromNode.HasAtmosphere);
            // Assert.Same requires one shared node object where the shaft ends and the drift
            // begins, not two equal copies.
            Assert.Same(shaft.ToNode, drift.FromNode);
            // Node 2 appears twice in the nodes file; the expected coordinates are those of its
            // first row, not the 999 row.
            Assert.Equal((100.5, 0.0, -10.0), (drift.FromNode.X, drift.FromNode.Y, drift.FromNode.Z));
            // Resistance and pressure are kept in the program's internal units.
            var r = defaultData.RibResistanceUnit;
            // Length, area, perimeter and flow come back as written; only resistance goes through
            // the unit conversion.
            Assert.Equal((100.5, 12.5, 14.0, 30.0, r.InternalValue(0.002)), (shaft.Length.Value, shaft.CrossArea.Value, shaft.Perimeter.Value, shaft.Q.Value, shaft.Resistance.Value));
            Assert.Equal(("Ствол", "Горизонт 1"), (shaft.RibTypeName, shaft.LayerName));
            Assert.Equal(defaultData.FanPressureUnit.InternalValue(1500), shaft.TractionSources.Single().Pressure);
            // The shaft has no jumper rows, and in this layout its Bulkheads is an empty list
            // rather than null.
            Assert.Empty(shaft.Bulkheads);
            Assert.Equal(new[] { (0.25, CsvImportBulkheadType.Vent, r.InternalValue(0.5)), (0.75, CsvImportBulkheadType.Seal, r.InternalValue(2)) },
                drift.Bulkheads.Select(b => (b.Offset, b.Type, b.Resistance)));

            // Micromine: a row a point, rows with one join value are one polyline; bulkheads and fans in the row.
            var micromine = WriteFile(
                "\"Координата X, м\",\"Координата Y, м\",\"Высотная отметка, м\",\"Соединение\",\"Название выработки\",\"Длина выработки, м\",\"Тип выработки\",\"Площадь поперечного сечения выработки, м2\",\"Периметр выработки, м\",\"Расход выработки, м3/с\",\"Сопротивление выработки, Нс2/м8\",\"Слой выработки\",\"Наличие перемычек\",\"Смещение перемычки, %\",\"Тип перемычки\",\"Суммарное сопротивление перемычек, Нс2/м8\",\"Наличие источников тяги\",\"Смещение источника тяги, %\",\"Суммарый напор источников тяги, Па\",",
                "0,0,0,1,\"Штрек\",50,\"\",9,12,20,0.5,\"\",Да,0.5,seal,0.3,Нет,,,,",
                "50,0,0,1,\"Штрек\",50,\"\",9,12,20,0.5,\"\",Да,0.5,seal,0.3,Нет,,,,",
                "50,0,0,2,\"Сбойка\",10,\"\",4,8,5,0.1,\"\",Нет,,,,Да,0.2,simple,800,",
                "50,10,0,2,\"Сбойка\",10,\"\",4,8,5,0.1,\"\",Нет,,,,Да,0.2,simple,800,");
            // This layout uses a comma separator with decimal points, and each pair of rows
            // sharing a join value gives one rib between their two points.
            var micromineData = new ImportCsvDataMicromine { Separator = ",", RibsFilePath = micromine };
            read = Read(new ImportFromCsvMicromineTask(micromineData), micromineData);

            Assert.Equal(new[] { "Штрек", "Сбойка" }, read.Select(r => r.Name));
            // The second rib runs to the point of its second row, 50 by 10.
            Assert.Equal((50.0, 10.0), (read[1].ToNode.X, read[1].ToNode.Y));
            // The row's resistance holds its bulkheads' one, which goes to the bulkhead.
            Assert.Equal(r.InternalValue(0.2), read[0].Resistance.Value, 12);
            // Worked through: the row's 0.5 less the bulkhead's 0.3 leaves the 0.2 expected above,
            // compared to 12 decimal places because the subtraction is not exact in floating
            // point.
            Assert.Equal(r.InternalValue(0.3), read[0].Bulkheads.Single().Resistance);
            Assert.Equal(CsvImportBulkheadType.Seal, read[0].Bulkheads.Single().Type);
            // A row with no fan gives TractionSources null, not an empty list.
            Assert.Null(read[0].TractionSources);
            Assert.Equal((0.2, micromineData.FanPressureUnit.InternalValue(800)), (read[1].TractionSources.Single().Offset, read[1].TractionSources.Single().Pressure));

            // Ventsim CSV: a row a segment with both ends; equal coordinates are one node.
            var ventsim = WriteFile(
                "\"Идентификатор выработки\";\"Координата X начального узла, м\";\"Координата Y начального узла, м\";\"Высотная отметка начального узла, м\";\"Координата X конечного узла, м\";\"Координата Y конечного узла, м\";\"Высотная отметка конечного узла, м\";\"Название выработки\";",
                "a1;0;0;0;0;0;-100;\"Ствол\";",
                "a2;0;0;-100;50;0;-100;\"Штрек\";");
            var ventsimData = new ImportCsvDataVentsim { Separator = ";", RibsFilePath = ventsim };
            read = Read(new ImportFromCsvVentsimTask(ventsimData), ventsimData);

            // Ids in this layout are the text of the first column, kept as written.
            Assert.Equal(new[] { "a1", "a2" }, read.Select(r => r.Id));
            Assert.Same(read[0].ToNode, read[1].FromNode);
            Assert.Equal(50, read[1].ToNode.X);
            // The file has no length column, so Length stays null.
            Assert.Null(read[1].Length);
        }

        [Fact]
        public void VentsimTxtRowsOfTheStageBecomeRibsWithDoorsAndFans()
        {
            // This is a tab-separated export with a MAIN line, a title row, one row per rib and
            // END MAIN. GUID becomes the rib id and kFactor the Alpha; Resistance Type 2 puts a
            // bulkhead, and Pressure Fan a fan, at the row's iconpos.
            var file = WriteFile(
                "MAIN\tExport",
                "ID\tBranch Name\tType\tGUID\tStage\tX1\tY1\tZ1\tX2\tY2\tZ2\tArea\tkFactor\tResistance Type\tPressure Fan\ticonpos",
                "1\tShaft\t0\tA1\t1\t0\t0\t0\t0\t0\t-100\t12.5\t0.012\t0\t0\t0.5",
                "2\tDrift\t0\tA2\t1\t0\t0\t-100\t50\t0\t-100\t9\tx\t2\t0\t0.3",
                "3\tRaise\t0\tA3\t4\t50\t0\t-100\t50\t0\t-50\t4\t0.01\t0\t0\t0",
                "4\tFan drift\t0\tA4\t1\t50\t0\t-100\t60\t0\t-100\t9\t0.01\t0\t2500\t0.7",
                "END\tMAIN");
            var data = new ImportTxtDataVentsim { RibsFilePath = file };
            var read = Read(new ImportVentsimTask(data), data);

            // A3 is missing because its Stage is 4, while the other rows are Stage 1.
            Assert.Equal(new[] { "A1", "A2", "A4" }, read.Select(r => r.Id));
            Assert.Equal((12.5, 0.012), (read[0].CrossArea.Value, read[0].Alpha.Value));
            // The unparsable kFactor x leaves Alpha null instead of failing the import.
            Assert.Null(read[1].Alpha);
            Assert.Equal((-100.0, 50.0), (read[1].ToNode.Z, read[1].ToNode.X));
            Assert.Equal(0.3, read[1].Bulkheads.Single().Offset);
            // Resistance Type 0 on the shaft gives Bulkheads null, whereas the drift's 2 gives one
            // bulkhead.
            Assert.Null(read[0].Bulkheads);
            Assert.Equal((0.7, data.FanPressureUnit.InternalValue(2500)), (read[2].TractionSources.Single().Offset, read[2].TractionSources.Single().Pressure));
        }

        [Fact]
        public void NetAirwayResistanceTakesTextIdsWithOrWithoutJumperFile()
        {
            // Neither file has a title row, and their first rows are still read as data.
            var nodes = WriteFile("1;0;0;0;Да;", "2;10;0;0;Нет;", "3;20;0;0;Нет;");
            var ribs = WriteFile(
                "5;1;2;\"Штрек\";10;;9;12;20;0,5;\"\";\"\";",
                "Ш-2;2;3;\"Сбойка\";10;;9;12;20;0,25;\"\";\"\";");
            var data = new ImportCsvDataDefault
            {
                Separator = ";", NodesFilePath = nodes, RibsFilePath = ribs, HasRibResistance = true, HasResistance = false
            };
            var r = data.RibResistanceUnit;

            // No jumper file: nothing is subtracted, and the text id is kept.
            var read = Read(new ImportFromCsvDefaultTask(data), data);
            // Without jumpers the resistances come back as given, 0.5 and 0.25, and the ids stay
            // text, whether numeric or not.
            Assert.Equal(new[] { ("5", r.InternalValue(0.5)), ("Ш-2", r.InternalValue(0.25)) }, read.Select(x => (x.Id, x.Resistance.Value)));

            // With jumpers the airway's resistance is net of its jumpers; a jumper row of a text id matches no airway.
            data.HasRibJumpers = true;
            data.RibJumpersFilePath = WriteFile("5;0,5;vent;0,2;", "Ш-2;0,5;seal;0,1;");
            // A fresh task reads the same data object, which now points at the jumper file.
            read = Read(new ImportFromCsvDefaultTask(data), data);
            // Worked through: 0.5 less the 0.2 jumper gives 0.3, compared to 12 decimal places
            // since the subtraction is inexact.
            Assert.Equal(r.InternalValue(0.5) - r.InternalValue(0.2), read[0].Resistance.Value, 12);
            Assert.Equal(r.InternalValue(0.25), read[1].Resistance.Value);
            Assert.Empty(read[1].Bulkheads);
        }

        [Fact]
        public void VentsimTxtRowWithEmptyDoorAndFanCellsGetsNeither()
        {
            var file = WriteFile(
                "MAIN\tExport",
                "ID\tBranch Name\tType\tGUID\tStage\tX1\tY1\tZ1\tX2\tY2\tZ2\tArea\tkFactor\tResistance Type\tPressure Fan\ticonpos",
                "1\tDrift\t0\tA1\t1\t0\t0\t0\t50\t0\t0\t9\t0.01\t\t\t0.5",
                "END\tMAIN");
            var data = new ImportTxtDataVentsim { RibsFilePath = file };
            // Both cells are blank on this row, which must give null lists rather than a parse
            // failure.
            var rib = Read(new ImportVentsimTask(data), data).Single();

            Assert.Null(rib.Bulkheads);
            Assert.Null(rib.TractionSources);
        }

        [Fact]
        public void WrongDelimiterIsRefusedAndAnEmptyFileGivesNoRibs()
        {
            var data = new ImportCsvDataMicromine { Separator = ";", RibsFilePath = WriteFile("\"X\",\"Y\",\"Z\",\"Join\"", "0,0,0,1", "1,0,0,1") };
            var task = new ImportFromCsvMicromineTask(data);
            Assert.Throws<InvalidDelimiterException>(() => Read(task, data));

            // The task built for the first file is reused and reads the new path from the data
            // object. An empty file gives an empty list instead of the delimiter error.
            data.RibsFilePath = WriteFile();
            Assert.Empty(Read(task, data));
        }
    }
}
