/*
 * Message types for the message service, each a sealed Message whose get-only properties are fixed
 * by its constructor, so receivers read what the sender passed and cannot reassign it.
 */
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.AirRequirements.Common.Messages
{
	public sealed class RefreshTemplatesMessage : Message
	{
		public bool ResetSettings { get; }

		/// <summary>
		/// Settings stay as they are unless resetSettings is true.
		/// </summary>
		public RefreshTemplatesMessage(bool resetSettings = false)
		{
			ResetSettings = resetSettings;
		}
	}


	public sealed class OrderPositionsMessage : Message
	{
		/// <summary>
		/// No range check on startNumber: zero or negative numbers are kept as given.
		/// </summary>
		public OrderPositionsMessage(BRASAREX.WelmeRen.Common.ObjectCategories objectCategory, int startNumber, bool continueNumbering)
		{
			ObjectCategory = objectCategory;
			StartNumber = startNumber;
			ContinueNumbering = continueNumbering;
		}

		public BRASAREX.WelmeRen.Common.ObjectCategories ObjectCategory { get; }
		public int StartNumber { get; }
		public bool ContinueNumbering { get; }

	}
	public sealed class SetDefaultScale : Message
	{
		/// <summary>
		/// Stored as passed, with no check for zero or negative values.
		/// </summary>
		public double Scale { get; }

		public SetDefaultScale(double scale)
		{
			Scale = scale;
		}
	}

	public sealed class CalculationMethodChangedMessage : Message
	{
		/// <summary>
		/// Holds the caller's array itself, not a copy, so later changes made by the sender show
		/// through to receivers.
		/// </summary>
		public string[] HideTemplates { get; }

		/// <summary>
		/// A null array throws; pass an empty array to hide nothing.
		/// </summary>
		public CalculationMethodChangedMessage([NotNull]string[] hideTemplates)
		{
			HideTemplates = hideTemplates ?? throw new System.ArgumentNullException(nameof(HideTemplates));
		}
	}
}
