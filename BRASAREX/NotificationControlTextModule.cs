/*
 * Supplies the one notification UI string. DeleteNotificationId maps to English when the language
 * id is EnglishUILanguage.IdValue and to Russian for any other language, and every other id gives
 * an empty string.
 */
namespace BRASAREX
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using BRASAREX.WelmeRen.Common;



    internal class NotificationControlTextModule : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return DeleteNotificationId;
            }
        }



        public string Text(Guid textId, Guid languageId)
        {
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == DeleteNotificationId)
                return isEnglish ? "Hide" : "Удалить уведомление";

            return "";
        }


        public static readonly Guid DeleteNotificationId = new Guid("33f68566-1678-4f29-8a4e-2455c0ebf935");
    }
}
