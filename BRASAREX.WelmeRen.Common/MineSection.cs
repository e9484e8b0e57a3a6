using NLog.Fluent;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Windows.Media;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Represesnts specified block. 
    /// </summary>
    public class MineSection : IXmlSerializable, IPropertyBag, IObjectWithCustomFields
    {
        /// <summary>
        /// XML names written and read by WriteXml and ReadXml; changing any of them makes earlier
        /// saved sections unreadable.
        /// </summary>
        public const string XmlNode = "mineSection";
        public const string IdAttribute = "id";
        public const string DisplayNameAttribute = "displayName";
        public const string ColorAttribute = "color";
        public const string ParentSectionIdAttribute = "parentSectionId";

        public const string TargetRibsListXmlNode = "targetRibs";
        public const string RibXmlNode = "rib";
        public const string RibIdAttribute = "id";
        /// <summary>
        /// Attribute name for ListIndex in the saved XML.
        /// </summary>
        public const string Index = "ind";

        
        /// <summary>
        /// Mine section ctor
        /// </summary>
        public MineSection()
        {
            // Every new section gets a fresh id; ReadXml overwrites it with the saved one.
            Id = Guid.NewGuid();
            DisplayName = String.Empty;
            // Each new section takes the next colour in rotation, so sections created one after
            // another look different until a colour is set or loaded.
            Color = StandardColor();
            CustomFields = new FieldCollection();
        }

        /// <summary>
        /// Rotation palette used by StandardColor; order decides which colour the next new section
        /// receives.
        /// </summary>
        private static readonly Color[] _standardColors =
        {
            System.Windows.Media.Colors.AntiqueWhite,
            System.Windows.Media.Colors.Aquamarine,
            System.Windows.Media.Colors.CadetBlue,
            System.Windows.Media.Colors.Chocolate,
            System.Windows.Media.Colors.CornflowerBlue,
            System.Windows.Media.Colors.Gold,
            System.Windows.Media.Colors.HotPink,
            System.Windows.Media.Colors.DarkMagenta,
            System.Windows.Media.Colors.DarkOliveGreen,
            System.Windows.Media.Colors.DarkOrange,
            System.Windows.Media.Colors.DarkViolet,
            System.Windows.Media.Colors.Navy,
        };

        /// <summary>
        /// Shared by all instances, so the rotation continues across every section created in the
        /// process.
        /// </summary>
        private static int _colorIndex;

        /// <summary>
        /// Returns palette entries in turn and wraps to the first after the last; with twelve
        /// colours the thirteenth section gets the first again.
        /// </summary>
        private Color StandardColor()
        {
            if (_standardColors.Length == 0)
                return System.Windows.Media.Colors.Black;

            // Reset before the increment so the index read below always stays within the array.
            if (_colorIndex >= _standardColors.Length)
                _colorIndex = 0;

            _colorIndex++;
            return _standardColors[_colorIndex - 1];
        }

        private List<IRib> _ribsCache;
        private Guid? _parentSectionId;
        private bool _supressParentChecking;
        private int _index;

        /// <summary>
        /// Section's  uniqiue identification key
        /// </summary>
        public Guid Id { get; set; }

        

        /// <summary>
        /// Get/set section's name
        /// </summary>
        public string DisplayName { get
            {
                return _displayName;
            } set
            {
                // A null name is ignored and the previous name kept, so DisplayName never becomes
                // null.
                if (value == null)
                    return;
                else
                    _displayName = value;
            } }

        /// <summary>
        /// Get/set section's display color
        /// </summary>
        public Color Color { get; set; }


        public int ListIndex 
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        private string _displayName = string.Empty;

        /// <summary>
        /// Returns the parent section
        /// </summary>
        public Guid? ParentId
        {
            get
            {
                return _parentSectionId;
            }
            set
            {
                // A parent is accepted only if it exists in IoC.MineSections and would not create
                // a cycle; otherwise the assignment is silently dropped and the old value kept.
                // Null is always accepted and detaches the section.
                if (value != null && !_supressParentChecking)
                {
                    // Checking is skipped while loading XML because the parent may not be
                    // registered yet.
                    var parentSection= IoC.MineSections.Section(value.Value);
                    if (parentSection == null)
                        return;
                    if (!CanHaveTheSpecifiedParent(parentSection))
                        return;
                }
                _parentSectionId = value;
            }
        }

        public MineSection  Parent()
         {
            if (ParentId == null)
                return null;
            return IoC.MineSections.Section(ParentId.Value);
         }

        /// <summary>
        /// Rejects itself and any descendant as parent, which keeps the hierarchy free of cycles.
        /// </summary>
        public bool CanHaveTheSpecifiedParent(MineSection parentSection)
        {
            //requested parent section is current section or child of current section.
            if (this == parentSection)
                return false;

            if (AllChildSections().Contains(parentSection))
                return false;

            return true;
        }

        private readonly HashSet<Guid> _targetRibIds = new HashSet<Guid>();


        /// <summary>
        /// Returns child sections of current section.
        /// </summary>
        public IEnumerable<MineSection> ChildSections {
            get
            {
                var mineSections = IoC.MineSections;
                // Returns an empty list when no section collection is registered, so callers never
                // get null.
                return mineSections != null ? mineSections.Sections.Where(s => s.ParentId != null && s.ParentId == Id) : new List<MineSection>();
            }
        }

        /// <summary>
        /// Returns all child subsections of current section.
        /// </summary>
        public IEnumerable<MineSection> AllChildSections()
        {
            // Breadth first walk over descendants; the result excludes this section itself and
            // lists nearer levels first.
            var result = new List<MineSection>();

            var sectionsToBeViewed = new Queue<MineSection>();
            ChildSections.ToList().ForEach(s=>sectionsToBeViewed.Enqueue(s));

            while (sectionsToBeViewed.Count>0)
            {
                var child = sectionsToBeViewed.Dequeue();
                result.Add(child);
                child.ChildSections.ToList().ForEach(s => sectionsToBeViewed.Enqueue(s));
            }
            
            return result;
        }

        /// <summary>
        /// Counts ancestors up to the first missing parent; a top level section returns 0, a
        /// grandchild 2.
        /// </summary>
        public int ParentsCount()
        {
            var depth = 0;
            var parentId = ParentId;
            while (parentId != null)
            {
                // A parent id that no longer resolves ends the walk instead of throwing.
                var parent = IoC.MineSections.Section(parentId.Value);
                if (parent != null)
                {
                    parentId = parent.ParentId;
                    depth++;
                }
                else
                    parentId = null;
            }
            return depth;
        }

        /// <summary>
        /// Returns a list of ribs  this mine section is focussed on. 
        /// </summary>
        public IList<IRib> Ribs()
        {
            // The resolved list is cached until AddRib or DeleteRib changes the id set; ribs that
            // the scene cannot find are left out but their ids are kept.
            if (_ribsCache != null)
                return _ribsCache;

            _ribsCache = new List<IRib>();
            
            var ribIds = _targetRibIds.ToList();
            var scene = IoC.Scene;
            for (var i = 0; i < ribIds.Count; i++)
            {
                var rib = scene.Rib(ribIds[i]);
                if (rib!=null)
                    _ribsCache.Add(rib);
            }
            return _ribsCache;
        }


        /// <summary>
        /// Returns a list of rib ids this mine section is focussed on. 
        /// </summary>
        public IEnumerable<Guid> RibIds {get { return _targetRibIds;}
        }

        /// <summary>
        /// Returns a list of rib ids  belonging to this mine section and its children.
        /// </summary>
        public IEnumerable<Guid> ChildRibIds()
        {
            // Union of this section's ribs and those of all descendants, each id once.
            var ribIds = new HashSet<Guid>();
            RibIds.ToList().ForEach(ribId=>ribIds.Add(ribId));
            ChildSections.ToList().ForEach(
                childSection =>
                {
                    childSection.ChildRibIds().ToList().ForEach(
                        childRibId =>
                        {
                            if (!ribIds.Contains(childRibId))
                                ribIds.Add(childRibId);
                        });
                });

            return ribIds;
        }

        /// <summary>
        /// Collection of custom fields attached to this mine section
        /// </summary>
        public FieldCollection CustomFields { get; set; }

        ///<summary>
        /// Add the rib to the mine section's ribs list
        ///</summary>
        ///<param name="ribId">ID of rib to be added</param>
        public void AddRib(Guid ribId)
        {
            // Cache is dropped only when the set actually changes, so adding a duplicate keeps the
            // cached list.
            if (!_targetRibIds.Contains(ribId)) {
                _targetRibIds.Add(ribId);
                _ribsCache = null;
            }
        }

        /// <summary>
        /// Adds the rubs to the selected list
        /// </summary>
        /// <param name="ribs">List of ribs to be added</param>
        public void AddRib(params IRib[] ribs)
        {
            // A null array throws; a null element inside it throws when its Id is read.
            if (ribs == null)
                throw new ArgumentNullException(nameof(ribs));

            foreach (var rib in ribs)
            {
                AddRib(rib.Id);
            }
        }

        /// <summary>
        /// Checks whether the specified rib (by its id) is included in the mine section.
        /// </summary>
        public bool ContainsRib(Guid ribId)
        {
            return _targetRibIds.Contains(ribId);
        }

        /// <summary>
        /// Checks whether the specified rib is included in the mine section.
        /// </summary>
        public bool ContainsRib(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(RibXmlNode);

            return ContainsRib(rib.Id);
        }



        /// <summary>
        /// Delete the rib to the mine section's ribs list
        /// </summary>
        /// <param name="ribId">ID of rib to be deleted</param>
        public void DeleteRib(Guid ribId)
        {
            // Removing an id that is not present does nothing and keeps the cache.
            if (_targetRibIds.Contains(ribId)) {
                _targetRibIds.Remove(ribId);
                _ribsCache = null;
            }
        }

        /// <summary>
        /// Delete the rubs from the selected list
        /// </summary>
        /// <param name="ribs">List of ribs to be deleted</param>
        public void DeleteRib(params IRib[] ribs)
        {
            if (ribs == null)
                throw new ArgumentNullException(nameof(ribs));

            foreach (var rib in ribs)
            {
                DeleteRib(rib.Id);
            }
        }

        ///  <summary>
        /// Returns ids of ribs painted by this mine section, leaving out the ribs that are targeted by its direct child sections
        ///  </summary>
        public IEnumerable<Guid> PaintedRibs()
        {
            // Only direct children are subtracted: a rib targeted by a grandchild but not a child
            // stays painted here.
            var paintedRibs = new HashSet<Guid>();

            _targetRibIds.ToList().ForEach(ribId=>paintedRibs.Add(ribId));

            ChildSections.ToList().ForEach(childSection =>
            {
                childSection.RibIds.ToList().ForEach(ribId =>
                {
                    if(paintedRibs.Contains(ribId))
                        paintedRibs.Remove(ribId);
                });
            });

            return paintedRibs;
        }



        #region [IXmlSerializable]
        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            // Rib ids are cleared first so loading into an existing section replaces rather than
            // merges its ribs.
            _targetRibIds.Clear();
            // Parent checks are off while reading so ParentId is taken as saved even if the parent
            // section is not loaded yet.
            _supressParentChecking = true;
            XmlHelper.ReadXmlTag
            (reader,
                () =>
                {
                    // Id is required; a missing id attribute is not defaulted.
                    Id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, true).Value;
                    // -1 marks a section saved without a list index.
                    ListIndex = XmlHelper.ReadIntAttribute(reader, Index, false) ?? -1;
                    DisplayName = XmlHelper.ReadStringAttribute(reader, DisplayNameAttribute, false) ?? "";
                    // Without a colour attribute the current colour, normally the one picked in
                    // the constructor, is kept.
                    Color = ColorExtensions.FromArgb(XmlHelper.ReadIntAttribute(reader, ColorAttribute, false) ?? Color.ToArgb());
                    ParentId = XmlHelper.ReadGuidAttribute(reader, ParentSectionIdAttribute, false);
                },
                () =>
                {
                    // Child elements are read while they are fields or targetRibs, in any order;
                    // the first other element ends the loop.
                    while (reader.LocalName == @"fields" || reader.LocalName == TargetRibsListXmlNode)
                    {
                        if (reader.LocalName == @"fields")
                            ((IXmlSerializable)CustomFields).ReadXml(reader);
                        if (reader.LocalName == TargetRibsListXmlNode)
                        {
                            XmlHelper.ReadXmlTag(reader, null,
                                () =>
                                {
                                    while (reader.LocalName == RibXmlNode)
                                    {
                                        XmlHelper.ReadXmlTag(reader,
                                            () =>
                                            {
                                                var ribId = XmlHelper.ReadGuidAttribute(reader, IdAttribute, true).Value;
                                                AddRib(ribId);
                                            }, null);
                                    }
                                });
                        }
                    }
                });
            // Parent checking is turned back on after reading; if reading throws, this line is not
            // reached.
            _supressParentChecking = false;
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));

            XmlHelper.WriteXmlTag
            (writer,
                XmlNode,
                () =>
                {
                    writer.WriteAttributeString(IdAttribute, Id.ToString());
                    writer.WriteAttributeString(DisplayNameAttribute, DisplayName);
                    // Int formatted with the current culture, while Color below uses the invariant
                    // culture.
                    writer.WriteAttributeString(Index, ListIndex.ToString());
                    writer.WriteAttributeString(ColorAttribute, Color.ToArgb().ToString(CultureInfo.InvariantCulture));
                    if (ParentId != null)
                        writer.WriteAttributeString(ParentSectionIdAttribute, ParentId.ToString());

                    
                    //write custom fields
                    ((IXmlSerializable)CustomFields).WriteXml(writer);

                    // The targetRibs element is omitted when there are no ribs; ReadXml then
                    // leaves the set empty.
                    if (_targetRibIds.Count > 0)
                    {
                        XmlHelper.WriteXmlTag(
                            writer,
                            TargetRibsListXmlNode,
                            () =>
                            {
                                _targetRibIds.ToList().ForEach(
                                    ribId =>
                                    {
                                        XmlHelper.WriteXmlTag(writer, RibXmlNode,
                                            () =>
                                            {
                                                writer.WriteAttributeString(IdAttribute, ribId.ToString());
                                            });
                                    });
                            });
                    }
                });
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion


        public override string ToString()
        {
            return DisplayName;
        }


        private readonly Dictionary<string, object> _attachedProperties = new Dictionary<string, object>();
        /// <summary>
        /// Sets an arbitrary attached property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">New value of property.</param>
        public void SetAttachedProperty(string propertyName, object propertyValue)
        {
            if (propertyName == null)
                throw new ArgumentNullException(nameof(propertyName));

            // Adds a missing key and then overwrites, so setting an existing name replaces its
            // value.
            if (!_attachedProperties.ContainsKey(propertyName))
                _attachedProperties.Add(propertyName, propertyValue);

            _attachedProperties[propertyName]  = propertyValue;
        }


        /// <summary>
        /// Returns the attached property of the mine section.
        /// </summary>
        public object AttachedProperty(string propertyName)
        {
            if (propertyName == null)
                throw new ArgumentNullException(nameof(propertyName));
            // A stored null and a missing property both return null; use HasAttachedProperty to
            // tell them apart.
            return _attachedProperties.ContainsKey(propertyName)  ? _attachedProperties[propertyName] : null;
        }

        /// <summary>
        /// Indicates whether the mine section has specified property attached.
        /// </summary>
        public bool HasAttachedProperty(string propertyName)
        {
            if (propertyName == null)
                throw new ArgumentNullException(nameof(propertyName));
            return _attachedProperties.ContainsKey(propertyName);
        }

        /// <summary>
        /// Removes attached property from the mine section.
        /// </summary>
        public void RemoveAttachedProperty(string propertyName)
        {
            if (propertyName == null)
                throw new ArgumentNullException(nameof(propertyName));
            if (_attachedProperties.ContainsKey(propertyName))
                _attachedProperties.Remove(propertyName);
        }

        /// <summary>
        /// Removes all attached properties.
        /// </summary>
        public void ClearAttachedProperties()
        {
            _attachedProperties.Clear();
        }

        /// <summary>
        /// Gives direct access to attached properties. If property does not exist, <code>null</code> is returned when getting the value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public object this[string propertyName] { get { return AttachedProperty(propertyName); } set { SetAttachedProperty(propertyName, value); } }
    }
}
