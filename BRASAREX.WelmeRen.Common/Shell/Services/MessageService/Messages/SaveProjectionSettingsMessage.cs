/*
 * Carries a projection-settings JSON string through the message service; the constructor throws
 * ArgumentNullException on null, so ProjectionSettingsJson is never null, though it may be empty.
 */
using System;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages
{
    /// <summary>
    /// Сообщение о сохранении параметров проецирующего оборудования в проект схемы.
    /// </summary>
    public class SaveProjectionSettingsMessage : Message
    {
        public string ProjectionSettingsJson { get; }

        public SaveProjectionSettingsMessage([NotNull] string projectionSettingsJson)
        {
            ProjectionSettingsJson = projectionSettingsJson ?? throw new ArgumentNullException(nameof(projectionSettingsJson));
        }
    }
}
