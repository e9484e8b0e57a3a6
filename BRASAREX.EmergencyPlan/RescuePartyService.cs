/*
 * Keeps the in-memory set of rescue parties, keyed by id, as a singleton data document that the
 * load and save handlers drive. Parties enter through AddRescueParty, RegisterRescuePartyId or
 * ReadXml. In every path, an id that is already present is ignored rather than replaced. The set
 * is written uncompressed as a rescueParties element with one child per party.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.EmergencyPlan
{
    using static XmlHelper;

    internal class RescuePartyService : DataDocumentService
	{
		#region Constants

		public const string XmlTag = "rescueParties";

		#endregion

		#region Singleton

		private static RescuePartyService _default;

		public static RescuePartyService Default
		{
			// Created on first access; every caller shares this instance and its dictionary.
			get { return _default ?? (_default = new RescuePartyService()); }
		}

		#endregion

		#region Properties

		Dictionary<string, RescueParty> _rescueParties = new Dictionary<string, RescueParty>();

		public IEnumerable<RescueParty> RescueParties
		{
			get { return _rescueParties.Values; }
		}
        public override string DocumentName
        {
            get { return "RescueParties.DataDocument"; }
        }
        protected override bool UseCompression { get { return false; } }

        #endregion

        #region Methods
        public void AddRescueParty(RescueParty rescueParty)
		{
			if (rescueParty == null) throw new ArgumentNullException(nameof(rescueParty));

			// The first party added for an id wins, so adding another party with the same Id keeps
			// the stored object. A null Id makes the dictionary lookup throw.
			if (_rescueParties.ContainsKey(rescueParty.Id)) return;
			_rescueParties.Add(rescueParty.Id, rescueParty);

		}

		/// <summary>
		/// Returns the stored party for the id, or null when none is registered.
		/// </summary>
		public RescueParty RescueParty(string rescuePartyId)
		{
			if (rescuePartyId == null) throw new ArgumentNullException(nameof(rescuePartyId));

			if (_rescueParties.ContainsKey(rescuePartyId))
			{
				return _rescueParties[rescuePartyId];
			}

			return null;
		}

		public void RegisterRescuePartyId(string rescuePartyId)
		{
			if (rescuePartyId == null) throw new ArgumentNullException(nameof(rescuePartyId));

			if (_rescueParties.ContainsKey(rescuePartyId)) return;

			// Creates a placeholder party whose display name equals its id; it still takes the
			// next palette colour from the RescueParty constructor.
			_rescueParties.Add(rescuePartyId, new RescueParty() { Id = rescuePartyId, DisplayName = rescuePartyId });
		}

		public void RemoveRescueParty(string rescuePartyId)
		{
			if (rescuePartyId == null) throw new ArgumentNullException(nameof(rescuePartyId));

			if (_rescueParties.ContainsKey(rescuePartyId))
			{
				_rescueParties.Remove(rescuePartyId);
			}
		}

		public override void ClearAll()
		{
			_rescueParties.Clear();
		}

		#endregion

		#region Serialization

		public override void ReadXml(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException(nameof(reader));

			// Reads consecutive rescueParty children until the reader rests on another element
			// name. The loop relies on RescueParty.ReadXml moving the reader past each element it
			// reads.
			XmlHelper.ReadXmlTag(reader, null, () =>
			{
				while (reader.LocalName == BRASAREX.EmergencyPlan.RescueParty.XmlNode)
				{
					// Each new RescueParty consumes a palette colour in its constructor before
					// ReadXml overwrites it. A party whose id is already stored is then discarded
					// by AddRescueParty.
					var rescueParty = new RescueParty();
					rescueParty.ReadXml(reader);
					AddRescueParty(rescueParty);
				}
			});
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null) throw new ArgumentNullException(nameof(writer));

			XmlHelper.WriteXmlTag(writer, XmlTag, () =>
			{
				if (_rescueParties.Any())
				{
					foreach (var item in RescueParties)
					{
						item.WriteXml(writer);
					}
				}
			});
		}
		#endregion
		#region Из класса RescueParty

		/// <summary>
		/// Calls RescueRoutes() on every scene node with Position.CodeValue purely for its side
		/// effects; the returned value is not used.
		/// </summary>
		public static void EnsureLegacyDataLoaded()
		{
			var workings = IoC.Scene.Nodes(Position.CodeValue).ToList();

			for (var i = 0; i < workings.Count; i++)
			{
				workings[i].RescueRoutes();
			}
		}
		#endregion
	}
}
