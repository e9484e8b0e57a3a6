/*
 * Provides the modal dialog in which the user picks a second schema file to compare against,
 * together with the localized captions for that dialog. The constructor makes a CompareSchemesVM
 * the DataContext, and the view model holds the chosen path and the direction flag while the
 * dialog is open. Compare copies both out: the path goes to SchemaPath and the flag goes to the
 * shared static CompareSettings, so callers read the result after the dialog closes. Escape closes
 * the dialog without setting DialogResult, so ShowDialog then returns false.
 */
using System;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	#region Interface

	/// <summary>
	/// Interaction logic for CompareSchemesForm.xaml
	/// </summary>
	internal partial class CompareSchemesForm : Window
	{
		public CompareSchemesForm()
		{
			InitializeComponent();
			ViewModel = new CompareSchemesVM();
		}

		/// <summary>
		/// Stays empty unless Compare runs, so callers should read it only after ShowDialog
		/// returned true.
		/// </summary>
		public string SchemaPath { get; private set; } = string.Empty;

		#endregion

		#region Private methods

		/// <summary>
		/// Typed access to the DataContext; the getter returns null if the DataContext was replaced
		/// by anything that is not a CompareSchemesVM.
		/// </summary>
		private CompareSchemesVM ViewModel
		{
			get => DataContext as CompareSchemesVM;
			set => this.DataContext = value;
		}

		private void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				this.Close();
				// Marks the key as handled so no other element in the window also reacts to this
				// Escape press.
				e.Handled = true;
			}
		}

		private void Compare(object sender, RoutedEventArgs e)
		{
			SchemaPath = ViewModel.ComparedSchema;
			// Written to static settings rather than to a property of the form, so the direction
			// chosen here is visible to code that never holds this dialog.
			CompareSettings.IsOriginalSchema = ViewModel.IsOriginalSchema;
			// Setting DialogResult on a window shown with ShowDialog ends the modal loop and makes
			// ShowDialog return true.
			DialogResult = true;
			Close();
		}

		#endregion
	}

	internal class CompareSchemesFormText : IUITextModule
	{
		public static readonly Guid SelectId = new Guid("b4f7b153-7d35-4dc6-99f0-1e49a69f6fd3");
		public static readonly Guid OriginalSchemaId = new Guid("d1a38a6d-309c-4630-9c2b-bdfb7cd3d173");
		public static readonly Guid CurrentSchemaId = new Guid("a1d671d2-9f49-4023-b433-ee348deb64e4");
		public static readonly Guid ChangeCompareDirectionId = new Guid("483e0473-863c-4c8e-bf52-72ddfa1ace18");
		public static readonly Guid ChangeCompareDirectionTooltipId = new Guid("e40b050d-d3bb-4d80-8457-213572488a75");
		public static readonly Guid SchemeWithChangesId = new Guid("25ff2a08-b3f4-4936-96cf-7dcee77c91f9");
		public static readonly Guid CompareId = new Guid("41a4db24-0635-4cc6-89e2-a8a2a64d7477");

		public System.Collections.Generic.IEnumerable<Guid> TextIds
		{
			get
			{
				yield return SelectId;
				yield return OriginalSchemaId;
				yield return CurrentSchemaId;
				yield return ChangeCompareDirectionId;
				yield return ChangeCompareDirectionTooltipId;
				yield return SchemeWithChangesId;
				yield return CompareId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// Any language other than English gets the Russian text, not only Russian itself.
			bool isRussian = languageId != EnglishUILanguage.IdValue;

			if (textId == SelectId)
			{
				return isRussian ? "Выбрать" : "Select";
			}
			else if (textId == OriginalSchemaId)
			{
				return isRussian ? "Исходный файл:" : "Initial file:";
			}
			else if (textId == CurrentSchemaId)
			{
				return isRussian ? "Текущая схема" : "Current scheme";
			}
			else if (textId == ChangeCompareDirectionId)
			{
				// The arrow glyph does not depend on language, so both languages get the same
				// string.
				return "↑↓";
			}
			else if (textId == ChangeCompareDirectionTooltipId)
			{
				return isRussian ? "Изменить порядок схем" : "Change the order of the schemas";
			}
			else if (textId == SchemeWithChangesId)
			{
				return isRussian ? "Измененная схема:" : "Modified scheme:";
			}
			else if (textId == CompareId)
			{
				return isRussian ? "Сравнить" : "Compare";
			}

			// An id not listed in TextIds gets an empty string rather than an exception.
			return "";
		}
	}
}
