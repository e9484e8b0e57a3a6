using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

namespace BRASAREX
{
    /// <summary>
    /// Результат показа сообщения в списке
    /// </summary>
    public class SchemaControlCheckResultVM : ViewModelBase
    {
        //Команда запуска
        private RelayCommand _showCommand;

        /// <summary>
        /// Результат проверки
        /// </summary>
        public VerificationResult Result { get; set; }

        /// <summary>
        /// Команда запуска
        /// </summary>
        public ICommand ShowCommand => _showCommand ?? (_showCommand = new RelayCommand(args => ExecuteCommand()));

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SchemaControlCheckResultVM()
        {

        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="result"> Результат проверки</param>
        public SchemaControlCheckResultVM(VerificationResult result)
        {
            // Null is rejected here. The parameterless constructor leaves Result null, and
            // ErrorObjects, Icon and ShowCommand all read it, so Result must be set before they
            // are used.
            if (result == null)
                throw new ArgumentNullException(nameof(result));

            Result = result;

            // The messages are taken once here. Later changes to Result's messages do not reach
            // these properties.
            ErrorMessage = result.ErrorMessage;

            CommentMessage = result.CommentMessage;
        }

        /// <summary>
        /// Сообщение
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Комментарий
        /// </summary>
        public string CommentMessage { get; set; }

        /// <summary>
        /// Объекты на схеме
        /// </summary>
        public List<Guid> ErrorObjects => Result.ErrorObjects;

        /// <summary>
        /// Id скрытого объекта
        /// </summary>
        public Guid? HiddenField { get; set; }

        /// <summary>
        /// Иконка серьезности ошибки
        /// </summary>
        public ImageSource Icon
        {
            get
            {
                // Any other severity gets no icon. The drawing is loaded again on every read.
                switch (Result.Severity)
                {
                    case ErrorSeverities.Error:
                        return UIHelpers.LoadDrawing("/Resources/Images/error.xaml");
                    case ErrorSeverities.Warning:
                        return UIHelpers.LoadDrawing("/Resources/Images/warning.xaml");
                }

                return null;
            }
        }

        /// <summary>
        /// Запустить команду
        /// </summary>
        private void ExecuteCommand()
        {
            // HiddenField may be null and is passed on as it is. With no Inspector, nothing runs.
            var frame = HiddenField;

            Result.Inspector?.ExecuteCommand(frame);
        }
    }
}
