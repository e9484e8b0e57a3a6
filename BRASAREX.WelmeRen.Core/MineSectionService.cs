/*
 * Holds mine sections by id, a derived map from painted rib id to the section that paints it, and
 * the set of enabled display modes, and stores them as an uncompressed XML data document. The rib
 * map is not written out. UpdatePaintedRibs rebuilds it from each section's PaintedRibs(), and
 * ReadXml runs that for every section after loading. Deleting a section detaches its children,
 * drops its ribs and recomputes its parent's ribs. Enabling a display mode disables every other
 * mode that shares its ExclusiveTokenId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
	public class MineSectionService : DataDocumentService, IMineSectionService
	{
		public const string XmlNode = "mineSectionService";
		public const string MineSectionList = "mineSections";
		public const string DisplayModeList = "displayModes";
		public const string DisplayModeXmlNode = "displayMode";

		public const string IdAttribute = "id";

		private static MineSectionService _default;

		private readonly Dictionary<Guid, MineSection> _sections = new Dictionary<Guid, MineSection>();
		/// <summary>
		/// Each rib maps to at most one section. AddPaintedRib overwrites, so the last section to
		/// claim a rib keeps it.
		/// </summary>
		private readonly Dictionary<Guid, MineSection> _paintingSections = new Dictionary<Guid, MineSection>();
		private readonly HashSet<Guid> _enabledDisplayModes = new HashSet<Guid>();

		private MineSectionService()
		{}

		public static MineSectionService Default => _default ?? (_default = new MineSectionService());

		#region Section Management

		public IEnumerable<MineSection> Sections => _sections.Values;

		public MineSection Section(Guid mineSectionId)
		{
			if (_sections.ContainsKey(mineSectionId))
				return _sections[mineSectionId];

			return null;
		}

		public void AddSection(MineSection mineSection)
		{
			if (mineSection == null)
				throw new ArgumentNullException("mineSection");

			if (!_sections.ContainsKey(mineSection.Id))
				_sections.Add(mineSection.Id, mineSection);
		}

		public void DeleteSection(Guid mineSectionId)
		{
			if (_sections.ContainsKey(mineSectionId))
			{
				MineSection mineSection = _sections[mineSectionId];

				// Children of the deleted section become parentless but stay in the service.
				Sections.ToList().ForEach(section =>
				{
					if (section.ParentId == mineSectionId)
					{
						section.ParentId = null;
					}
				});
			
				RemovePaintedRibs(mineSectionId);

				if (mineSection.ParentId != null)
				{
					MineSection parent = Section((Guid)mineSection.ParentId);
					// The link is cleared before the parent's ribs are recomputed, so the recount
					// runs with this section no longer attached.
					mineSection.ParentId = null;

					if (parent != null)
						UpdatePaintedRibs(parent);
				}

				_sections.Remove(mineSectionId);
			}
		}

		public void DeleteAllSections()
		{
			// A snapshot is taken because DeleteSection removes entries from _sections while the
			// loop runs.
			List<MineSection> sections = Sections.ToList();
			for (int i = 0; i < sections.Count; i++)
			{
				DeleteSection(sections[i].Id);
			}
		}

		public bool HasDisplayModeEnabled(Guid displayModeId)
		{
			return _enabledDisplayModes.Contains(displayModeId);
		}

		public void EnabledDisplayMode(Guid displayModeId)
		{
			// The mode is added even if it is not among the registered display modes. In that case
			// nothing else is disabled.
			if (!_enabledDisplayModes.Contains(displayModeId))
			{
				_enabledDisplayModes.Add(displayModeId);
			}

			var displayModes = IoC.SectionDisplayModes();
			var currentMode = displayModes.FirstOrDefault(m => m.Id == displayModeId);
			if (currentMode != null)
			{
				// Example: modes A and B share one token and C has another. Enabling A disables B
				// and leaves C as it is.
				var excludedModes = displayModes.Where(m => m.ExclusiveTokenId == currentMode.ExclusiveTokenId)
					.Where(m => m.Id != currentMode.Id).ToList();
				for (int i = 0; i < excludedModes.Count; i++)
				{
					DisableDisplayMode(excludedModes[i].Id);
				}
			}
		}

		public void DisableDisplayMode(Guid displayModeId)
		{
			if (_enabledDisplayModes.Contains(displayModeId))
			{
				_enabledDisplayModes.Remove(displayModeId);
			}
		}

		#endregion

		public MineSection PaintingSection(Guid ribId)
		{
			return _paintingSections.ContainsKey(ribId) ? _paintingSections[ribId] : null;
		}

		private void AddPaintedRib(MineSection mineSection, Guid ribId)
		{
			if (_paintingSections.ContainsKey(ribId))
			{
				_paintingSections[ribId] = mineSection;
			}
			else
			{
				_paintingSections.Add(ribId, mineSection);
			}
		}

		private void RemovePaintedRibs(Guid mineSectionId)
		{
			// The matches are copied with ToList before removal, because removing from a
			// dictionary while enumerating it throws.
			_paintingSections
				.Where(p => p.Value.Id == mineSectionId).ToList()
				.ForEach(p => { _paintingSections.Remove(p.Key); });
		}

		public void UpdatePaintedRibs(MineSection mineSection)
		{
			if (mineSection == null)
				throw new ArgumentNullException("mineSection");

			// All ribs mapped to this section are dropped first, then its current ribs are added
			// back. A rib the section no longer paints loses its entry.
			RemovePaintedRibs(mineSection.Id);
			mineSection.PaintedRibs().ToList().ForEach(ribId => { AddPaintedRib(mineSection, ribId); });
		}

		#region Implementation of DataDocumentService, IXmlSerializable

		public override void ClearAll()
		{
			_sections.Clear();
			_enabledDisplayModes.Clear();
			_paintingSections.Clear();
		}

		public override void ReadXml(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			XmlHelper.ReadXmlTag(reader, null, () =>
			{
				// An optional section list is expected before an optional display-mode list. Each
				// check runs once, in that order.
				if (reader.LocalName == MineSectionList)
				{
					XmlHelper.ReadXmlTag(reader, null, () =>
					{
						while (reader.LocalName == "mineSection")
						{
							MineSection o = new MineSection();
							o.ReadXml(reader);
							AddSection(o);
						}
					});
				}


				// Ribs are rebuilt only after every section is loaded. Each is also added, in load
				// order, so with overlaps the last section read keeps the rib.
				Sections.ToList().ForEach(section => { UpdatePaintedRibs(section); });


				if (reader.LocalName == DisplayModeList)
				{
					XmlHelper.ReadXmlTag(reader, null, () =>
					{
						while (reader.LocalName == DisplayModeXmlNode)
						{
							XmlHelper.ReadXmlTag(reader, () =>
							{
								Guid modeId = (Guid) XmlHelper.ReadGuidAttribute(reader, IdAttribute);
								// Going through EnabledDisplayMode applies exclusivity while
								// loading. A later mode in the file turns off an earlier mode that
								// shares its token.
								EnabledDisplayMode(modeId);
							}, null);
						}
					});
				}
			});
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			XmlHelper.WriteXmlTag(writer, XmlNode, () =>
			{
				// An empty collection writes no element at all. ReadXml treats a missing list as
				// empty.
				if (_sections.Count > 0)
				{
					XmlHelper.WriteXmlTag(writer, MineSectionList, () =>
					{
						foreach (MineSection o in _sections.Values)
						{
							o.WriteXml(writer);
						}
					});
				}

				if (_enabledDisplayModes.Count > 0)
				{
					XmlHelper.WriteXmlTag(writer, DisplayModeList, () =>
					{
						foreach (Guid modeId in _enabledDisplayModes)
						{
							XmlHelper.WriteXmlTag(writer, DisplayModeXmlNode, () =>
							{
								writer.WriteAttributeString(IdAttribute, modeId.ToString());
							});
						}
					});
				}
			});
		}
		#endregion

		protected override bool UseCompression => false;

		public override string DocumentName => "MineSections.DataDocument";
	}
}
