namespace BRASAREX.AirflowProperties
{
	/// <summary>
	/// Сервис расчета избыточного давления воздуха в горной выработке
	/// </summary>
	public interface IRibAirWeightPressureCalculateService
	{
		/// <summary>
		/// Works on the rib passed in and returns nothing, so the result can only reach the caller
		/// through that rib.
		/// </summary>
		void AirWeightPressureCalculate(AiredRib rib);
	}
}
