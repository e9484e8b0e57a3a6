/*
 * Tracks changes to a named file, running the given action; StopTracking ends tracking.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public interface IFileChangeTrackingService
    {
        void TrackChanges(string fileName, Action updateAction);

        void StopTracking();
    }
}
