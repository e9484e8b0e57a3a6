/*
 * Holds a ventilation schema as four ordered lists (layers, view frames, options and name-display
 * settings) and maps them to a schema element with one optional wrapper element per list. The Add
 * methods throw on null and skip an item the list already contains, and the Remove methods do
 * nothing for an item that isn't there. ReadXml fills the lists through these Add methods.
 * EndNodes, Ribs, Nodes and RibItems go through the layers and their levels and build new flat
 * lists for callers. ReadXml expects the wrapper sections in the order WriteXml writes them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
	// Dto-класс для сериализации данных схемы проветривания.
	internal class SchemaDto : DataTransferObject
	{
		#region Constants

		public const string XmlTag = "schema";
		public const string LayersTag = "layers";
		public const string ViewFramesTag = "viewFrames";
		public const string OptionsTag = "options";
		public const string NamesSettingsTag = "namesSettings";

		#endregion // Constants

		#region Fields

		/// <summary>
		/// Each list is handed out through an IEnumerable property, while the Add and Remove
		/// methods below make the changes and keep out duplicates as judged by List.Contains.
		/// </summary>
		private readonly List<LayerDto> _layers = new List<LayerDto>();
		private readonly List<ViewFrameDto> _viewFrames = new List<ViewFrameDto>();
		private readonly List<SchemaOptionDto> _options = new List<SchemaOptionDto>();
		private readonly List<SchemaNameSettingsDto> _namesSettings = new List<SchemaNameSettingsDto>();

		#endregion // Fields

		#region Properties

		// Коллекция слоёв схемы.
		public IEnumerable<LayerDto> Layers
		{
			get { return _layers; }
		}

		// Коллекция видовых рамок схемы.
		public IEnumerable<ViewFrameDto> ViewFrames
		{
			get { return _viewFrames; }
		}

		// Коллекция параметров схемы.
		public IEnumerable<SchemaOptionDto> Options
		{
			get { return _options; }
		}

		// Коллекция настроек индикации номеров выработок схемы.
		public IEnumerable<SchemaNameSettingsDto> NamesSettings
		{
			get { return _namesSettings; }
		}

		#endregion // Properties

		#region Methods

		// Добавляет слой в коллекцию.
		public void AddLayer(LayerDto layer)
		{
			if (layer == null)
			{
				throw new ArgumentNullException("layer");
			}
			// List.Contains compares with the item type's Equals, so the same instance added twice
			// is stored once.
			if (!_layers.Contains(layer))
			{
				_layers.Add(layer);
			}
		}

		// Удаляет слой из коллекции.
		public void RemoveLayer(LayerDto layer)
		{
			if (layer == null)
			{
				throw new ArgumentNullException("layer");
			}
			// Removing an item that is not in the list does nothing and raises no error.
			if (_layers.Contains(layer))
			{
				_layers.Remove(layer);
			}
		}

		// Добавляет видовую рамку в коллекцию.
		public void AddViewFrame(ViewFrameDto viewFrame)
		{
			if (viewFrame == null)
			{
				throw new ArgumentNullException("viewFrame");
			}
			if (!_viewFrames.Contains(viewFrame))
			{
				_viewFrames.Add(viewFrame);
			}
		}

		// Удаляет видовую рамку из коллекции.
		public void RemoveViewFrame(ViewFrameDto viewFrame)
		{
			if (viewFrame == null)
			{
				throw new ArgumentNullException("viewFrame");
			}
			if (_viewFrames.Contains(viewFrame))
			{
				_viewFrames.Remove(viewFrame);
			}
		}

		// Добавляет параметр в коллекцию.
		public void AddOption(SchemaOptionDto option)
		{
			if (option == null)
			{
				throw new ArgumentNullException("option");
			}
			if (!_options.Contains(option))
			{
				_options.Add(option);
			}
		}

		// Удаляет параметр из коллекции.
		public void RemoveOption(SchemaOptionDto option)
		{
			if (option == null)
			{
				throw new ArgumentNullException("option");
			}
			if (_options.Contains(option))
			{
				_options.Remove(option);
			}
		}

		// Добавляет настройку отображения номеров в коллекцию.
		public void AddNameSettings(SchemaNameSettingsDto settings)
		{
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}
			if (!_namesSettings.Contains(settings))
			{
				_namesSettings.Add(settings);
			}
		}

		// Удаляет настройку отображения номеров из коллекции.
		public void RemoveNameSettings(SchemaNameSettingsDto settings)
		{
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}
			if (_namesSettings.Contains(settings))
			{
				_namesSettings.Remove(settings);
			}
		}

		// Рекурсивно добавляет в коллекцию оболочку всех узлов примыкания струй в схеме проветривания и возвращает её.
		public IList<RibEndNodeDto> EndNodes()
		{
			// Builds a new list on every call, ordered by layer and then by level within each
			// layer. Adding to or removing from the returned list leaves the schema's own
			// collections unchanged.
			var nodes = new List<RibEndNodeDto>();
			foreach (var layer in Layers)
			{
				foreach (var level in layer.Levels)
				{
					nodes.AddRange(level.RibEndNodes);
				}
			}
			return nodes;
		}

		// Рекурсивно добавляет в коллекцию оболочку всех струй в схеме проветривания и возвращает её.
		public IList<RibDto> Ribs()
		{
			var ribs = new List<RibDto>();
			foreach (var layer in Layers)
			{
				foreach (var level in layer.Levels)
				{
					ribs.AddRange(level.Ribs);
				}
			}
			return ribs;
		}

		// Рекурсивно добавляет в коллекцию оболочку всех узлов в схеме проветривания и возвращает её.
		public IList<NodeDto> Nodes()
		{
			var nodes = new List<NodeDto>();
			foreach (var layer in Layers)
			{
				foreach (var level in layer.Levels)
				{
					nodes.AddRange(level.Nodes);
				}
			}
			return nodes;
		}

		// Рекурсивно добавляет в коллекцию оболочку всех вершин струй в схеме проветривания и возвращает её.
		public IList<RibItemDto> RibItems()
		{
			var ribItems = new List<RibItemDto>();
			// Reuses Ribs(), so the items come rib by rib in the same layer-then-level order, and
			// the result is empty when there are no layers.
			var ribs = Ribs();
			for (var i = 0; i < ribs.Count; i++)
			{
				var rib = ribs[i];
				ribItems.AddRange(rib.RibItems);
			}
			return ribItems;
		}

		// Переводит данные объекта из Xml в память.
		public override void ReadXml(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			// Clearing first makes ReadXml replace the schema's contents and not append to what an
			// earlier read or Add left behind.
			_layers.Clear();
			_viewFrames.Clear();
			_options.Clear();
			_namesSettings.Clear();

			XmlHelper.ReadXmlTag(reader, null, () =>
				{
					// The four sections are optional but are checked in a fixed order: layers,
					// viewFrames, options, namesSettings. A section placed ahead of one that comes
					// before it in this order is not matched by these checks.
					if (reader.LocalName == SchemaDto.LayersTag)
					{
						XmlHelper.ReadXmlTag(reader, null, () =>
							{
								// Loops while the reader sits on a layer element, so
								// LayerDto.ReadXml has to move past the element it read or this
								// loop would not end.
								while (reader.LocalName == LayerDto.XmlTag)
								{
									var layer = new LayerDto();
									layer.ReadXml(reader);
									AddLayer(layer);
								}
							});
					}
					// MoveToContent skips whitespace and comments between sections, so the
					// LocalName test sees the next element.
					reader.MoveToContent();
					if (reader.LocalName == SchemaDto.ViewFramesTag)
					{
						XmlHelper.ReadXmlTag(reader, null, () =>
							{
								while (reader.LocalName == ViewFrameDto.XmlTag)
								{
									var viewFrame = new ViewFrameDto();
									viewFrame.ReadXml(reader);
									AddViewFrame(viewFrame);
								}
							});
					}
					reader.MoveToContent();
					if (reader.LocalName == SchemaDto.OptionsTag)
					{
						XmlHelper.ReadXmlTag(reader, null, () =>
							{
								while (reader.LocalName == SchemaOptionDto.XmlTag)
								{
									var option = new SchemaOptionDto();
									option.ReadXml(reader);
									AddOption(option);
								}
							});
					}
					reader.MoveToContent();
					if (reader.LocalName == SchemaDto.NamesSettingsTag)
					{
						XmlHelper.ReadXmlTag(reader, null, () =>
							{
								while (reader.LocalName == SchemaNameSettingsDto.XmlTag)
								{
									var settings = new SchemaNameSettingsDto();
									settings.ReadXml(reader);
									AddNameSettings(settings);
								}
							});
					}
				});
		}

		// Переводит данные объекта из памяти в Xml.
		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			XmlHelper.WriteXmlTag(writer, SchemaDto.XmlTag,
				() =>
					{
						// Each wrapper is written only when its list has items, so an empty schema
						// produces a bare schema element. The sections go out in the order ReadXml
						// checks for them, and ReadXml accepts any wrapper being absent.
						if (_layers.Count > 0)
						{
							XmlHelper.WriteXmlTag(writer, SchemaDto.LayersTag,
								() =>
									{
										foreach (var layer in _layers)
										{
											layer.WriteXml(writer);
										}
									});
						}
						if (_viewFrames.Count > 0)
						{
							XmlHelper.WriteXmlTag(writer, SchemaDto.ViewFramesTag,
								() =>
									{
										foreach (var viewFrame in _viewFrames)
										{
											viewFrame.WriteXml(writer);
										}
									});
						}
						if (_options.Count > 0)
						{
							XmlHelper.WriteXmlTag(writer, SchemaDto.OptionsTag,
								() =>
									{
										foreach (var option in _options)
										{
											option.WriteXml(writer);
										}
									});
						}
						if (_namesSettings.Count > 0)
						{
							XmlHelper.WriteXmlTag(writer, SchemaDto.NamesSettingsTag,
								() =>
									{
										foreach (var settings in _namesSettings)
										{
											settings.WriteXml(writer);
										}
									});
						}
					});
		}

		#endregion // Methods
	}
}
