/*
 * Deletes a mine section; CreateNew returns a new handler instance.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IMineSectionDeleteHandler
    {
        void Delete(MineSection section);

        IMineSectionDeleteHandler CreateNew();
    }
}
