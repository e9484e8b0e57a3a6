namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// A data provider that accesses WelmeRen database data
	/// </summary>
	public class VanillaDataProvider : DataProviderBase
	{
		/// <summary>
		/// Returns an empty string rather than null.
		/// </summary>
		public override string SchemaName
		{
			get { return string.Empty; }
		}
	}
}
