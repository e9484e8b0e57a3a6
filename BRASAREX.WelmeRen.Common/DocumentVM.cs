using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.IO;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// This is a list item wrapping exactly one Document; the constructor rejects null.
	/// </summary>
	public class DocumentVM : ViewModelBase
	{
		private readonly Document _document;
		private BitmapSource _iconImage;
		private bool _isSelected;


		/// <summary>
		/// Initializes a new document item
		/// </summary>
		/// <param name="document"></param>
		public DocumentVM(Document document)
		{
			if (document == null)
				throw new ArgumentNullException(nameof(document));
			_document = document;
		}


		/// <summary>
		/// Gets the document
		/// </summary>
		public Document Document
		{
			get { return _document; }
		}

		/// <summary>
		/// Gets the text to be displayed in the grid
		/// </summary>
		public string DisplayName
		{
			get { return _document.FileName; }
		}

		/// <summary>
		/// Gets the document icon
		/// </summary>
		public BitmapSource Icon
		{
			get
			{
				// try to resolve the icon from files extension
				if (_iconImage == null)
				{
					// The icon is built on the first read and cached. It is looked up by file
					// extension, and the bundled document.png is used when IconFromExtension
					// returns null.
					var icon = WindowsIcons.IconFromExtension(Path.GetExtension(_document.FileName), WindowsIcons.SystemIconSize.Small);
					if (icon != null)
						_iconImage = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, new Int32Rect(0, 0, icon.Width, icon.Height), BitmapSizeOptions.FromEmptyOptions());
					else
						_iconImage = UIHelpers.CreateImageSource(@"/Resources/Images/document.png", UriKind.RelativeOrAbsolute);
				}
				return _iconImage;
			}
		}

		/// <summary>
		/// Gets or sets whether the item was selected in a list
		/// </summary>
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (_isSelected == value)
					return;
				_isSelected = value;
				RaisePropertyChanged(nameof(IsSelected));
			}
		}
	}
}
