/*
 * Backs the type-replacement form. Each pick command hides the form and starts a selection
 * algorithm. When that algorithm finishes or is cancelled, the handler stores the picked item if
 * there is one, shows the form again and re-checks whether Replace may run. Replace runs only when
 * both items are set and their item codes differ. It passes the codes to a replace task in the
 * chosen category, registers the task's container command if it has one, and raises the close
 * event. The form subscribes to the hide, show and close events and reacts to each.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	internal class ReplaceRibItemsFormVM : ViewModelBase
	{
		private ObjectCategories _ribItemCategory;
		private IRibItem _fromRibItem;
		private IRibItem _toRibItem;
		private RelayCommand _replaceCommand;
		private RelayCommand _chooseFromRibItemTypeCommand;
		private RelayCommand _chooseToRibItemTypeCommand;

		public RelayCommand ReplaceCommand
		{
			get
			{
				// Created on first access and cached, so the selection handlers call
				// RefreshCanExecute on the same instance the button is bound to.
				return _replaceCommand ?? (_replaceCommand =
					new RelayCommand
						(
							args => CanReplace(),   // предикат
							args => Replace()          // действие
						));
			}
		}

		public ICommand ChooseFromRibItemTypeCommand
		{
			get
			{
				return _chooseFromRibItemTypeCommand ?? (_chooseFromRibItemTypeCommand =
					new RelayCommand(args => ChooseFromRibItemType()));
			}
		}

		public ICommand ChooseToRibItemTypeCommand
		{
			get
			{
				return _chooseToRibItemTypeCommand ?? (_chooseToRibItemTypeCommand =
					new RelayCommand(args => ChooseToRibItemType()));
			}
		}

		public ObjectCategories RibItemCategory
		{
			get { return _ribItemCategory; }
			set { _ribItemCategory = value; RaisePropertyChanged("RibItemCategory"); }
		}

		public IRibItem FromRibItem { get { return _fromRibItem; } }

		public IRibItem ToRibItem { get { return _toRibItem; } }

		public event EventHandler OnFormHiding;

		private void RaiseOnFormHiding()
		{
			if (OnFormHiding != null) OnFormHiding(this, EventArgs.Empty);
		}

		public event EventHandler OnFormShow;

		private void RaiseOnFormShow()
		{
			if (OnFormShow != null) OnFormShow(this, EventArgs.Empty);
		}

		public event EventHandler OnFormClose;

		private void RaiseOnFormClose()
		{
			if (OnFormClose != null) OnFormClose(this, EventArgs.Empty);
		}

		private void ChooseFromRibItemType()
		{
			RaiseOnFormHiding();

			var algorithm = new SelectRibItemAlgorithm();
			// This handler runs on both finish and cancel. A null SelectedRibItem keeps the
			// previous choice, but the form is shown again either way.
			algorithm.FinishedOrCancelled += (o, e) =>
			{
				if (algorithm.SelectedRibItem != null)
				{
					_fromRibItem = algorithm.SelectedRibItem;
					RaisePropertyChanged("FromRibItem");
				}

				RaiseOnFormShow();
				// The enabled state depends on both items, so it is re-evaluated after every pick.
				ReplaceCommand.RefreshCanExecute();
			};

			// The completion handler is attached before the algorithm is made current.
			IoC.Algorithm.Current = algorithm;
		}

		private void ChooseToRibItemType()
		{
			RaiseOnFormHiding();

			var algorithm = new SelectRibItemAlgorithm();
			algorithm.FinishedOrCancelled += (o, e) =>
			{
				if (algorithm.SelectedRibItem != null)
				{
					_toRibItem = algorithm.SelectedRibItem;
					RaisePropertyChanged("ToRibItem");
				}

				RaiseOnFormShow();
				ReplaceCommand.RefreshCanExecute();
			};

			IoC.Algorithm.Current = algorithm;
		}

		private bool CanReplace()
		{
			if (_fromRibItem == null) return false;
			if (_toRibItem == null) return false;

			// Choosing the same type on both sides is refused. For example, ItemCode 5 to ItemCode
			// 5 leaves Replace disabled.
			if (_fromRibItem.ItemCode == _toRibItem.ItemCode) return false;

			return true;
		}

		private void Replace()
		{
			// Checked again here because the action can be invoked apart from the predicate.
			if (!CanReplace()) return;

			var command = new ReplaceRibItemsTask
			{
				RibItemCategory = RibItemCategory
			};

			command.Replace(_fromRibItem.ItemCode, _toRibItem.ItemCode);

			if (command.ContainerCommand != null)
				command.ContainerCommand.Register();

			// The form is closed after a replace, so its closing handler turns the display mode off.
			RaiseOnFormClose();
		}

	}
}
