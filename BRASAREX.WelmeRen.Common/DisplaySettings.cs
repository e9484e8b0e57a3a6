using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	///     Представляет настройки вида приложения.
	/// </summary>
	public class DisplaySettings : IXmlSerializable
	{
		/// <summary>
		///     Имя общего узла настроек.
		/// </summary>
		public const string XmlNode = "settings";
		/// <summary>
		///     Имя атрибута заголовока набора настроек.
		/// </summary>
		public const string TitleAttribute = "title";
		/// <summary>
		///     Имя секции списка обучающих режимов приложения.
		/// </summary>
		public const string ModeListNode = "displayModes";
		/// <summary>
		///     Имя секции обучающего режима приложения.
		/// </summary>
		public const string DisplayModeNode = "displayMode";
		///  <summary>
		/// 		Имя атрибута обучающего режима приложения.
		///  </summary>
		public const string ModeIdAttribute = "id";
		/// <summary>
		/// 		Имя атрибута признака включения обучающего режима приложения.
		///  </summary>
		public const string ModeIsEnabledAttribute = "enabled";
		/// <summary>
		///     Имя секции списка индикаторов объектов.
		/// </summary>
		public const string IndicatorsListNode = "indicators";
		/// <summary>
		/// 		Имя секции индикатора объекта.
		/// </summary>
		public const string IndicatorNode = "indicator";
		/// <summary>
		/// 		Имя атрибута индикатора объекта.
		/// </summary>
		public const string IndicatorIdAttribute = "id";
		/// <summary>
		/// 		Имя атрибута идентификатора объекта.
		/// </summary>
		public const string IndicatorObjectIdAttribute = "objectId";
		/// <summary>
		///     Имя секции списка слоёв.
		/// </summary>
		public const string LayersListNode = "layers";
		/// <summary>
		/// 		Имя секции слоя.
		/// </summary>
		public const string LayerNode = "layer";
		/// <summary>
		/// 		Имя атрибута слоя.
		/// </summary>
		public const string LayerIdAttribute = "id";
		/// <summary>
		/// 		Имя атрибута видимости слоя.
		/// </summary>
		public const string LayerIsVisibleAttribute = "isVisible";
		/// <summary>
		///     Имя секции дополнительных настроек.
		/// </summary>
		private const string AdvancedSettingsNode = "advancedSettings";
		/// <summary>
		///     Имя секции настроек проекции.
		/// </summary>
		private const string ProjectionSettingsNode = "projectionSettings";
		/// <summary>
		///     Имя секции настройки проекции.
		/// </summary>
		private const string SettingNode = "setting";
		/// <summary>
		///     Имя атрибута ключа настройки проекции.
		/// </summary>
		private const string KeyAttribute = "key";
		/// <summary>
		///     Имя атрибута значения настройки проекции.
		/// </summary>
		private const string ValueAttribute = "value";
		/// <summary>
		///     Имя параметра проекции: тип проекции.
		/// </summary>
		private const string ProjectionType = "ProjectionType";
		/// <summary>
		///     Имя параметра проекции: радиальный угол проекции.
		/// </summary>
		private const string GroundRotationAngle = "GroundRotationAngle";
		/// <summary>
		///     Имя параметра проекции: угол поворота объекта относительно оси OY.
		/// </summary>
		private const string OyAngle = "OYAngle";
		/// <summary>
		///     Имя параметра проекции: искажения в направлении оси OY.
		/// </summary>
		private const string OyDistortion = "OYDistortion";
		/// <summary>
		///     Имя параметра проекции: угол наклона объекта.
		/// </summary>
		private const string OverheadAngle = "OverheadAngle";
		/// <summary>
		///     Имя параметра проекции: искажения в направлении оси OZ.
		/// </summary>
		private const string OzDistortion = "OZDistortion";

		/// <summary>
		///     Возвращает или задаёт наименование настроек.
		/// </summary>
		public string Title
		{
			// Never null: the field starts empty and the setter ignores null.
			get { return _title; }
			set
			{
				if (value == null) return;
				_title = value;
			}
		}

		private string _title = "";

		/// <summary>
		/// 		Словарь сигнатур обучающих режимов приложения.
		/// </summary>
		private readonly Dictionary<Guid, bool> _displayModes = new Dictionary<Guid, bool>();

		/// <summary>
		///     Очищает настройки.
		/// </summary>
		private void Clear()
		{
			_displayModes.Clear();
			_objectIndicators.Clear();
			_layers.Clear();
			_advancedSettings.Clear();
		}

		#region Save current settings

		/// <summary>
		///     Сохраняет текущие настройки вида.
		/// </summary>
		public void SaveCurrent()
		{
			// Clears first so objects, modes and layers absent from the scene now do not linger
			// from a previous save or load.
			Clear();
			SaveDisplayModes();
			SaveObjectIndicators();
			SaveLayers();
			SaveAdvancedSettings();
		}

		/// <summary>
		/// 		Сохраняет настройки обучающих режимов приложения.
		/// </summary>
		private void SaveDisplayModes()
		{
			// Only modes shown in the UI are captured; hidden modes are neither saved nor touched
			// by Apply.
			foreach (var displayMode in IoC.Scene.DisplayModes.Where(m => m.IsUIVisible))
				RegisterDisplayMode(displayMode.Id, displayMode.IsEnabled);
		}

		/// <summary>
		/// 		Сохраняет настройки индикаторов объектов.
		/// </summary>
		private void SaveObjectIndicators()
		{
			var visualObjectsWithIndicators = IoC.Scene.AllObjects().OfType<IVisualObjectWithIndicators>().ToList();
			for (int i = 0; i < visualObjectsWithIndicators.Count; i++)
			{
				var visualObjectWithIndicators = visualObjectsWithIndicators[i];
				var displayedIndicators = visualObjectWithIndicators.DisplayedIndicators().ToList();
				for (int j = 0; j < displayedIndicators.Count; j++)
				{
					var indicator = displayedIndicators[j];
					RegisterObjectIndicator(visualObjectWithIndicators.Id, indicator.Id);
				}
			}
		}

		/// <summary>
		///     Регистрирует индикатор активности объекта.
		/// </summary>
		internal void RegisterObjectIndicator(Guid visualObjectId, Guid indicatorId)
		{
			// One list per object; a repeated indicator id is appended again, not de-duplicated.
			if (!_objectIndicators.ContainsKey(visualObjectId))
				_objectIndicators.Add(visualObjectId, new List<Guid>());
			_objectIndicators[visualObjectId].Add(indicatorId);
		}

		/// <summary>
		///     Возвращает признак наличия индикатора активности у объекта.
		/// </summary>
		internal bool HasObjectIndicator(Guid visualObjectId, Guid indicatorId)
		{
			if (!_objectIndicators.ContainsKey(visualObjectId)) return false;
			return _objectIndicators[visualObjectId].Contains(indicatorId);
		}

		/// <summary>
		///     Возвращает количество объектов с индикаторами активности.
		/// </summary>
		internal int ObjectsWithIndicatorsCount
		{
			get { return _objectIndicators.Count; }
		}

		/// <summary>
		/// 		Словарь идентификаторов объектов с индикаторами активности.
		/// </summary>
		private readonly Dictionary<Guid, List<Guid>> _objectIndicators = new Dictionary<Guid, List<Guid>>();

		/// <summary>
		/// 		Словарь видимости слоёв.
		/// </summary>
		private readonly Dictionary<Guid, bool> _layers = new Dictionary<Guid, bool>();

		/// <summary>
		/// 		Сохраняет настройки слоёв.
		/// </summary>
		private void SaveLayers()
		{
			// Redundant after Clear in SaveCurrent, but keeps SaveLayers correct when called on
			// its own.
			_layers.Clear();
			var layers = IoC.Scene.Layers.ToList();
			for (int i = 0; i < layers.Count; i++)
			{
				var layer = layers[i];
				RegisterLayer(layer.Id, layer.IsVisibleOnSchema);
			}
		}

		/// <summary>
		/// 		Регистрирует слой.
		/// </summary>
		internal void RegisterLayer(Guid layerId, bool isVisible)
		{
			if (!_layers.ContainsKey(layerId))
			{
				// A later registration of the same layer overwrites the earlier visibility.
				_layers.Add(layerId, isVisible);
				return;
			}

			_layers[layerId] = isVisible;
		}

		/// <summary>
		/// 		Возвращает флаг видимости слоя.
		/// </summary>
		internal bool LayerIsVisible(Guid layerId)
		{
			// An unregistered layer counts as visible, so saved settings only hide layers they
			// name.
			return !_layers.ContainsKey(layerId) || _layers[layerId];
		}

		/// <summary>
		/// 		Возвращает количество зарегистрированных слоёв.
		/// </summary>
		internal int LayersCount
		{
			get { return _layers.Count; }
		}

		/// <summary>
		/// 		Сохраняет дополнительные настройки.
		/// </summary>
		private void SaveAdvancedSettings()
		{
			// Replaces the whole projection group; other advanced groups, if any, are kept.
			_advancedSettings[ProjectionSettingsNode] = GetProjectionSettings();
		}

		/// <summary>
		/// 		Возвращает настройки проекции.
		/// </summary>
		private static Dictionary<string, string> GetProjectionSettings()
		{
			// Encoded as "1" for oblique and "0" for every other type; ApplyProjectionSettings
			// decodes with the same mapping, so any third type reads back as type 0.
			var projectionType = IoC.Geolocation.ProjectionType == ProjectionTypes.Oblique ? 1 : 0;
			var groundRotationAngle = IoC.Geolocation.GroundRotationAngle;
			var oyAngle = IoC.Geolocation.OYAngle;
			var oyDistortion = IoC.Geolocation.OYDistortion;
			var overheadAngle = IoC.Geolocation.OverheadAngle;
			var ozDistortion = IoC.Geolocation.OZDistortion;
			return new Dictionary<string, string>
			{
				{ ProjectionType, projectionType.ToString(CultureInfo.InvariantCulture) },
				{ GroundRotationAngle, groundRotationAngle.ToString(CultureInfo.InvariantCulture) },
				{ OyAngle, oyAngle.ToString(CultureInfo.InvariantCulture) },
				{ OyDistortion, oyDistortion.ToString(CultureInfo.InvariantCulture) },
				{ OverheadAngle, overheadAngle.ToString(CultureInfo.InvariantCulture) },
				{ OzDistortion, ozDistortion.ToString(CultureInfo.InvariantCulture) }
			};
		}

		#endregion

		#region Apply settings

		/// <summary>
		///     Применяет настройки вида приложения.
		/// </summary>
		public void Apply()
		{
			// All steps run inside one postponed refresh so the scene redraws once instead of
			// after each change.
			IoC.Scene.PostponeRefresh(() =>
			{
				ApplyDisplayModes();
				ApplyObjectIndicators();
				ApplyLayers();
				ApplyAdvancedSettings();
			});
		}

		/// <summary>
		/// 		Применяет настройки обучающих режимов приложения.
		/// </summary>
		private void ApplyDisplayModes()
		{
			foreach (var displayModeItem in _displayModes)
				if (displayModeItem.Value) IoC.Scene.EnableDisplayMode(displayModeItem.Key);
				else IoC.Scene.DisableDisplayMode(displayModeItem.Key);
		}

		/// <summary>
		/// 		Применяет настройки индикаторов объектов.
		/// </summary>
		private void ApplyObjectIndicators()
		{
			var visualObjectsWithIndicators = IoC.Scene.AllObjects().OfType<IVisualObjectWithIndicators>().ToList();
			// Starts with every saved object id; ids seen in the scene are removed below, leaving
			// those of objects no longer present.
			var indicativeObjectIds = new HashSet<Guid>(_objectIndicators.Keys);
			for (int i = 0; i < visualObjectsWithIndicators.Count; i++)
			{
				var visualObjectWithIndicators = visualObjectsWithIndicators[i];
				
				// Indicators are cleared on every indicator-capable object, so an object with no
				// saved entry ends up with none shown.
				ObjectWithIndicators.ClearIndicators(visualObjectWithIndicators);
				if (indicativeObjectIds.Contains(visualObjectWithIndicators.Id)) indicativeObjectIds.Remove(visualObjectWithIndicators.Id);
				if (!_objectIndicators.ContainsKey(visualObjectWithIndicators.Id)) continue;

				var indicators = _objectIndicators[visualObjectWithIndicators.Id];
				for (int indicatorIndex = 0; indicatorIndex < indicators.Count; indicatorIndex++)
				{
					var indicatorId = indicators[indicatorIndex];
					ObjectWithIndicators.SetHasIndicator(visualObjectWithIndicators, indicatorId, true);
				}
			}

			var nonIndicativeObjectIds = indicativeObjectIds.ToList();
			// Entries for objects not in the scene are dropped so a later save does not keep them.
			for (int i = 0; i < nonIndicativeObjectIds.Count; i++) _objectIndicators.Remove(nonIndicativeObjectIds[i]);
		}

		/// <summary>
		/// 		Применяет настройки слоёв.
		/// </summary>
		private void ApplyLayers()
		{
			var layerIds = new HashSet<Guid>(_layers.Keys);
			var layers = IoC.Scene.Layers.ToList();
			for (int i = 0; i < layers.Count; i++)
			{
				var layer = layers[i];
				// Same pruning as for indicators: remaining ids belong to layers no longer in the
				// scene.
				if (layerIds.Contains(layer.Id)) layerIds.Remove(layer.Id);
				// Layers without a saved entry become visible, per LayerIsVisible.
				layer.IsVisibleOnSchema = LayerIsVisible(layer.Id);
				IoC.Scene.RaiseVisualObjectChanged(layer);
			}
			
			var nonLayerIds = layerIds.ToList();
			for (int i = 0; i < nonLayerIds.Count; i++) _layers.Remove(nonLayerIds[i]);
		}

		/// <summary>
		/// 		Применяет дополнительные настройки.
		/// </summary>
		private void ApplyAdvancedSettings()
		{
			// The field is readonly and initialised, so this check never returns early; an empty
			// dictionary passes through.
			if (_advancedSettings == null) return;

			ApplyProjectionSettings();
		}

		/// <summary>
		/// 		Применяет настройки проекции.
		/// </summary>
		private void ApplyProjectionSettings()
		{
			// Projection is applied only when the display option enables it; saved values are kept
			// either way.
			if (!DisplayOptions.Default.UseProjectionForDisplay || !_advancedSettings.ContainsKey(ProjectionSettingsNode)) return;
			var projectionSettings = _advancedSettings[ProjectionSettingsNode];
			if (projectionSettings == null) return;
			// Each key is looked up directly, so a saved group missing any of the six keys throws
			// KeyNotFoundException; a malformed number throws in double.Parse.
			var projectionType = (ProjectionTypes)(projectionSettings[ProjectionType] == "1" ? 1 : 0);
			var groundRotationAngle = double.Parse(projectionSettings[GroundRotationAngle], CultureInfo.InvariantCulture);
			var oyAngle = double.Parse(projectionSettings[OyAngle], CultureInfo.InvariantCulture);
			var oyDistortion = double.Parse(projectionSettings[OyDistortion], CultureInfo.InvariantCulture);
			var overheadAngle = double.Parse(projectionSettings[OverheadAngle], CultureInfo.InvariantCulture);
			var ozDistortion = double.Parse(projectionSettings[OzDistortion], CultureInfo.InvariantCulture);
			// The values go out as a message; this method only refreshes the scene after sending.
			IoC.MessageMediator.Send(new ApplyProjectionSettingsMessage(projectionType, groundRotationAngle, oyAngle, oyDistortion, overheadAngle, ozDistortion));
			// Explicit refresh as well as the one from Apply's postponed block.
			IoC.Scene.Refresh();
		}

		#endregion

		#region Registration methods

		/// <summary>
		/// 		Регистрирует обучающий режим.
		/// </summary>
		internal void RegisterDisplayMode(Guid modeId, bool isEnabled)
		{
			// A repeated mode id keeps the last value.
			if (!_displayModes.ContainsKey(modeId))
				_displayModes.Add(modeId, isEnabled);
			else _displayModes[modeId] = isEnabled;
		}

		/// <summary>
		/// 		Возвращает флаг того, включён ли обучающий режим.
		/// </summary>
		internal bool HasDisplayModeEnabled(Guid modeId)
		{
			// Unlike layers, an unregistered mode counts as disabled.
			return _displayModes.ContainsKey(modeId) && _displayModes[modeId];
		}

		#endregion

		#region IXmlSerializable members

		/// <summary>
		///     Загружает настройки из XML-представления.
		/// </summary>
		/// <param name="reader"></param>
		public void ReadXml(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			// Reading replaces all current settings rather than merging into them.
			Clear();

			// Настройки
			XmlHelper.ReadXmlTag(reader,
				() =>
				{
					// A missing title attribute keeps the current title instead of setting it to
					// null.
					Title = XmlHelper.ReadStringAttribute(reader, TitleAttribute, false) ?? Title;
				},
				() =>
				{
					// Обучающие режимы
					if (reader.LocalName == ModeListNode)
					{
						XmlHelper.ReadXmlTag(reader, null, () =>
						{
							// Loops while the reader sits on a mode element; the inner tag read is
							// relied on to advance the reader, otherwise this would not end.
							while (reader.LocalName == DisplayModeNode)
							{
								XmlHelper.ReadXmlTag(reader, () =>
								{
									// A missing id falls back to Guid.Empty, so such entries all
									// collapse into one key.
									var guid = XmlHelper.ReadGuidAttribute(reader, ModeIdAttribute, true).GetValueOrDefault();
									// A missing enabled flag reads as false.
									var isEnabled = XmlHelper.ReadBoolAttribute(reader, ModeIsEnabledAttribute, false).GetValueOrDefault();
									RegisterDisplayMode(guid, isEnabled);
								}, null);
							}
						});
					}

					// Индикаторы активности объектов
					if (reader.LocalName == IndicatorsListNode)
					{
						XmlHelper.ReadXmlTag(reader, null, () =>
						{
							while (reader.LocalName == IndicatorNode)
							{
								XmlHelper.ReadXmlTag(reader, () =>
								{
									var guid = XmlHelper.ReadGuidAttribute(reader, IndicatorIdAttribute, true).GetValueOrDefault();
									var objGuid = XmlHelper.ReadGuidAttribute(reader, IndicatorObjectIdAttribute, true).GetValueOrDefault();
									// Argument order is object then indicator, the reverse of the
									// XML attribute order.
									RegisterObjectIndicator(objGuid, guid);
								}, null);
							}
						});
					}

					// Слои
					if (reader.LocalName == LayersListNode)
					{
						XmlHelper.ReadXmlTag(reader, null, () =>
						{
							while (reader.LocalName == LayerNode)
							{
								XmlHelper.ReadXmlTag(reader, () =>
								{
									var layerId = XmlHelper.ReadGuidAttribute(reader, LayerIdAttribute, true).GetValueOrDefault();
									// A missing visibility flag reads as false, so the layer is
									// hidden, unlike an unregistered layer which shows.
									var isVisible = XmlHelper.ReadBoolAttribute(reader, LayerIsVisibleAttribute, true).GetValueOrDefault();
									RegisterLayer(layerId, isVisible);
								}, null);
							}
						});
					}

					// Дополнительные настройки
					if (reader.LocalName == AdvancedSettingsNode)
					{
						XmlHelper.ReadXmlTag(reader, null, () =>
						{
							// Настройки проекции
							if (reader.LocalName == ProjectionSettingsNode)
							{
								XmlHelper.ReadXmlTag(reader, null, () =>
								{
									var settings = new Dictionary<string, string>();
									while (reader.LocalName == SettingNode)
									{
										XmlHelper.ReadXmlTag(reader, () =>
										{
											// Dictionary.Add throws on a repeated key within one
											// projection group.
											settings.Add(
												XmlHelper.ReadStringAttribute(reader, KeyAttribute, true),
												XmlHelper.ReadStringAttribute(reader, ValueAttribute, true));
										}, null);
									}
									// Stored even when empty; ApplyProjectionSettings would then
									// throw on the first key lookup.
									_advancedSettings[ProjectionSettingsNode] = settings;
								});
							}
						});
					}
				});
		}

		/// <summary>
		/// 		Словарь дополнительных настроек.
		/// </summary>
		private readonly Dictionary<string, Dictionary<string, string>> _advancedSettings = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>
		///     Сохраняет настройки в XML-представление.
		/// </summary>
		/// <param name="writer"></param>
		public void WriteXml(XmlWriter writer)
		{
			if (writer == null) throw new ArgumentNullException("writer");

			// Настройки
			XmlHelper.WriteXmlTag(writer, XmlNode, () =>
			{
				// The title attribute is always written, even when empty.
				writer.WriteAttributeString(TitleAttribute, Title ?? "");
				// Обучающие режимы
				if (_displayModes.Any())
				{
					XmlHelper.WriteXmlTag(writer, ModeListNode, () =>
					{
						foreach (var tuple in _displayModes)
						{
							XmlHelper.WriteXmlTag(writer, DisplayModeNode, () =>
							{
								writer.WriteAttributeString(ModeIdAttribute, tuple.Key.ToString());
								writer.WriteAttributeString(ModeIsEnabledAttribute, tuple.Value.ToString());
							});
						}
					});
				}

				// Индикаторы активности объектов
				if (_objectIndicators.Any())
				{
					// Flattened to one element per object and indicator pair; ReadXml regroups
					// them by object id.
					XmlHelper.WriteXmlTag(writer, IndicatorsListNode, () =>
					{
						var objectIds = _objectIndicators.Keys.ToList();
						for (int i = 0; i < objectIds.Count; i++)
						{
							var objectId = objectIds[i];
							var indicatorIds = _objectIndicators[objectId];
							for (int j = 0; j < indicatorIds.Count; j++)
							{
								var indicatorId = indicatorIds[j];
								XmlHelper.WriteXmlTag(writer, IndicatorNode, () =>
								{
									writer.WriteAttributeString(IndicatorIdAttribute, indicatorId.ToString());
									writer.WriteAttributeString(IndicatorObjectIdAttribute, objectId.ToString());
								});
							}
						}
					});
				}

				// Слои
				if (_layers.Any())
				{
					XmlHelper.WriteXmlTag(writer, LayersListNode, () =>
					{
						var layerIds = _layers.Keys.ToList();
						for (int i = 0; i < layerIds.Count; i++)
						{
							var layerId = layerIds[i];
							XmlHelper.WriteXmlTag(writer, LayerNode, () =>
							{
								writer.WriteAttributeString(LayerIdAttribute, layerId.ToString());
								writer.WriteAttributeString(LayerIsVisibleAttribute, LayerIsVisible(layerId).ToString());
							});
						}
					});
				}

				// Дополнительные настройки
				if (_advancedSettings.Any())
				{
					XmlHelper.WriteXmlTag(writer, AdvancedSettingsNode, () =>
					{
						// Настройки проекции
						foreach (var settingsKeyNode in _advancedSettings) XmlHelper.WriteXmlTag(writer, settingsKeyNode.Key, () =>
						{
							foreach (var settings in settingsKeyNode.Value) XmlHelper.WriteXmlTag(writer, SettingNode, () =>
							{
								writer.WriteAttributeString(KeyAttribute, settings.Key);
								writer.WriteAttributeString(ValueAttribute, settings.Value);
							});
						});
					});
				}
			});
		}

		/// <summary>
		///     Returns an System.Xml.Schema.XmlSchema that describes the XML representation
		///     of the object that is produced by the
		///     System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)
		///     method and consumed by the
		///     System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)
		///     method.
		/// </summary>
		/// <returns>
		///     An System.Xml.Schema.XmlSchema that describes the XML representation of
		///     the object that is produced by the
		///     System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)
		///     method and consumed by the
		///     System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)
		///     method.
		/// </returns>
		public XmlSchema GetSchema()
		{
			// No schema is provided; returning null is what IXmlSerializable expects of
			// implementers.
			return null;
		}

		#endregion
	}
}
