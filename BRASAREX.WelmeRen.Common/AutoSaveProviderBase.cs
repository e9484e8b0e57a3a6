/*
 * Gives file-backed providers default auto-save hooks: AutoSave returns false and
 * DeleteAutoSaveFile does nothing.
 */
namespace BRASAREX.WelmeRen.Common
{
    public abstract class AutoSaveProviderBase : FileDataProviderBase, IAutoSaveProvider
    {
        public virtual bool AutoSave()
        {
            return false;
        }

        public virtual void DeleteAutoSaveFile() { }
    }
}
