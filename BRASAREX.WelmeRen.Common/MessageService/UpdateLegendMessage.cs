/*
 * Data-free message; subscribers react to its type alone.
 */
namespace BRASAREX.WelmeRen.Common.MessageService
{
    public class UpdateLegendMessage: Message
    {
        public UpdateLegendMessage()
        {

        }
    }
}
