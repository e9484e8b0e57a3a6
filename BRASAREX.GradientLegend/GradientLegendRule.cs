using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.GradientLegend
{
  /// <summary>
  /// Правило верификации для легенд градиентов.
  /// </summary>
  internal class GradientLegendRule : IVerificationRule
  {
    #region Поля, свойства и методы

    /// <summary>
    /// The method never awaits, so the task finishes at once with a null result and the rule
    /// reports nothing.
    /// </summary>
    public async Task<Verifications> VerifyAsync(CancellationToken token = default(CancellationToken))
    {
      return null;
    }

    /// <summary>
    /// Метод, исправляющий ошибки.
    /// </summary>
    /// <param name="args">Аргументы команды.</param>
    public void FixCommand(object args = null)
    {
    }

    #endregion
  }
}
