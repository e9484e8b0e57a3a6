/*
 * Immutable message carrying projection settings as a JSON string. A null string is rejected at
 * construction with ArgumentNullException, but the text itself is not parsed or checked here.
 */
using System;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages
{
    public class LoadProjectionSettingsMessage : Message
    {
        public string ProjectionSettingsJson { get; }

        public LoadProjectionSettingsMessage([NotNull] string projectionSettingsJson)
        {
            ProjectionSettingsJson = projectionSettingsJson ?? throw new ArgumentNullException(nameof(projectionSettingsJson));
        }
    }
}
