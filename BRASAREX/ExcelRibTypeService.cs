/*
 * Keeps an in-memory catalogue of three kinds of items keyed by Guid: cross-section types, surface
 * types and rib types. It saves and loads them as one XML document. A rib type may refer by id to
 * a cross-section type and a surface type, and AddRibType stores it only when those items are
 * already registered, so they must be added before the rib types that use them. ReadXml and
 * WriteXml keep that order (cross sections, then surfaces, then ribs), so a saved catalogue
 * reloads without losing rib types.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BRASAREX
{
	// Объект для управления элементарными поперечными сечениями 
	public class ExcelRibTypeService : BRASAREX.WelmeRen.Common.DataDocumentService
	{
		#region Поля, Константы и Статические методы

		/// <summary>
		/// Shared instance held in a mutable public static field; every caller that goes through
		/// Default works on the same three dictionaries.
		/// </summary>
		public static ExcelRibTypeService Default = new ExcelRibTypeService();

		/// <summary>
		/// Name of the root element that WriteXml wraps the catalogue in; ReadXml passes null
		/// instead of this name and checks only the names of the child sections.
		/// </summary>
		public const string XmlTag = @"ribTypesCatalog";
		public const string RibTypesTag = @"ribTypes";
		public const string CrossSectionTypesTag = @"crossSectionTypes";
		public const string SurfaceTypesTag = @"surfaceTypes";

		#endregion

		#region .Ctor.

		public ExcelRibTypeService()
		{ }

		#endregion

		#region Свойства

		public override string DocumentName
		{
			get { return @"RibTypeService.DataDocument"; }
		}

		protected override bool UseCompression
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the dictionary's live value collection, not a copy, so adding or removing items
		/// while a caller enumerates it makes that enumeration throw.
		/// </summary>
		public IEnumerable<ExcelCrossSectionType> CrossSectionTypes
		{
			get { return _crossSectionTypes.Values; }
		}

		public IEnumerable<ExcelRibType> RibTypes
		{
			get { return _ribTypes.Values; }
		}

		#endregion

		/// <summary>
		/// Registers a cross-section type under its Id. An item whose Id is already present is
		/// ignored without error, so the first one registered stays.
		/// </summary>
		public void AddCrossSectionType(ExcelCrossSectionType crossSectionType)
		{
			if (crossSectionType == null)
				throw new ArgumentNullException("crossSectionType");

			if (_crossSectionTypes.ContainsKey(crossSectionType.Id))
				return;

			_crossSectionTypes.Add(crossSectionType.Id, crossSectionType);
		}

		/// <summary>
		/// Returns null rather than throwing for an unknown id; AddRibType relies on that null to
		/// reject rib types with dangling references.
		/// </summary>
		public ExcelCrossSectionType FindCrossSectionType(Guid crossSectionTypeId)
		{
			return _crossSectionTypes.ContainsKey(crossSectionTypeId) ? _crossSectionTypes[crossSectionTypeId] : null;
		}

		/// <summary>
		/// Rejects silently in three cases: the rib type names an unregistered cross-section type,
		/// names an unregistered surface type, or has an Id already present. A null reference id
		/// counts as no reference and passes. For example, a rib type whose SurfaceTypeId was never
		/// passed to AddSurfaceType is not stored, and FindRibType for its Id still returns null.
		/// </summary>
		public void AddRibType(ExcelRibType ribType)
		{
			if (ribType == null)
				throw new ArgumentNullException("ribType");

			if (ribType.CrossSectionTypeId.HasValue && (FindCrossSectionType(ribType.CrossSectionTypeId.Value) == null))
				return;

			if (ribType.SurfaceTypeId.HasValue && (FindSurfaceType(ribType.SurfaceTypeId.Value) == null))
				return;

			if (_ribTypes.ContainsKey(ribType.Id))
				return;

			_ribTypes.Add(ribType.Id, ribType);
		}


		public ExcelRibType FindRibType(Guid ribTypeId)
		{
			return _ribTypes.ContainsKey(ribTypeId) ? _ribTypes[ribTypeId] : null;
		}

		/// <summary>
		/// An unknown id is ignored, with no exception.
		/// </summary>
		public void RemoveRibType(Guid ribTypeId)
		{
			if (_ribTypes.ContainsKey(ribTypeId))
				_ribTypes.Remove(ribTypeId);
		}

		/// <summary>
		/// Same duplicate rule as AddCrossSectionType: the first item with a given Id wins.
		/// </summary>
		public void AddSurfaceType(ExcelSurfaceType surfaceType)
		{
			if (surfaceType == null)
				throw new ArgumentNullException("surfaceType");

			if (_surfaceTypes.ContainsKey(surfaceType.Id))
				return;

			_surfaceTypes.Add(surfaceType.Id, surfaceType);
		}


		public ExcelSurfaceType FindSurfaceType(Guid surfaceTypeId)
		{
			return _surfaceTypes.ContainsKey(surfaceTypeId) ? _surfaceTypes[surfaceTypeId] : null;
		}

		/// <summary>
		/// The loop that clears references runs even when the id was not in the dictionary.
		/// Comparing a null SurfaceTypeId with a Guid is never true, so rib types without a surface
		/// are left unchanged.
		/// </summary>
		public void RemoveSurfaceType(Guid surfaceTypeId)
		{
			if (_surfaceTypes.ContainsKey(surfaceTypeId))
				_surfaceTypes.Remove(surfaceTypeId);

            // Очищаем ссылки на удаленный ресурс
            foreach (ExcelRibType el in _ribTypes.Values)
                if (el.SurfaceTypeId == surfaceTypeId)
                    el.SurfaceTypeId = null;
		}

		#region Загрузка/ Выгрузка

        /// <summary>
        /// Reads the body of the root element without checking its name. Each of the three sections
        /// is optional, and after a section MoveToContent skips whitespace or comments so the next
        /// element name is visible. The code does not look for a section that appears after a later
        /// one. Existing items are not cleared first, so an item already held wins over a file item
        /// with the same Id unless ClearAll is called before.
        /// </summary>
        public override void ReadXml(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			BRASAREX.WelmeRen.Common.XmlHelper.ReadXmlTag(reader,
																								null,
																								() =>
																								{
																									// Cross sections are read first because AddRibType,
																									// further down, drops any rib type whose
																									// cross-section id is not yet registered.
																									if (reader.LocalName == CrossSectionTypesTag)
																										BRASAREX.WelmeRen.Common.XmlHelper.ReadXmlTag(reader,
																																															null,
																																															() =>
																																															{
																																																// The loop continues while the current element is
																																																// named crossSectionType, so each ReadXml call must
																																																// leave the reader past that element or the loop
																																																// never ends. Repeated Ids are dropped by
																																																// AddCrossSectionType.
																																																while (reader.LocalName == @"crossSectionType")
																																																{
																																																	var crossSectionType = new ExcelCrossSectionType();
																																																	crossSectionType.ReadXml(reader);
																																																	AddCrossSectionType(crossSectionType);
																																																}
																																															});
                                                                                                    reader.MoveToContent();
                                                                                                    // Surface types must also be registered before rib
                                                                                                    // types, for the same reference check.
                                                                                                    if (reader.LocalName == SurfaceTypesTag)
                                                                                                        BRASAREX.WelmeRen.Common.XmlHelper.ReadXmlTag(reader,
                                                                                                                                                                                        null,
                                                                                                                                                                                        () =>
                                                                                                                                                                                        {
                                                                                                                                                                                            while (reader.LocalName == @"surfaceType")
                                                                                                                                                                                            {
                                                                                                                                                                                                var surfaceType = new ExcelSurfaceType();
                                                                                                                                                                                                surfaceType.ReadXml(reader);
                                                                                                                                                                                                AddSurfaceType(surfaceType);
                                                                                                                                                                                            }
                                                                                                                                                                                        });
                                                                                                    reader.MoveToContent();
                                                                                                    if (reader.LocalName == RibTypesTag)
                                                                                                        BRASAREX.WelmeRen.Common.XmlHelper.ReadXmlTag(reader,
                                                                                                                                                                                        null,
                                                                                                                                                                                        () =>
                                                                                                                                                                                        {
                                                                                                                                                                                            // Each rib type goes through AddRibType, so one
                                                                                                                                                                                            // pointing at a cross section or surface missing
                                                                                                                                                                                            // from the file is silently dropped during loading.
                                                                                                                                                                                            while (reader.LocalName == @"ribType")
                                                                                                                                                                                            {
                                                                                                                                                                                                var ribType = new ExcelRibType();
                                                                                                                                                                                                ribType.ReadXml(reader);
                                                                                                                                                                                                AddRibType(ribType);
                                                                                                                                                                                            }
                                                                                                                                                                                        });
                                                                                                });
		}

		/// <summary>
		/// Writes the root element, then each non-empty collection in the order ReadXml expects. An
		/// empty collection produces no section element at all, which ReadXml accepts because every
		/// section is optional.
		/// </summary>
		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			BRASAREX.WelmeRen.Common.XmlHelper.WriteXmlTag(writer, XmlTag, () =>
			{
				if (_crossSectionTypes.Count > 0)
					BRASAREX.WelmeRen.Common.XmlHelper.WriteXmlTag(writer, CrossSectionTypesTag, () =>
					{
						foreach (ExcelCrossSectionType el in _crossSectionTypes.Values)
							el.WriteXml(writer);
					});
				if (_surfaceTypes.Count > 0)
					BRASAREX.WelmeRen.Common.XmlHelper.WriteXmlTag(writer, SurfaceTypesTag, () =>
					{
						foreach (ExcelSurfaceType el in _surfaceTypes.Values)
							el.WriteXml(writer);
					});
				if (_ribTypes.Count > 0)
					BRASAREX.WelmeRen.Common.XmlHelper.WriteXmlTag(writer, RibTypesTag, () =>
					{
						foreach (ExcelRibType el in _ribTypes.Values)
							el.WriteXml(writer);
					});
			});
		}

    /// <summary>
    /// Live view of the surface type dictionary, with the same enumeration rule as
    /// CrossSectionTypes and RibTypes.
    /// </summary>
    public IEnumerable<ExcelSurfaceType> SurfaceTypes
    {
      get { return _surfaceTypes.Values; }
    }

		/// <summary>
		/// Empties all three collections, leaving the object ready for a ReadXml that should not
		/// keep earlier items.
		/// </summary>
		public override void ClearAll()
		{
			_crossSectionTypes.Clear();
			_ribTypes.Clear();
			_surfaceTypes.Clear();
		}

		#endregion

		#region Контейнеры

		/// <summary>
		/// Keyed by each item's Id; these keys are the only place where uniqueness is enforced.
		/// </summary>
		readonly Dictionary<Guid, ExcelCrossSectionType> _crossSectionTypes = new Dictionary<Guid, ExcelCrossSectionType>();
		readonly Dictionary<Guid, ExcelRibType> _ribTypes = new Dictionary<Guid, ExcelRibType>();
    readonly Dictionary<Guid, ExcelSurfaceType> _surfaceTypes = new Dictionary<Guid, ExcelSurfaceType>();

		#endregion
	}
}
