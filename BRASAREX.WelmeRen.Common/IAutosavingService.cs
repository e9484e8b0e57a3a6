/*
 * Controls autosaving: run, suspend, resume, abort, or cancel a pending save.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IAutosavingService
    {
        void Run();

        void Suspend();

        void Resume();

        void Abort();

        void CancelPendingSave();
    }
}
