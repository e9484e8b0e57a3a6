/*
 * Wraps one AirConnection of the parent view model's current section so it can be shown and edited
 * in a list. DisplayName shows the section at the other end of the link. QShare shows the stored
 * fraction as a percentage from 0 to 100. Each accepted change of share or air type re-stores the
 * connection through MineSectionProps. Deletion is passed to the parent view model.
 */
using System;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// равносильный объект отображения связи
	/// уделяет всё своё внимание текущему участку, чтобы связь была "Q %"
	/// где 100 % - всё на текущ участке. [0.0;100.0]
	/// </summary>
	internal class AirConnectionVM : ViewModelBase
	{
		private RelayCommand _deleteCommand;

		/// <summary>
		/// Each read of the property creates a new RelayCommand and stores it in the field;
		/// executing it only asks the parent view model to remove this row.
		/// </summary>
		public ICommand DeleteCommand => _deleteCommand = new RelayCommand(_ => { Delete(); });

		public AirConnectionVM(AirConnection connection, MineSectionAirPropsVM parentVM)
		{
			if (connection == null)
			{
				throw new ArgumentNullException(nameof(connection));
			}
			if (parentVM == null)
			{
				throw new ArgumentNullException(nameof(parentVM));
			}
			ParentVM = parentVM;
			Connection = connection;
		}

		public MineSectionAirPropsVM ParentVM { get; private set; }

		public AirConnection Connection { get; private set; }

		/// <summary>
		/// Shows the source section unless the source is the current section, in which case it
		/// shows the target; an unknown section gives an empty string.
		/// </summary>
		public string DisplayName =>
			IoC.MineSections.Section(
				Connection.SourceSectionId != ParentVM.Section.Id ? 
				Connection.SourceSectionId : Connection.TargetSectionId)?.DisplayName ?? "";

		/// <summary>
		/// вовзращает/задаёт Q % относящегося к текущому участку
		/// где 100 % - всё на текущ участке. [0.0;100.0]
		/// </summary>
		public double QShare
		{
			get => Connection.QShare * 100d;
			set
			{
				// Out-of-range input is dropped without raising PropertyChanged, so the stored
				// share stays unchanged.
				if (value < 0 || value > 100)
				{
					return;
				}
				value /= 100;
				var backup = Connection.QShare;
				Connection.QShare = value;
				// The new fraction is written first so the sum sees it. For example, 40 % becomes
				// 0.4, and if the other incoming shares add up to 0.7, the total of 1.1 exceeds 1
				// and the old value is restored.
				if (MineSectionProps.InAirConnections(ParentVM.Section).Sum(c => c.QShare) <= 1)
				{
					MineSectionProps.RemoveAirConnection(ParentVM.Section, Connection.SourceSectionId);
					MineSectionProps.AddAirConnection(ParentVM.Section, Connection);
				}
				else
				{
					Connection.QShare = backup;
				}
				// Raised in both branches, so a rejected edit makes the UI read back the restored
				// percentage.
				RaisePropertyChanged(nameof(QShare));
			}
		}

		public int AirType
		{
			get => (int)Connection.AirType;
			set
			{
				Connection.AirType = (AirTypes)value;
				// The connection is re-stored by removing it under its source section id and
				// adding it again.
				MineSectionProps.RemoveAirConnection(ParentVM.Section, Connection.SourceSectionId);
				MineSectionProps.AddAirConnection(ParentVM.Section, Connection);
				RaisePropertyChanged(nameof(AirType));
			}
		}

		private void Delete()
		{
			ParentVM.RemoveConnection(this);
		}
	}
}
