/*
 * A named method executed against a data context, returning a bool.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IExternalMethod
    {
        string MethodName { get; }

        bool Execute(object dataContext);
    }
}
