using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// View model of PipeEditorWindow.
	/// </summary>
	class PipeEditorVM : ViewModelBase
	{
		#region Fields

		private SmartCollection<PipeTypeVM> _types = new SmartCollection<PipeTypeVM>();

		#endregion

		/// <summary>
		/// Initializes an instance of PipeEditorVM class.
		/// </summary>
		public PipeEditorVM()
		{
			this.PopulateTypes();
		}

		#region Observable properties

		/// <summary>
		/// Gets types.
		/// </summary>
		public ReadOnlyObservableCollection<PipeTypeVM> Types
		{
			get
			{
				// A new read-only wrapper is created on each get, yet it still reflects later
				// changes to _types because it wraps the same collection.
				return new ReadOnlyObservableCollection<PipeTypeVM>(_types);
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Populates types.
		/// </summary>
		private void PopulateTypes()
		{
			_types.Clear();
			// Stored templates are sorted by display name, and the single empty row is always
			// appended after them.
			_types.AddRange(PipeTemplateService.Default.Templates
				.OrderBy(t => t.DisplayName)
				.Select(t => new PipeTypeVM(this, t)));
			// The trailing empty row is the entry point for creating a new type.
			this.AddEmptyType();
		}

		/// <summary>
		/// Adds one empty type
		/// </summary>
		private void AddEmptyType()
		{
			PipeTypeVM typeVM = new PipeTypeVM(this, null);
			// Once the empty row becomes a real type, a fresh empty row is appended, so exactly
			// one blank row always stays at the end.
			typeVM.Created += ((object o, EventArgs e) => 
				{
					this.AddEmptyType();
				});
			_types.Add(typeVM);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Sets the default type
		/// </summary>
		/// <param name="pipeTypeVM"> Pipe type </param>
		internal void SetDefaultType(PipeTypeVM pipeTypeVM)
		{
			if (pipeTypeVM == null)
			{
				throw new ArgumentNullException("pipeTypeVM");
			}
			// Only the flag on the other rows is cleared; the caller is expected to set IsDefault
			// on pipeTypeVM itself.
			foreach (PipeTypeVM currentPipeTypeVM in _types)
			{
				if (currentPipeTypeVM.IsDefault && currentPipeTypeVM != pipeTypeVM)
				{
					currentPipeTypeVM.IsDefault = false;
				}
			}
		}

		/// <summary>
		/// Deletes the pipe type.
		/// </summary>
		/// <param name="pipeTypeVM">Pipe type.</param>
		internal void DeleteType(PipeTypeVM pipeTypeVM)
		{
			if (pipeTypeVM == null)
			{
				throw new ArgumentNullException("pipeTypeVM");
			}
			// The blank row has no template, so there is nothing to delete and no confirmation is
			// shown.
			if (pipeTypeVM.Template == null)
			{
				return;
			}

			// Confirm the delete request.
			string message = IoC.LanguageIsEnglish ? "Delete the pipe type called '{0}'?" : "Удалить тип трубы '{0}'?";
			message = string.Format(message, pipeTypeVM.DisplayName);
			// Any answer other than Yes, including closing the dialog, cancels the delete.
			if (IoC.MessageBox.ShowAskMessage(message, false) != MessageBoxResult.Yes)
			{
				return;
			}

			// Reassign ribs.
			List<IRib> ribs = IoC.Scene.Ribs().ToList();
			// Ribs that use this template are set to no template before the template is removed,
			// so no rib is left holding a dangling Id.
			for (int i = 0; i < ribs.Count; i++)
			{
				IRib rib = ribs[i];
				if (RibProperties.PipeTemplateId(rib) == pipeTypeVM.Template.Id)
				{
					RibProperties.SetPipeTemplateId(rib, null);
				}
			}

			// Remove the template.
			PipeTemplateService.Default.RemoveTemplate(pipeTypeVM.Template.Id);

			// Remove the type VM.
			if (_types.Contains(pipeTypeVM))
			{
				_types.Remove(pipeTypeVM);
			}
		}

		#endregion
	}
}
