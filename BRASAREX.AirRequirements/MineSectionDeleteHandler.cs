/*
 * Keeps air connections consistent when a mine section is deleted: for each outgoing air
 * connection of that section, the matching incoming link is removed from the target section. The
 * deleted section is kept in Section, so CreateNew returns a fresh handler for each use.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	class MineSectionDeleteHandler : IMineSectionDeleteHandler
	{
		public MineSection Section { get; private set; }

		public void Delete(MineSection section)
		{
			if (section == null) throw new ArgumentNullException("section");
			Section = section;
			foreach (var connection in MineSectionProps.OutAirConnections(Section))
			{
				var otherSection = IoC.MineSections.Section(connection.TargetSectionId);
				// A target section that no longer exists has nothing to clean up, so it is
				// skipped.
				if (otherSection == null) continue;
				MineSectionProps.RemoveAirConnection(otherSection, connection.SourceSectionId);
			}
		}

		public IMineSectionDeleteHandler CreateNew()
		{
			return new MineSectionDeleteHandler();
		}
	}
}
