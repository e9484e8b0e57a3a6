using System.Collections.Generic;
using BRASAREX.WelmeRen.Common.Common;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages
{
    /// <summary>
    /// Сообщение для отображения окна просмотра архива моделирования
    /// </summary>
    public class ShowIterationArchiveMessage : Message
    {
        /// <summary>
        /// Контейнер с состояниями, предназначенный для просмотра
        /// </summary>
        public IList<IterationData[]> Iterations { get; set; }
    }
}
