using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.AirRequirements.UI.Properties.MineSection.General.ViewModels.Messages
{
	/// <summary>
	/// The section's Qmin was switched between calculated and user-defined.
	/// </summary>
	internal sealed class MinQIsUserDefinedChangedMessage : Message
	{
		public MinQIsUserDefinedChangedMessage(bool minQIsUserDefined)
		{
			MinQIsUserDefined = minQIsUserDefined;
		}

		public bool MinQIsUserDefined { get; }
	}

	/// <summary>
	/// The section's type was changed (a MineSectionTypes value, -1 for none).
	/// </summary>
	internal sealed class MineSectionTypeChangedMessage : Message
	{
		public MineSectionTypeChangedMessage(int mineSectionType)
		{
			MineSectionType = mineSectionType;
		}

		public int MineSectionType { get; }
	}
}
