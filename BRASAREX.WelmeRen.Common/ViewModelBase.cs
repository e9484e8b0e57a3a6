using System;
using System.ComponentModel;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Базовый класс для всех ViewModel, который обеспечивает базовую функциональность INotifyPropertyChanged
	/// для уведомления об изменениях свойств.
	/// Основные функции: уведомление об изменениях свойств, поддержка привязки данных в XAML.
	/// </summary>
	public abstract class ViewModelBase : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Событие, возникающее при изменении значения свойства.
        /// Используется для уведомления привязки данных об обновлениях в ViewModel.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Виртуальный метод для вызова события PropertyChanged с заданным именем свойства.
        /// Позволяет переопределить поведение в производных классах.
        /// </summary>
        /// <param name="propertyName">Имя свойства, значение которого изменилось</param>
        /// <exception cref="ArgumentNullException">Выбрасывается, если propertyName равно null</exception>
        /// <remarks>
        /// Используйте как: RaisePropertyChanged("PropertyName")
        /// Этот метод должен вызываться при каждом изменении значения свойства, чтобы обеспечить
        /// правильное обновление UI и привязок данных.
        /// </remarks>
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string
            propertyName = null)
        {
            // A null name is rejected, but an empty string passes through; by WPF convention an
            // empty name tells bindings that all properties changed. Handlers run synchronously on
            // the calling thread before this method returns.
            if (propertyName == null)
                            throw new ArgumentNullException(nameof(propertyName));

            // Получить событие и безопасно вызвать его
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Вызывает PropertyChanged для свойства, заданного выражением: RaisePropertyChanged(() => Property).
        /// </summary>
        protected void RaisePropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(((System.Linq.Expressions.MemberExpression)propertyExpression.Body).Member.Name);
        }

    }
}
