using System;

using BRASAREX.WelmeRen.Common;

using JetBrains.Annotations;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Описывает объект, который можно выбрать в ComboBox - этими объектами являются различные
	/// источники тепла, которые обладают дискретным моделированием.
	/// </summary>
	internal class ScheduleTargetObjectVM: ViewModelBase
	{
		/// <summary>
		/// Не может быть равным <c>null</c>.
		/// </summary>
		[NotNull]
		public IRibItem RibItem { get; private set; }


		public ScheduleTargetObjectVM([NotNull] IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			RibItem = ribItem;
		}

		/// <summary>
		/// Той id, который присущ объекту, для которого создается данное описание.
		/// </summary>
		public Guid Id
		{
			get
			{
				// Equal to the object's Id, so entries can be matched against a schedule's
				// TargetObjectId.
				return RibItem.Id;
			}
		}

		/// <summary>
		/// Иконка объекта.
		/// </summary>
		public System.Windows.Media.ImageSource IconSource
		{
			get
			{
				return RibItem.Template.IconSource;
			}
		}

		/// <summary>
		/// Полное имя объекта, которое должно отображаться в ComboBox.
		/// </summary>
		public string Description
		{
			get
			{
				// Example: a template name "Heater" with description "North" gives "Heater
				// (North)"; with an empty description only "Heater".
				var s = RibItem.Template.DisplayName;

				if (!string.IsNullOrEmpty(RibItem.Description))
				{
					s += string.Format(" ({0})", RibItem.Description);
				}

				return s;
			}
		}
	}
}
