/*
 * Data-free message sent through the mediator; subscribers react to its type alone.
 */
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages
{
    public class CloseIterationArchiveMessage : Message
    {
        public CloseIterationArchiveMessage()
        {
        }
    }
}
