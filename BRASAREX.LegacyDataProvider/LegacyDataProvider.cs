/*
 * Reads the legacy .pla plan format, an XML file checked against an embedded schema into a
 * DataSet, and rebuilds the scene's layers, levels, ribs, rib items, positions, nodes, view frames
 * and settings from its tables. Load clears the DataSet, reads the file and calls PopulateScene,
 * which runs the per-table loaders in a fixed order because later loaders look objects up by keys
 * built earlier. Layers feed every level lookup, the rib dictionary keyed by the file's integer id
 * feeds rib items and position links, and the positions list in row order feeds lines and links.
 * Saving is refused, while documents attached to positions are read from a folder beside the plan
 * file. _dataSet and _vanillaLayer are instance state shared by all the loaders of one Load call.
 */
using BRASAREX.LegacyDataProvider.Properties;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Ninject.Parameters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.LegacyDataProvider
{
    /// <summary>
    /// Read-only provider for the legacy plan format: every save entry point shows a warning and
    /// returns false, and document import is switched off, so data only flows from the file into
    /// the scene and out through ExportDocument.
    /// </summary>
    public class LegacyDataProvider : FileDataProviderBase
    {
        /// <summary>
        /// Item code passed to the node factory for every row of the Positions table; LoadNodes
        /// instead passes the code read from each row's Type column.
        /// </summary>
        public const int PlanPositionCode = 1001;

        /// <summary>
        /// Table names must match those created by the embedded schema, since every loader fetches
        /// its table by one of these names and quietly skips the step when the lookup yields null.
        /// </summary>
        public const string LayerTableName = "Layers";
        public const string LevelTableName = "Levels";

        public const string RibTableName = "Ribs";
        public const string RibItemTableName = "SubItems";
        public const string RibInnerNodeTableName = "RibNodes";
        public const string RibEndNodeTableName = "RibEndNodes";

        public const string PositionLineTableName = "Lines";
        public const string ViewFrameTableName = "Views";
        public const string NodeTableName = "Nodes";
        public const string PositionTableName = "Positions";

        /// <summary>
        /// Both link tables refer to a position by its row index in the Positions table and to a
        /// rib by the integer id of the Ribs table, not by Guid.
        /// </summary>
        public const string PositionRibLinkTableName = "AttachedRibs";
        public const string PositionScapeRibLinkTableName = "PositionEscapeRibs";

        public const string DocumentTableName = "Documents";

        public const string SettingTableName = "Settings";

        /// <summary>
        /// The "Name" column is also read as the display name of each layer row in
        /// LoadLayersAndLevels, not only for settings.
        /// </summary>
        public const string SettingNameColumnName = "Name";
        public const string SettingValueColumnName = "Value";

        /// <summary>
        /// Fallback layer for nodes whose row lacks a layer or level id; created on first need by
        /// AddNodeInLayerLevel and reset to null by PopulateScene after layers load, so each load
        /// makes at most one.
        /// </summary>
        private ILayer _vanillaLayer;

        public override string FileExtension => ".pla";

        /// <summary>
        /// Holds the schema loaded once in the constructor; Load only clears its rows, so the
        /// tables and columns survive from one file to the next.
        /// </summary>
        private readonly DataSet _dataSet = new DataSet();

        public LegacyDataProvider()
        {
            // Загружаем схему файла пла
            using (var stringReader = new StringReader(Resources.schema))
            {
                // Reading the schema first creates every table and typed column, which is what
                // makes the direct casts such as (int) and (double) on row values line up with the
                // file's data.
                _dataSet.ReadXmlSchema(stringReader);
            }
        }

        /// <summary>
        /// File name with neither folder nor extension, e.g. "C:\plans\mine.pla" gives "mine";
        /// empty while no file is loaded.
        /// </summary>
        public override string SchemaName => string.IsNullOrEmpty(FileName) ? "" : Path.GetFileNameWithoutExtension(FileName);

        /// <summary>
        /// Export needs FileName because the document folder is derived from the plan file's path
        /// by PositionsFolder.
        /// </summary>
        public override bool CanExportDocuments => !string.IsNullOrEmpty(FileName);

        public override bool CanImportDocuments => false;

        public override bool CanSaveScene => false;

        /// <summary>
        /// Возвращает имя папки, в которой хранятся прикрепленные к позиции документы.
        /// </summary>
        /// <param name="fileName">Полный путь к плановому файлу.</param>
        /// <returns>Имя папки с файлами прикрепленных документов.</returns>
        public string PositionsFolder(string fileName)
        {
            // Null is rejected outright, while a path without a folder part yields an empty string
            // below.
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            // Example: "C:\plans\mine.pla" gives directory "C:\plans" and name "mine", so the
            // result is "C:\plans\mine", a folder named after the plan file beside it.
            string directory = Path.GetDirectoryName(fileName);
            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileName);

            // Path.GetDirectoryName returns null for a root path such as "C:\", and then no folder
            // can be formed.
            if (directory == null || fileNameWithoutExt == null)
            {
                return string.Empty;
            }

            return directory + Path.DirectorySeparatorChar + fileNameWithoutExt;
        }

        /// <summary>
        /// Загружает данные из указанного файла.
        /// </summary>
        /// <param name="fileName">Путь файла.</param>
        /// <param name="mergeOption">true, если надо объединить загружаемые элементы с текущей сценой.</param>
        /// <returns>true, если данные загружены успешно.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Shell")]
        public override bool Load(string fileName, bool mergeOption = false)
        {
            // The notification service is optional, so every call through it is guarded by a null
            // check.
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            if (IoC.Notification != null)
            {
                IoC.Notification.Notify("Чтение схемы из файла", "Начато чтение схемы из файла");
            }

            // FileName is switched before the action so the steps inside it, including the write
            // of lost document entries back to the plan file, work against the new file; it is
            // restored when the action fails.
            string oldFileName = FileName;
            FileName = fileName;

            bool result = ErrorHandler.TryExecuteFileAction(() =>
            {
                // Runs before the DataSet is cleared, while the scene still holds the previous
                // nodes, so their documents are fetched from the provider that is current before
                // this file's data is read.
                CopyPositionDocumentsToNewFolder();

                // Clear drops all rows but keeps the schema's tables, so each file starts from
                // empty tables of the right shape.
                _dataSet.Clear();

                FileStream fileReader = File.OpenRead(fileName);
                _dataSet.ReadXml(fileReader);
                fileReader.Close();

                // The same merge flag goes to both calls: PopulateScene uses it to decide whether
                // to clear the scene, then the load handlers get it too.
                PopulateScene(mergeOption);
                TriggerLoadHandlers(mergeOption);

                if (IoC.Notification != null)
                {
                    IoC.Notification.Notify(
                        "Чтение схемы из файла", "Начато чтение схемы из файла");
                }
            });

            // PopulateScene suspends visual object events as its first step, so a failure after
            // that point would leave them off; they are resumed here together with the restored
            // file name.
            if (result == false)
            {
                FileName = oldFileName;
                IoC.Scene.ResumeVisualObjectEvents();
            }

            return result;
        }

        /// <summary>
        /// Every save path of this provider shows the same warning and returns false, matching
        /// CanSaveScene being false.
        /// </summary>
        public override bool Save()
        {
            System.Windows.MessageBox.Show(
                "Данный формат файла (*.pla) считается устаревшим. Попробуйте сохранить файл в новом формате (*.brasarex)",
                "Внимание", MessageBoxButton.OK, MessageBoxImage.Warning);

            return false;
        }

        public override bool SaveAs()
        {
            System.Windows.MessageBox.Show(
                "Данный формат файла (*.pla) считается устаревшим. Попробуйте сохранить файл в новом формате (*.brasarex)",
                "Внимание", MessageBoxButton.OK, MessageBoxImage.Warning);

            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Новый DataTable всегда не null")]
        public override IEnumerable<Document> Documents()
        {
            // Yields lazily, so the table is read when the caller enumerates, not when Documents
            // is called; a missing table yields nothing.
            DataTable documentsDataTable = _dataSet.Tables[DocumentTableName];

            if (documentsDataTable == null)
            {
                yield break;
            }

            foreach (DataRow row in documentsDataTable.Rows)
            {
                // internalFileName is the id used to find the file in the document folder, and
                // fileName is the name shown for it.
                string id = (string)row["internalFileName"];
                var fileName = (string)row["fileName"];
                string extension = Path.GetExtension(fileName);

                // A name without an extension gets ".doc", e.g. "report" becomes "report.doc"
                // while "plan.xls" is kept, and the type is always Word whatever the extension.
                yield return new Document(
                    this,
                    id,
                    !string.IsNullOrEmpty(extension) ? fileName : fileName + ".doc",
                    Document.DocumentTypes.Word);
            }
        }

        public override bool SaveAs(string fileName)
        {
            System.Windows.MessageBox.Show(
                "Данный формат файла (*.pla) считается устаревшим. Попробуйте сохранить файл в новом формате (*.brasarex)",
                "Внимание", MessageBoxButton.OK, MessageBoxImage.Warning);

            return false;
        }

        /// <summary>
        /// Копирует документы к позициям в новую папку.
        /// </summary>
        private void CopyPositionDocumentsToNewFolder()
        {
            // Only nodes that carry a document id are handled; others are left as they are.
            foreach (var node in IoC.Scene.Nodes().Where(p => !string.IsNullOrEmpty(p.DocumentId)))
            {
                // IoC.Shell.DataProvider is the provider the shell currently uses, which need not
                // be this one, so the document is read from wherever the current scene came from.
                string documentSource = IoC.Shell.DataProvider.ExportDocument(node.DocumentId);

                // A null result (no such document) leaves the node's old DocumentId in place;
                // otherwise the id is replaced by the one returned from the base class import.
                if (documentSource != null)
                {
                    node.DocumentId = base.ImportDocument(documentSource);
                }
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "System", Justification = "Используется для сохранения обратной совместимости.")]
        public override string ExportDocument(string id, bool saveFileName = true)
        {
            // Empty id or no loaded file both give null, which CopyPositionDocumentsToNewFolder
            // treats as "no document".
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            if (string.IsNullOrEmpty(FileName))
            {
                return null;
            }

            string documentsFolderName = PositionsFolder(FileName);
            // The id is used as the file name inside the document folder; an id without an
            // extension gets ".doc", e.g. "a1b2" becomes "<folder>\a1b2.doc".
            string documentFileName = documentsFolderName + Path.DirectorySeparatorChar + id;
            if (string.IsNullOrEmpty(Path.GetExtension(documentFileName)))
            {
                documentFileName += ".doc";
            }

            // A missing file also gives null rather than an exception.
            if (!File.Exists(documentFileName))
            {
                return null;
            }

            // The temp name is "t", then a Guid with its dashes stripped (32 hex digits), then the
            // source extension, so each export gets a fresh file and callers work on a copy, never
            // on the file inside the document folder.
            string documentTempFileName = Path.GetTempPath() + "t" +
                                          Guid.NewGuid().ToString().Replace("-", string.Empty) +
                                          Path.GetExtension(documentFileName);

            // Создаем копию документа
            ErrorHandler.TryExecuteFileAction(() => File.Copy(documentFileName, documentTempFileName, true));

            return documentTempFileName;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Null-значения допустимы")]
        private void PopulateScene(bool mergeOption)
        {
            // Events stay suspended for the whole rebuild; Load resumes them itself only on
            // failure.
            IoC.Scene.SuspendVisualObjectChangedEvent();

            // Without merge the scene is emptied first; with merge the file's objects are added on
            // top of what is already there.
            if (!mergeOption)
            {
                IoC.Scene.Clear(false, false);
            }

            // Layers come first because every later loader places objects through LayerLevel or
            // AddNodeInLayerLevel, which search this list.
            var layers = LoadLayersAndLevels();
            // Reset after the file's layers exist so a fallback layer, if needed, takes an order
            // index above this file's layers rather than reusing one from an earlier load.
            _vanillaLayer = null;

            // LoadRibs also loads rib end nodes and inner nodes, building the segments that
            // LoadRibItems later indexes into.
            var ribs = LoadRibs(layers);

            // Materialised once so row order becomes a stable index; the Lines table and both link
            // tables address positions by this index.
            List<INode> positions = LoadPositions(layers).ToList();
            // Must run after positions exist because it checks each position's DocumentId against
            // the Documents table.
            LoadPositionsLostDocuments(positions);
            LoadPositionLines(positions);
            LoadNodes(layers);

            // Rib items attach to segments, which only exist once LoadRibs has run
            // PopulateRibNodes.
            LoadRibItems(ribs);

            // Both link loaders need the rib dictionary and the ordered positions, so they come
            // last among the object loaders.
            LoadRibPositionLinks(ribs, positions);
            LoadPositionEscapeRibs(ribs, positions);

            // File layers join the scene only once filled; the fallback layer, if any, was already
            // added when it was created.
            foreach (var layer in layers)
            {
                IoC.Scene.AddLayer(layer);
            }

            LoadViews();
            LoadSettings();
        }

        /// <summary>
        /// Загружает с указанными данными слой.
        /// </summary>
        /// <param name="layers">Слои.</param>
        /// <param name="layerIndex">Порядковый номер слоя.</param>
        /// <param name="layerLevelIndex">Порядковый номер уровня.</param>
        /// <returns>Уровень.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null-значения не проверяются.")]
        private ILayerLevel LayerLevel(IEnumerable<ILayer> layers, int layerIndex, int layerLevelIndex)
        {
            // The file's layer ID was stored as OrderIndex, so that is what is matched here, and a
            // level index is matched against each level's OrderIndex.
            if (layers == null)
            {
                throw new ArgumentNullException("layers");
            }

            // An unknown layer index falls back to the scene's current layer and its current
            // level, e.g. a row with IDLayer 7 when the file defines layers 0 to 3.
            ILayer layer = layers.FirstOrDefault(l => l.OrderIndex == layerIndex);
            if (layer == null)
            {
                return IoC.Scene.CurrentLayer.CurrentLevel;
            }

            ILayerLevel layerLevel = layer.Levels.FirstOrDefault(l => l.OrderIndex == layerLevelIndex);

            // An unknown level index falls back to the layer's first level; a layer with no levels
            // gives null.
            return layerLevel ?? layer.Levels.FirstOrDefault();
        }

        private IList<ILayer> LoadLayersAndLevels()
        {
            List<ILayer> layers = new List<ILayer>();
            DataTable layerTable = _dataSet.Tables[LayerTableName];
            if (layerTable == null)
            {
                return layers;
            }
            // With no layer rows the Levels table is not read at all and an empty list is
            // returned.
            if (layerTable.Rows.Count > 0)
            {
                foreach (DataRow row in layerTable.Rows)
                {
                    // The stored text is parsed by the WPF ColorConverter, which accepts forms
                    // such as "#FF0000FF" or a named color like "Red".
                    object color = ColorConverter.ConvertFromString(row["Color"].ToString()) ?? Colors.Black;

                    ILayer layer = IoC.Default.Get<ILayer>();
                    layer.DisplayName = row[SettingNameColumnName].ToString();
                    layer.Color = (Color)color;
                    // OrderIndex takes the file's layer ID because rows in other tables refer to
                    // layers by that ID through LayerLevel.
                    layer.OrderIndex = (int)row["ID"];
                    // The new layer is emptied before any levels from the file are added to it.
                    layer.RemoveAll();

                    layers.Add(layer);
                }

                DataTable levelTable = _dataSet.Tables[LevelTableName];
                if (levelTable == null)
                {
                    return layers;
                }
                // Each Levels row only adds one more level below its layer; no other field of the
                // row is read, so a layer with three level rows gets three added levels.
                foreach (DataRow row in levelTable.Rows)
                {
                    int layerIndex = (int)row["IDLayer"];
                    ILayer layer = layers.FirstOrDefault(l => l.OrderIndex == layerIndex);

                    // Level rows whose IDLayer matches no loaded layer are ignored.
                    if (layer != null)
                    {
                        layer.AddLevelBelow();
                    }
                }
            }
            return layers;
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null-значения не проверяются.")]
        private IDictionary<int, IRib> LoadRibs(IList<ILayer> layers)
        {
            // End nodes load first so fromNodeId and toNodeId below can be resolved by Guid.
            IDictionary<Guid, IRibEndNode> ribEndNodes = LoadRibEndNodes(layers);
            // Keyed by the file's integer id, which the SubItems, RibNodes and link tables use to
            // refer to a rib.
            Dictionary<int, IRib> ribs = new Dictionary<int, IRib>();

            // Target levels are only recorded here; ribs are placed after PopulateRibNodes has had
            // a chance to give end nodes to ribs that lack them.
            Dictionary<IRib, ILayerLevel> ribOwners = new Dictionary<IRib, ILayerLevel>();

            DataTable riblist = _dataSet.Tables[RibTableName];

            if (riblist == null)
            {
                return ribs;
            }

            foreach (DataRow row in riblist.Rows)
            {
                if (row == null)
                {
                    continue;
                }

                int id = (int)row["id"];
                // Without a stored fullId, the Guid is derived from the integer id via
                // Conversions.GuidFromInt.
                var guid = row["fullId"] is DBNull
                               ? Conversions.GuidFromInt(id, null)
                               : (Guid)row["fullId"];

                IRib rib = IoC.Default.Get<IRib>();
                rib.Id = guid;

                if (!(row["customFields"] is DBNull))
                {
                    rib.CustomFields = new FieldCollection((string)row["customFields"]);
                }

                if (!(row["Width"] is DBNull))
                {
                    rib.Thickness = (int)row["Width"];
                }

                // Each boolean column becomes a custom field set to "True" only when the value is
                // true; false or null leaves the key absent rather than storing "False".
                bool hasForcedBlackBorder = false;
                if (!(row["IsBlack"] is DBNull))
                {
                    hasForcedBlackBorder = (bool)row["IsBlack"];
                }

                if (hasForcedBlackBorder)
                {
                    rib.CustomFields["HasForcedBlackBorder"] = true.ToString();
                }

                bool ribIsVertical = false;
                if (!(row["IsHodok"] is DBNull))
                {
                    ribIsVertical = (bool)row["IsHodok"];
                }

                if (ribIsVertical)
                {
                    rib.CustomFields["IsVertical"] = true.ToString();
                }

                bool isPlanned = false;
                if (!(row["IsPlaned"] is DBNull))
                {
                    isPlanned = (bool)row["IsPlaned"];
                }

                if (isPlanned)
                {
                    rib.CustomFields["IsPlannedToBuild"] = true.ToString();
                }

                // Value 1 sets HasDuctwork, 2 sets HasPlumbing, 3 or 4 set both, and any other
                // value sets neither.
                if (!(row["AntiFire"] is DBNull))
                {
                    int katCorrected = (int)row["AntiFire"];
                    switch (katCorrected)
                    {
                        case 1:
                            rib.CustomFields["HasDuctwork"] = true.ToString();
                            break;
                        case 2:
                            rib.CustomFields["HasPlumbing"] = true.ToString();
                            break;
                        case 3:
                        case 4:
                            rib.CustomFields["HasDuctwork"] = true.ToString();
                            rib.CustomFields["HasPlumbing"] = true.ToString();
                            break;
                    }
                }

                // Same mapping as above: 1 sets HasKv06, 2 sets HasKv6, 3 or 4 set both, anything
                // else sets nothing.
                if (!(row["ElectricWiring"] is DBNull))
                {
                    switch ((int)row["ElectricWiring"])
                    {
                        case 1:
                            rib.CustomFields["HasKv06"] = true.ToString();
                            break;
                        case 2:
                            rib.CustomFields["HasKv6"] = true.ToString();
                            break;
                        case 3:
                        case 4:
                            rib.CustomFields["HasKv06"] = true.ToString();
                            rib.CustomFields["HasKv6"] = true.ToString();
                            break;
                    }
                }

                if (!(row["HasReversedDirection"] is DBNull))
                {
                    rib.IsReversed = (bool)row["HasReversedDirection"];
                }

                // An end node id absent from the loaded end nodes leaves that end null, and
                // PopulateRibNodes then builds the end from the rib's first or last inner node.
                if (row["fromNodeId"] != DBNull.Value)
                {
                    Guid fromNodeId = (Guid)row["fromNodeId"];
                    if (ribEndNodes.ContainsKey(fromNodeId))
                    {
                        rib.FromNode = ribEndNodes[fromNodeId];
                    }
                }

                if (row["toNodeId"] != DBNull.Value)
                {
                    Guid toNodeId = (Guid)row["toNodeId"];
                    if (ribEndNodes.ContainsKey(toNodeId))
                    {
                        rib.ToNode = ribEndNodes[toNodeId];
                    }
                }

                ILayerLevel layerLevel = LayerLevel(layers, (int)row["IDLayer"], (int)row["IDLevel"]);
                // The ContainsKey check only guards the dictionary; each rib is a new object, so
                // every row gets its own owner entry.
                if (layerLevel != null && !ribOwners.ContainsKey(rib))
                {
                    ribOwners.Add(rib, layerLevel);
                }

                // A repeated integer id keeps the first rib for lookups by id in the later
                // loaders; the later rib still has its owner entry and can still be placed.
                if (!ribs.ContainsKey(id))
                {
                    ribs.Add(id, rib);
                }
            }

            // Inner nodes are attached after all ribs exist because RibNodes rows refer to ribs by
            // id and may create missing end nodes.
            PopulateRibNodes(ribs);

            foreach (IRib rib in ribOwners.Keys)
            {
                // Only ribs with both ends are placed; a rib still missing an end after
                // PopulateRibNodes is added to no level.
                if (rib.FromNode != null && rib.ToNode != null)
                {
                    ribOwners[rib].AddVisualObject(rib);
                    // End nodes from the RibEndNodes table already belong to a level; end nodes
                    // made in PopulateRibNodes have none and join the rib's level here.
                    if (rib.FromNode.LayerLevel == null)
                    {
                        ribOwners[rib].AddVisualObject(rib.FromNode);
                    }

                    if (rib.ToNode.LayerLevel == null)
                    {
                        ribOwners[rib].AddVisualObject(rib.ToNode);
                    }
                }
            }

            return ribs;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null-значения не проверяются.")]
        private IDictionary<Guid, IRibEndNode> LoadRibEndNodes(IList<ILayer> layers)
        {
            Dictionary<Guid, IRibEndNode> result = new Dictionary<Guid, IRibEndNode>();

            DataTable endNodesTable = _dataSet.Tables[RibEndNodeTableName];
            // With no rows an empty dictionary comes back and every rib must get its ends from
            // inner nodes.
            if (endNodesTable.Rows.Count == 0)
            {
                return result;
            }

            foreach (DataRow row in endNodesTable.Rows)
            {
                var id = (Guid)row["id"];

                IRibEndNode node = IoC.Default.Get<IRibEndNode>();
                node.Id = id;
                node.Location = new Point((double)row["x"], (double)row["y"]);

                if (row["customFields"] != DBNull.Value)
                {
                    node.CustomFields = new FieldCollection((string)row["customFields"]);
                }

                // Each end node joins its level as soon as it is read, before any rib refers to
                // it.
                LayerLevel(layers, (int)row["layerId"], (int)row["layerLevelIndex"]).AddVisualObject(node);

                // A repeated Guid keeps the first node for lookups, while the later node has still
                // been added to its level above.
                if (!result.ContainsKey(id))
                {
                    result.Add(id, node);
                }
            }
            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null-значения не проверяются.")]
        private void PopulateRibNodes(IDictionary<int, IRib> ribs)
        {
            DataTable nodes = _dataSet.Tables[RibInnerNodeTableName];
            if (nodes == null)
            {
                return;
            }

            if (nodes.Rows.Count <= 0)
            {
                return;
            }

            // Keyed by the file's inner node ID; a repeated ID maps to the node object made for
            // its first row.
            Dictionary<int, IRibInnerNode> innerNodes = new Dictionary<int, IRibInnerNode>();

            // Сегменты трассы, которые принадлежат прочим трассам
            Dictionary<IRib, List<IRibInnerNode>> segments = new Dictionary<IRib, List<IRibInnerNode>>();

            // Ids of nodes whose file ID occurs more than once, checked later so a shared node is
            // not appended as an inner node to a second rib.
            List<Guid> duplicatedNodes = new List<Guid>();

            // Rows are grouped per rib in table order, which becomes the order of the rib's inner
            // nodes; rows whose parentID names no rib are skipped.
            foreach (DataRow row in nodes.Rows)
            {
                int ribId = (int)row["parentID"];

                if (ribs.ContainsKey(ribId))
                {
                    IRib ownerRib = ribs[ribId];

                    if (!segments.ContainsKey(ownerRib))
                    {
                        segments.Add(ownerRib, new List<IRibInnerNode>());
                    }

                    int id = (int)row["ID"];

                    IRibInnerNode node = IoC.Default.Get<IRibInnerNode>();
                    node.Location = new Point((double)row["x"], (double)row["y"]);

                    if (!innerNodes.ContainsKey(id))
                    {
                        innerNodes.Add(id, node);
                    }
                    else
                    {
                        // A repeated ID reuses the first node object, so two ribs meeting at that
                        // point hold the same object in their lists.
                        node = innerNodes[id];

                        if (!duplicatedNodes.Contains(node.Id))
                        {
                            duplicatedNodes.Add(node.Id);
                        }
                    }

                    segments[ownerRib].Add(node);
                }
            }

            Dictionary<IRibInnerNode, IRibEndNode> endNodes = new Dictionary<IRibInnerNode, IRibEndNode>();

            // Создание сегментов трасс
            foreach (IRib rib in segments.Keys)
            {
                // A rib with both ends known takes every listed node as an inner node, in order.
                if (rib.FromNode != null && rib.ToNode != null)
                {
                    foreach (IRibInnerNode node in segments[rib])
                    {
                        rib.AddInnerNodeAfterLastSegment(node);
                    }
                }
                else
                {
                    // Otherwise the first listed node becomes the start and the last the end, each
                    // removed from the list so it is not also added as an inner node.
                    List<IRibInnerNode> ribSegments = segments[rib];

                    // Первый и последний сегменты - связанные с концами трассы
                    if (rib.FromNode == null && ribSegments.Count > 0)
                    {
                        IRibInnerNode segment = ribSegments.First();

                        // endNodes makes ribs that share an inner node object also share the end
                        // node built from it. Example: rib A lists IDs 5, 6, 7 and rib B lists 7,
                        // 8; both hold the same object for ID 7, so A's end and B's start become
                        // one end node.
                        if (endNodes.ContainsKey(segment))
                        {
                            rib.FromNode = endNodes[segment];
                        }
                        else
                        {
                            rib.FromNode = IoC.Default.Get<IRibEndNode>();
                            rib.FromNode.Location = segment.Location;

                            endNodes.Add(segment, rib.FromNode);
                        }

                        ribSegments.Remove(segment);
                    }

                    // With a single listed node, the start takes it and the list is empty here, so
                    // the end stays null and LoadRibs does not place the rib.
                    if (rib.ToNode == null && ribSegments.Count > 0)
                    {
                        IRibInnerNode segment = ribSegments.Last();

                        if (endNodes.ContainsKey(segment))
                        {
                            rib.ToNode = endNodes[segment];
                        }
                        else
                        {
                            rib.ToNode = IoC.Default.Get<IRibEndNode>();
                            rib.ToNode.Location = segment.Location;

                            endNodes.Add(segment, rib.ToNode);
                        }

                        ribSegments.Remove(segment);
                    }

                    // A node seen under several ribs is replaced by a fresh inner node at the same
                    // location, so the shared object is not added as an inner node to more than
                    // one rib.
                    foreach (IRibInnerNode segment in ribSegments)
                    {
                        if (duplicatedNodes.Contains(segment.Id))
                        {
                            IRibInnerNode innerNode = IoC.Default.Get<IRibInnerNode>();
                            innerNode.Location = segment.Location;
                            rib.AddInnerNodeAfterLastSegment(innerNode);
                        }
                        else
                        {
                            rib.AddInnerNodeAfterLastSegment(segment);
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null-значения не проверяются.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        private void LoadRibItems(IDictionary<int, IRib> ribs)
        {
            DataTable ribNodes = _dataSet.Tables[RibItemTableName];
            if (ribNodes == null)
            {
                return;
            }

            foreach (DataRow row in ribNodes.Rows)
            {
                // segmentID is the index of the segment within the rib, as built by
                // PopulateRibNodes.
                int ribId = (int)row["ribID"];
                int segmentId = (int)row["segmentID"];
                int type = (int)row["type"];

                IRibItem ribItem = IoC.Default.Get<IRibItem>();
                ribItem.ItemCode = type;

                if (!(row["text"] is DBNull))
                {
                    ribItem.Description = (string)row["text"];
                }

                if (!(row["isReverse"] is DBNull))
                {
                    // The stored flag is inverted: isReverse true gives IsReversed false and the
                    // reverse; a null leaves the default.
                    ribItem.IsReversed = !(bool)row["isReverse"];
                }

                // A missing scale means 1 and a missing offset means 0.
                ribItem.Scale = row["scale"] is DBNull ? 1 : (double)row["scale"];
                ribItem.RibSegmentOffset = row["offset"] is DBNull ? 0 : (double)row["offset"];

                if (!(row["customFields"] is DBNull))
                {
                    ribItem.CustomFields = new FieldCollection((string)row["customFields"]);
                }

                // Only items of type 20 keep their color, stored as an invariant-culture integer
                // string.
                if (type == 20 && !(row["color"] is DBNull))
                {
                    ribItem.CustomFields["metering_station_color"]
                        = ((int)row["color"]).ToString(CultureInfo.InvariantCulture);
                }

                if (ribs.ContainsKey(ribId))
                {
                    // An out-of-range index falls back to the last segment, e.g. segmentID 5 on a
                    // rib with 3 segments uses Segments[2]; a rib with no segments gives null.
                    ribItem.RibSegment = segmentId < ribs[ribId].Segments.Count
                                            ? ribs[ribId].Segments[segmentId]
                                            : ribs[ribId].Segments.LastOrDefault();

                    ribItem.RefreshTemplate();

                    // The item is placed only when the segment, its rib and the rib's level all
                    // exist; items of unknown ribs are created and then dropped.
                    if (ribItem.RibSegment != null &&
                        ribItem.RibSegment.Rib != null &&
                        ribItem.RibSegment.Rib.LayerLevel != null)
                    {
                        ribItem.RibSegment.Rib.LayerLevel.AddVisualObject(ribItem);
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null-значения не проверяются.")]
        private IEnumerable<INode> LoadPositions(IList<ILayer> layers)
        {
            if (layers == null)
            {
                throw new ArgumentNullException("layers");
            }

            List<INode> positions = new List<INode>();

            DataTable positionsDataTable = _dataSet.Tables[PositionTableName];

            if (positionsDataTable == null)
            {
                return positions;
            }

            foreach (DataRow row in positionsDataTable.Rows)
            {
                // Each position is a node built with PlanPositionCode as its itemCode constructor
                // argument.
                INode node = IoC.Default.Get<INode>(new ConstructorArgument("itemCode", PlanPositionCode));
                node.Location = new Point((double)row["x"], (double)row["y"]);

                if (!(row["customFields"] is DBNull))
                {
                    node.CustomFields = new FieldCollection((string)row["customFields"]);
                }

                if (!(row["Text"] is DBNull))
                {
                    PlanPositionProperties.SetPositionName(node, (string)row["Text"]);
                }

                if (!(row["Description"] is DBNull))
                {
                    PlanPositionProperties.SetPositionDescription(node, (string)row["Description"]);
                }

                // Colors here are stored as integers and converted with FromArgb, unlike layer and
                // note colors, which are parsed from text.
                if (!(row["Color"] is DBNull))
                {
                    PlanPositionProperties.SetPositionBackgroundColor(node, ((int)row["Color"]).FromArgb());
                }

                if (!(row["LineAmount"] is DBNull))
                {
                    PlanPositionProperties.SetPositionBorderCount(node, (int)row["LineAmount"]);
                }

                if (!(row["LineColor"] is DBNull))
                {
                    PlanPositionProperties.SetPositionBorderColor(node, ((int)row["LineColor"]).FromArgb());
                }

                if (!(row["ScenarioNumber"] is DBNull))
                {
                    PlanPositionProperties.SetPositionScenarioNumber(node, (int?)row["ScenarioNumber"]);
                }

                // TextID is the document id that LoadPositionsLostDocuments and ExportDocument
                // later look up.
                if (!(row["TextID"] is DBNull))
                {
                    node.DocumentId = (string)row["TextID"];
                }

                if (!(row["refMarks"] is DBNull))
                {
                    node.RefMarksText = (string)row["refMarks"];
                }

                // Both ids are needed to use a file layer; with either one missing the position
                // goes to the fallback layer.
                if (!(row["IDLayer"] is DBNull) && !(row["IDLevel"] is DBNull))
                {
                    AddNodeInLayerLevel(layers, node, (int)row["IDLayer"], (int)row["IDLevel"]);
                }
                else
                {
                    AddNodeInLayerLevel(layers, node, null, null);
                }

                // Added in row order, which is the index the Lines and link tables use to refer to
                // positions.
                positions.Add(node);
            }

            return positions;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null-значения не проверяются.")]
        private void LoadNodes(IList<ILayer> layers)
        {
            if (layers == null)
            {
                throw new ArgumentNullException("layers");
            }

            DataTable nodes = _dataSet.Tables[NodeTableName];

            if (nodes == null)
            {
                return;
            }

            foreach (DataRow row in nodes.Rows)
            {
                var type = (int)row["Type"];
                var x = (double)row["x"];
                var y = (double)row["y"];

                Point location = new Point(x, y);

                INode node = null;
                // The type code picks how the row is read; codes 1002 and 1005 create nothing and
                // the row is skipped, and any code not listed becomes a plain node carrying only
                // its custom fields.
                switch (type)
                {
                    case 1003: // Устье скважины
                        node = IoC.Default.Get<INode>(new ConstructorArgument("itemCode", 1003));
                        node.Location = location;
                        break;
                    case 1004: // Текст
                        node = IoC.Default.Get<INode>(new ConstructorArgument("itemCode", 1004));
                        node.Location = location;

                        // Explicit columns are applied after customFields, so they overwrite
                        // same-named keys from the stored collection.
                        if (!(row["customFields"] is DBNull))
                        {
                            node.CustomFields = new FieldCollection((string)row["customFields"]);
                        }

                        if (!(row["Text"] is DBNull))
                        {
                            node.CustomFields["Note.Text"] = (string)row["Text"];
                        }

                        if (!(row["FamilyName"] is DBNull))
                        {
                            node.CustomFields["Note.FontFamily"] = (string)row["FamilyName"];
                        }

                        if (!(row["FontItalic"] is DBNull))
                        {
                            // Invariant culture keeps the stored text the same on every machine,
                            // e.g. FontSize 12.5 is stored as "12.5" even where the decimal mark
                            // is a comma.
                            node.CustomFields["Note.HasItalicFont"]
                                = ((bool)row["FontItalic"]).ToString(CultureInfo.InvariantCulture);
                        }

                        if (!(row["FontBold"] is DBNull))
                        {
                            node.CustomFields["Note.HasBoldFont"]
                                = ((bool)row["FontBold"]).ToString(CultureInfo.InvariantCulture);
                        }

                        if (!(row["FontSize"] is DBNull))
                        {
                            node.CustomFields["Note.FontSize"]
                                = ((double)row["FontSize"]).ToString(CultureInfo.InvariantCulture);
                        }

                        if (!(row["IsBorderShown"] is DBNull))
                        {
                            node.CustomFields["Note.HasBorder"]
                                = ((bool)row["IsBorderShown"]).ToString(CultureInfo.InvariantCulture);
                        }

                        if (!(row["Angle"] is DBNull))
                        {
                            node.RotationAngle = (double)row["Angle"];
                        }

                        if (!(row["BlockType"] is DBNull))
                        {
                            // BlockType 1 enables basic symbols, 2 enables basic and additional
                            // symbols, and other values enable neither.
                            switch ((int)row["BlockType"])
                            {
                                case 1:
                                    node.CustomFields["Note.HasBasicSymbols"] = "True";
                                    break;

                                case 2:

                                    node.CustomFields["Note.HasBasicSymbols"] = "True";
                                    node.CustomFields["Note.HasAdditionalSymbols"] = "True";
                                    break;
                            }
                        }

                        if (!(row["Color"] is DBNull))
                        {
                            // The text color is parsed and stored as its ARGB integer in invariant
                            // text.
                            object color = ColorConverter.ConvertFromString(row["Color"].ToString());
                            if (color != null)
                            {
                                node.CustomFields["Note.ForegroundColor"]
                                    = ((Color)color).ToArgb().ToString(CultureInfo.InvariantCulture);
                            }
                        }

                        if (!(row["refMarks"] is DBNull))
                        {
                            node.RefMarksText = (string)row["refMarks"];
                        }

                        // A reference mark is added only when all three line coordinates are
                        // present; X and Y form the point and Z is passed as the second argument.
                        if (!(row["lineX"] is DBNull) && !(row["lineY"] is DBNull) && !(row["lineZ"] is DBNull))
                        {
                            node.AddRefMark(
                                new Point((double)row["lineX"], (double)row["lineY"]),
                                (double)row["lineZ"]);
                        }

                        // Called after all note fields and reference marks are set.
                        NoteProperties.PopulateNoteAttachedRibItems(node);
                        break;
                    case 26092011: // Устье устьевого оборудования
                        node = IoC.Default.Get<INode>(new ConstructorArgument("itemCode", 26092011));
                        node.Location = location;

                        if (!(row["customFields"] is DBNull))
                        {
                            node.CustomFields = new FieldCollection((string)row["customFields"]);
                        }

                        if (!(row["IsBorderShown"] is DBNull))
                        {
                            node.CustomFields["BoreHole.HasPillar"]
                                = ((bool)row["IsBorderShown"]).ToString(CultureInfo.InvariantCulture);
                        }

                        if (!(row["Radius"] is DBNull))
                        {
                            node.CustomFields["BoreHole.PillarRadius"]
                                = ((double)row["Radius"]).ToString(CultureInfo.InvariantCulture);
                        }

                        if (!(row["Color"] is DBNull))
                        {
                            object color = ColorConverter.ConvertFromString(row["Color"].ToString());
                            if (color != null)
                            {
                                node.CustomFields["BoreHole.Foreground"]
                                    = ((Color)color).ToArgb().ToString(CultureInfo.InvariantCulture);
                            }
                        }

                        if (!(row["refMarks"] is DBNull))
                        {
                            node.RefMarksText = (string)row["refMarks"];
                        }

                        break;
                    case 1002: // Устройство сдувки
                        break;
                    case 1005: // Конец спциальной трассы
                        break;
                    default:
                        node = IoC.Default.Get<INode>(new ConstructorArgument("itemCode", type));
                        node.Location = location;

                        if (!(row["customFields"] is DBNull))
                        {
                            node.CustomFields = new FieldCollection((string)row["customFields"]);
                        }

                        break;
                }

                if (node != null)
                {
                    // Location is set again for every created node before placement, whatever
                    // branch built it.
                    node.Location = location;

                    if (!(row["IDLayer"] is DBNull) && !(row["IDLevel"] is DBNull))
                    {
                        AddNodeInLayerLevel(layers, node, (int)row["IDLayer"], (int)row["IDLevel"]);
                    }
                    else
                    {
                        AddNodeInLayerLevel(layers, node, null, null);
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Проверяется в перегруженном методе.")]
        private void AddNodeInLayerLevel(IEnumerable<ILayer> layers, INode node, int? layerIndex, int? layerLevelIndex)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // Both indices present means a file layer; LayerLevel's fallbacks apply, and a null
            // level leaves the node unplaced.
            if (layerIndex.HasValue && layerLevelIndex.HasValue)
            {
                ILayerLevel layerLevel = LayerLevel(layers, layerIndex.Value, layerLevelIndex.Value);
                if (layerLevel != null)
                {
                    layerLevel.AddVisualObject(node);
                }

                return;
            }

            // The fallback layer is made on first need and added to the scene at once, unlike file
            // layers, which PopulateScene adds at the end.
            if (_vanillaLayer == null)
            {
                _vanillaLayer = IoC.Default.Get<ILayer>();
                _vanillaLayer.DisplayName = "Позиции и надписи";
                _vanillaLayer.Color = Colors.Black;
                // Order index is one above the highest loaded layer, e.g. layers 0, 1 and 4 give
                // 5; with no layers DefaultIfEmpty(-1) gives 0.
                _vanillaLayer.OrderIndex = layers.Select(l => l.OrderIndex).DefaultIfEmpty(-1).Max() + 1;
                IoC.Scene.AddLayer(_vanillaLayer);
            }

            if (_vanillaLayer.CurrentLevel != null)
            {
                _vanillaLayer.CurrentLevel.AddVisualObject(node);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Null-значения не проверяются.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        private void LoadRibPositionLinks(IDictionary<int, IRib> ribs, List<INode> positions)
        {
            DataTable linkDataTable = _dataSet.Tables[PositionRibLinkTableName];
            if (linkDataTable == null)
            {
                return;
            }

            foreach (DataRow row in linkDataTable.Rows)
            {
                // IDPosition is a row index into positions; out-of-range indices and unknown rib
                // ids are skipped without error.
                int index = (int)row["IDPosition"];
                if (index >= 0 && index < positions.Count)
                {
                    INode position = positions.ElementAt(index);
                    var ribId = (int)row["IDRib"];

                    if (ribs.ContainsKey(ribId))
                    {
                        IRib rib = ribs[ribId];
                        // A null IsColored counts as true, so links default to colored.
                        bool colored = row["IsColored"] is DBNull || (bool)row["IsColored"];

                        PlanPositionProperties.AddPositionRibLink(position, rib, colored);
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Null-значения не проверяются.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        private void LoadPositionEscapeRibs(IDictionary<int, IRib> ribs, List<INode> positions)
        {
            DataTable linkDataTable = _dataSet.Tables[PositionScapeRibLinkTableName];
            if (linkDataTable == null)
            {
                return;
            }

            foreach (DataRow row in linkDataTable.Rows)
            {
                int index = (int)row["IDPosition"];
                if (index >= 0 && index < positions.Count)
                {
                    INode position = positions.ElementAt(index);
                    var ribId = (int)row["IDRib"];

                    if (ribs.ContainsKey(ribId))
                    {
                        IRib rib = ribs[ribId];
                        // EscapeType 1 means the escape starts from the position; any other value
                        // counts as not from it.
                        bool fromPosition = (int)row["EscapeType"] == 1;

                        PlanPositionProperties.AddPositionEscapeRibLink(position, rib, fromPosition);
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null-значения не проверяются.")]
        private void LoadViews()
        {
            DataTable table = _dataSet.Tables[ViewFrameTableName];
            if (table == null)
            {
                return;
            }

            foreach (DataRow row in table.Rows)
            {
                // Each row becomes a view frame with name, top-left corner and size; columns are
                // cast directly.
                IViewFrame viewFrame = IoC.Default.Get<IViewFrame>();
                viewFrame.Name = (string)row["Description"];
                viewFrame.TopLeftX = (double)row["x"];
                viewFrame.TopLeftY = (double)row["y"];
                viewFrame.Width = (double)row["width"];
                viewFrame.Height = (double)row["height"];

                IoC.Scene.AddViewFrame(viewFrame);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null-значения не проверяются.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)", Justification = "CurrentCulture используется сознательно.")]
        private string GeneratePositionLostDocumentName(INode position)
        {
            if (position == null)
            {
                throw new ArgumentNullException("position");
            }

            // Gives "Позиция №" plus the position's name, e.g. "Позиция №12"; without a name the
            // extension of the document id is used, and failing that nothing.
            return string.Format(
                "Позиция №{0}",
                (PlanPositionProperties.PositionName(position) ?? Path.GetExtension(position.DocumentId)) ?? "");
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Пропуск не существующих файлов позиций.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null-значения не проверяются.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Пропуск не существующих файлов позиций.")]
        private void LoadPositionsLostDocuments(IEnumerable<INode> positions)
        {
            if (positions == null)
            {
                throw new ArgumentNullException("positions");
            }

            // Ids listed in the Documents table, used to spot positions whose document has no
            // entry.
            var providerDocuments = Documents().ToList();
            List<Document> lostDocuments = new List<Document>();

            // Проверяем, что документы позиций существуют
            foreach (var position in positions)
            {
                // A position whose DocumentId is not among the listed ids gets a new entry named
                // by GeneratePositionLostDocumentName.
                if (!string.IsNullOrEmpty(position.DocumentId) &&
                    !providerDocuments.Any(d => d.Id == position.DocumentId))
                {
                    Document lostDocument = new Document(this, position.DocumentId, GeneratePositionLostDocumentName(position));
                    lostDocuments.Add(lostDocument);
                }
            }

            // Добавляем документы в список автогенерируемых документов
            if (string.IsNullOrEmpty(FileName))
            {
                return;
            }

            var table = _dataSet.Tables[DocumentTableName];
            if (table == null)
            {
                return;
            }

            foreach (Document document in lostDocuments)
            {
                var row = table.NewRow();
                row["internalFileName"] = document.Id;
                row["fileName"] = document.FileName;
                table.Rows.Add(row);
            }

            // This rewrites the plan file on disk during Load, with the added rows; it runs
            // whenever the file name and table exist, even when no rows were added.
            _dataSet.WriteXml(FileName);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null-значения не проверяются.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        private void LoadPositionLines(ICollection<INode> positions)
        {
            if (positions == null)
            {
                throw new ArgumentNullException("positions");
            }

            DataTable table = _dataSet.Tables[PositionLineTableName];
            if (table == null)
            {
                return;
            }

            // Position lines refer to positions by the same row index as the link tables.
            int count = positions.Count;

            foreach (DataRow row in table.Rows)
            {
                int index = (int)row["PositionID"];
                if (index >= 0 && index < count)
                {
                    INode position = positions.ElementAt(index);
                    var x = (double)row["OriginX"];
                    var y = (double)row["OriginY"];

                    // The stored origin is absolute, and the reference mark is kept relative to
                    // the position: a position at (100, 50) with origin (130, 40) gets a mark at
                    // (30, -10), and OriginZ is passed as its width.
                    Vector delta = new Point(x, y) - position.Location;
                    double width = (double)row["OriginZ"];

                    position.AddRefMark(new Point(delta.X, delta.Y), width);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Тихий пропуск несуществующих параметров настроек.")]
        private void LoadSettings()
        {
            DataTable settingsDataTable = _dataSet.Tables[SettingTableName];

            if (settingsDataTable == null)
            {
                return;
            }

            foreach (DataRow row in settingsDataTable.Rows)
            {
                var name = (string)row[SettingNameColumnName];
                var value = (string)row[SettingValueColumnName];

                // Empty values are skipped, so a handler never receives an empty string from this
                // loader.
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }

                // Every registered handler whose SettingName equals the row's name gets the value,
                // so several handlers may read one setting and names no handler claims are
                // ignored.
                foreach (ISettingsHandler handler in IoC.Default.GetAll<ISettingsHandler>())
                {
                    if (handler.SettingName == name)
                    {
                        handler.LoadSetting(value);
                    }
                }
            }
        }

        #region IDataProvider Members

        /// <summary>
        /// Empty body: the provider keeps only its in-memory DataSet between calls.
        /// </summary>
        public void CloseAllFiles()
        {
        }

        #endregion
    }
}
