/*
 * Supplies English or Russian captions for the curve-creation form, keyed by three fixed Guid
 * identifiers. TextIds lists those keys, and Text resolves one key for a given language.
 */
namespace BRASAREX.AirflowCalculation
{
    using System;
    using System.Collections.Generic;
    using BRASAREX.WelmeRen.Common;


    internal class CreateCurveFormText : IUITextModule
    {

        public static readonly Guid TitleId = new Guid("159e1570-cb91-4213-9df6-7cc9e5b3e553");
        public static readonly Guid AngleId = new Guid("52af65ea-6c66-481f-8654-8d9dc78986c8");
        public static readonly Guid ReverseId = new Guid("c68ff9e8-2071-422d-9464-2d13092c74dc");



        //

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return AngleId;
                yield return ReverseId;

            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English falls back to the Russian caption.
            bool isEngLanguage = (languageId == EnglishUILanguage.IdValue);
            if (textId == TitleId)
            {
                return (isEngLanguage ? "Create new curve" : "Добавление новой характеристики");
            }
            if (textId == AngleId)
            {
                return (isEngLanguage ? "Angle:" : "Угол:");
            }
            if (textId == ReverseId)
            {
                return (isEngLanguage ? "Reverse" : "Реверс");
            }
            // An unknown id yields an empty string in every language, not an exception.
            return "";
        }
    }
}
