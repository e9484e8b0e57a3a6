namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Контекст данных контекстной вкладки выработки (разметка не привязывает свойств).
	/// </summary>
	internal class RibContextualTabVM : WelmeRen.Common.ViewModelBase
	{
	}
}
