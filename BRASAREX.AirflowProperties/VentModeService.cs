using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
    {
    /// <summary>
    /// Ventilation modes service.
    /// </summary>
    public class VentModeService : DataDocumentService
        {
        private readonly Dictionary<Guid, VentMode> _ventModes = new Dictionary<Guid, VentMode>();

        /// <summary>
        /// Tag for storing in xml-file.
        /// </summary>
        public const String XmlTag = "brasarexVentModes";

        /// <summary>
        /// Gets the default instance.
        /// </summary>
        /// <value>
        /// The default.
        /// </value>
        public static readonly VentModeService Default = new VentModeService();

        /// <summary>
        /// Adds the default vent mode.
        /// </summary>
        public void AddDefaultVentMode()
            {
            var ventMode = new UserVentMode();
            ventMode.DisplayName = IoC.LanguageIsEnglish
                                        ? "Ventilation mode 1"
                                        : "Режим проветривания 1";
            ventMode.Color = Color.FromRgb(125, 208, 228);
            ventMode.IsNewFormat = true;
            AddVentMode(ventMode);

            foreach (var ribItem in IoC.Scene.RibItems().ToList())
                {
                var ventModeObjectType = VentModeObjectType(ribItem);

                if (ventModeObjectType.HasValue)
                    {
                    var type = ventModeObjectType.Value;

                    // Existing entries are kept, so an object that already has fields for this
                    // mode id is not overwritten.
                    if (!ribItem.VentModeFields.ContainsKey(type))
                        {
                        ribItem.VentModeFields.Add(type, new Dictionary<Guid, FieldCollection>());
                        }

                    if (!ribItem.VentModeFields[type].ContainsKey(ventMode.Id))
                        {
                        // The object's current fields become its settings for the new mode; the
                        // collection is shared, not copied, unlike in CopyVentModeFields.
                        ribItem.VentModeFields[type].Add(ventMode.Id, ribItem.CustomFields);
                        }
                    }
                }

            IoC.Scene.SetVentMode(ventMode.Id);
            }

        /// <summary>
        /// Fan is checked before bulkhead and heater, so an object whose template enables several
        /// of these flags is treated as the first match only; null means the object keeps no
        /// per-mode fields.
        /// </summary>
        private static VentModeObjectTypes? VentModeObjectType(IRibItem ribItem)
            {
            if (ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty))
                {
                return VentModeObjectTypes.Fans;
                }
            if (ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty))
                {
                return VentModeObjectTypes.Bulkheads;
                }
            if (ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsHeaterProperty))
                {
                return VentModeObjectTypes.Heaters;
                }

            return null;
            }

        /// <summary>
        /// Gets the storaged vent modes.
        /// </summary>
        /// <value>
        /// The vent modes.
        /// </value>
        public IEnumerable<VentMode> VentModes => _ventModes.Values;

        /// <summary>
        /// Adds the vent mode.
        /// </summary>
        /// <param name="ventMode">The vent mode.</param>
        /// <exception cref="ArgumentNullException"><paramref name="ventMode"/> is <see langword="null" />.</exception>
        public void AddVentMode(VentMode ventMode)
            {
            if (ventMode == null)
                {
                throw new ArgumentNullException(nameof(ventMode));
                }

            // A duplicate id is ignored silently; the first instance stays registered.
            if (!_ventModes.ContainsKey(ventMode.Id))
                {
                _ventModes.Add(ventMode.Id, ventMode);
                }
            }

        /// <summary>
        /// Removes the vent mode.
        /// </summary>
        /// <param name="ventMode">The vent mode.</param>
        /// <exception cref="ArgumentNullException"><paramref name="ventMode"/> is <see langword="null" />.</exception>
        public void RemoveVentMode(VentMode ventMode)
            {
            if (ventMode == null)
                {
                throw new ArgumentNullException(nameof(ventMode));
                }

            // Only user modes can be removed; any other mode kind is ignored without error.
            if (!(ventMode is UserVentMode))
                {
                return;
                }

            if (_ventModes.ContainsKey(ventMode.Id))
                {
                _ventModes.Remove(ventMode.Id);
                }
            }

        /// <summary>
        /// Gets the name of the service document.
        /// </summary>
        /// <value>
        /// The name of the service document.
        /// </value>
        public override String DocumentName => "BrasarexVentModes.DataDocument";

        /// <summary>
        /// Gets a value indicating whether to compress the document.
        /// </summary>
        /// <returns></returns>
        protected override Boolean UseCompression => false;

        /// <summary>
        /// Clears the service data. Used when a scene is closing or a method <see cref="DataDocumentService.ReadXml" /> is being called.
        /// </summary>
        public override void ClearAll()
            {
            _ventModes.Clear();
            }

        private void RemoveRibItemsData()
            {
            var allRibItems = IoC.Scene.RibItems().ToList();

            // Iterates over a snapshot because RemoveVentMode below deletes entries from the
            // dictionary during the loop.
            foreach (var item in _ventModes.ToArray())
                {
                var ventMode = item.Value as UserVentMode;

                if (ventMode != null)
                    {
                    ventMode.RemoveDicharges();
                    ventMode.RemoveAirflowTypes();
                    var ventModeId = ventMode.Id;

                    foreach (var ribItem in allRibItems)
                        {
                        foreach (KeyValuePair<VentModeObjectTypes, IDictionary<Guid, FieldCollection>> dictionaryItem in ribItem.VentModeFields)
                            {
                            if (dictionaryItem.Value.ContainsKey(ventModeId))
                                {
                                dictionaryItem.Value.Remove(ventModeId);
                                }
                            }
                        }

                    if (IoC.Scene.CurrentVentModeId == ventModeId)
                        {
                        // The first remaining mode is taken as the new current one; this throws if
                        // no mode is left, and may pick a mode that a later pass of this loop
                        // removes.
                        IoC.Scene.SetVentMode(_ventModes.First().Value.Id);
                        }

                    RemoveVentMode(ventMode);
                    }
                }

            // After the per-mode cleanup, any non-user modes are dropped too, so the dictionary is
            // always empty when this returns.
            ClearAll();
            }

        /// <summary>
        /// Copies the vent mode fields.
        /// </summary>
        /// <param name="ventModeSourceId">The vent mode source identifier.</param>
        /// <param name="ventModeDestinationId">The vent mode destination identifier.</param>
        public static void CopyVentModeFields(Guid ventModeSourceId, Guid ventModeDestinationId)
            {
            foreach (var ribItem in IoC.Scene.RibItems().ToList())
                {
                var ventModeObjectType = VentModeObjectType(ribItem);

                if (ventModeObjectType.HasValue)
                    {
                    var type = ventModeObjectType.Value;

                    if (!ribItem.VentModeFields.ContainsKey(type))
                        {
                        ribItem.VentModeFields.Add(type, new Dictionary<Guid, FieldCollection>());
                        }

                    if (ribItem.VentModeFields[type].ContainsKey(ventModeSourceId))
                        {
                        // The destination gets its own copy, so later edits in one mode do not
                        // change the other; an object with no source fields keeps whatever the
                        // destination had.
                        ribItem.VentModeFields[type][ventModeDestinationId] =
                            ribItem.VentModeFields[type][ventModeSourceId].Copy();
                        }
                    }
                }
            }

        /// <summary>
        /// Overridden. Reads service data from XmlReader. Used while loading a scene.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter is <see langword="null" />.</exception>
        public override void ReadXml(XmlReader reader)
            {
            if (reader == null)
                {
                throw new ArgumentNullException(nameof(reader));
                }

            ClearAll();
            var isNewFormat = false;

            XmlHelper.ReadXmlTag(
                reader,
                null,
                () =>
                    {
                    // The loop relies on LoadFromXml advancing the reader past each element; it
                    // stops at the first element not named ventMode.
                    while (reader.LocalName == "ventMode")
                        {
                        var ventMode = new UserVentMode();
                        ventMode.LoadFromXml(reader);
                        AddVentMode(ventMode);

                        if (ventMode.IsNewFormat)
                            {
                            isNewFormat = true;
                            }
                        }
                    });

            // A file with no mode marked as new format has all saved modes and their per-object
            // fields discarded and is replaced by a single default mode built from each object's
            // current fields.
            if (!isNewFormat)
                {
                RemoveRibItemsData();
                AddDefaultVentMode();
                }

            else
                {
                // An empty new-format list leaves the scene's current mode unchanged.
                if (_ventModes.Count > 0)
                    {
                    IoC.Scene.SetVentMode(_ventModes.First().Value.Id);
                    }
                }
            }

        /// <summary>
        /// Overridden. Writes service data to XmlWriter. Used while saving a scene.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when parameter is <see langword="null" />.</exception>
        public override void WriteXml(XmlWriter writer)
            {
            if (writer == null)
                {
                throw new ArgumentNullException(nameof(writer));
                }

            XmlHelper.WriteXmlTag(
                writer,
                XmlTag,
                () =>
                    {
                    // Only user modes are written, so other mode kinds are never saved with the
                    // project.
                    var ventModes = VentModes.OfType<UserVentMode>().Cast<UserVentMode>().ToList();

                    for (var i = 0; i < ventModes.Count; i++)
                        {
                        ventModes[i].SaveToXml(writer);
                        }
                    });
            }
        }
    }
