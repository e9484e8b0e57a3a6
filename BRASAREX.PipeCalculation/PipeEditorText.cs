using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Localisable text for PipeEditor window.
	/// </summary>
	class PipeEditorText : IUITextModule
	{
		#region IUITextModule members

		/// <summary>
		/// Gets the list of text Ids that are supported by the module.
		/// </summary>
		/// <value>Enumerable list of text Ids.</value>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				// Every Id that Text answers must also be yielded here, or the shell will not
				// route it to this module.
				yield return PipeEditorText.TitleId;
				yield return PipeEditorText.PipeNameWatermarkId;
				yield return PipeEditorText.PipeNameId;
				yield return PipeEditorText.DeleteTypeId;
				yield return PipeEditorText.PipeDiameterId;
				yield return PipeEditorText.WallThicknessId;
				yield return PipeEditorText.WallThicknessTooltipId;
				yield return PipeEditorText.PipeTypeColorId;
				yield return PipeEditorText.MaxVelocityId;
				yield return PipeEditorText.MaxVelocityTooltipId;
				yield return PipeEditorText.DefaultPipeTypeId;
			}
		}

		/// <summary>
		/// Gets the string which corresponds to the specified text Id and language Id.
		/// </summary>
		/// <param name="textId">Text Id.</param>
		/// <param name="languageId">Language Id.</param>
		/// <returns>Localised text string corresponding to the specified text Id and language Id.</returns>
		/// <remarks>If the module does not support a text Id, empty string is returned.</remarks>
		public string Text(Guid textId, Guid languageId)
		{
			// Any language Id other than English falls through to the Russian strings.
			bool isEnglish = (languageId == EnglishUILanguage.IdValue);

			if (textId == PipeEditorText.TitleId) return isEnglish ? "Pipe Types" : "Типы труб";
			if (textId == PipeEditorText.PipeNameId) return isEnglish ? "Name" : "Название";
			// These three lines decide the language from the global IoC setting and not from
			// languageId, so they can differ from the rest of the window when the two do not
			// agree.
			if (textId == PipeEditorText.PipeNameWatermarkId) return IoC.LanguageIsEnglish ? "Type the name of a new pipe type" : "Укажите название нового типа";
			if (textId == PipeEditorText.DeleteTypeId) return IoC.LanguageIsEnglish ? "Delete the pipe type" : "Удалить тип трубы";
			if (textId == PipeEditorText.PipeDiameterId) return IoC.LanguageIsEnglish ? "Diameter" : "Диаметр";

			if (textId == PipeEditorText.WallThicknessId) return isEnglish ? "Walls" : "Стенки";
			if (textId == PipeEditorText.WallThicknessTooltipId) return isEnglish ? "Wall thickness" : "Толщина стенок";

			if (textId == PipeEditorText.PipeTypeColorId) return isEnglish ? "Color" : "Цвет";
			
			// "V max" is returned for every language; only its tooltip is translated.
			if (textId == PipeEditorText.MaxVelocityId) return "V max";
			if (textId == PipeEditorText.MaxVelocityTooltipId) return isEnglish ? "Maximum allowable water velocity" : "Максимальная допустимая скорость воды";

			if (textId == PipeEditorText.DefaultPipeTypeId) return isEnglish ? "Default" : "По умолчанию";

			// Ids this module does not own produce an empty string, so a missed Id shows as blank
			// text.
			return "";
		}

		#endregion

		#region Public fields

		/// <summary>
		/// These Guids are the lookup keys that callers and markup hold, so changing one breaks
		/// every reference to it.
		/// </summary>
		public static readonly Guid TitleId = new Guid("fb28a99d-1c07-4388-b565-a0f1790fd29b");
		public static readonly Guid PipeNameId = new Guid("3858e6d8-2445-4d49-b547-7b5c224e0868");
		public static readonly Guid PipeNameWatermarkId = new Guid("50693c3a-b217-481c-b06d-0f604738bb19");
		public static readonly Guid DeleteTypeId = new Guid("2e651d41-a8ff-487a-9992-a90c71f18335");
		public static readonly Guid PipeDiameterId = new Guid("c745a768-244b-44f3-baed-a4c38bc3463e");
		public static readonly Guid WallThicknessId = new Guid("1a272202-1ecc-45ed-89b9-7a08e3d0015c");
		public static readonly Guid WallThicknessTooltipId = new Guid("a26501e9-6f7c-433c-bf61-1307bb312050");
		public static readonly Guid PipeTypeColorId = new Guid("3cd96212-47e8-4de8-bdf1-7289085f9311");

		public static readonly Guid MaxVelocityId = new Guid("a5c33a85-8c90-4c8e-98ed-e6dfec1b02e9");
		public static readonly Guid MaxVelocityTooltipId = new Guid("ef463892-7b8e-4005-839d-3d81e02d88e2");

		public static readonly Guid DefaultPipeTypeId = new Guid("5ae3df19-3e14-4f2f-a742-7c06a838706f");
		#endregion
	}
}
