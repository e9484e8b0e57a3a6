/*
 * Abstract base of every payload that MessageMediator's Send delivers.
 */
namespace BRASAREX.WelmeRen.Common.MessageService
{
    public abstract class Message
    {
    }
}
