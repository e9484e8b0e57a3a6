namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Stores check result
	/// </summary>
	public class CheckResult
	{
		/// <summary>
		/// A need to create CheckResult object
		/// </summary>
		/// <param name="errorWasFound">True if error was found, false if check doesn't contain eror</param>
		/// <param name="errorMessage">Error message text</param>
		public CheckResult(bool errorWasFound = false, string errorMessage = "")
		{
			// With the default arguments this describes a passed check: no error and an empty
			// message. Both values are fixed after construction.
			ErrorWasFound = errorWasFound;
			ErrorMessage = errorMessage;
		}

		public bool ErrorWasFound { get; private set; }
		public string ErrorMessage { get; private set; }
	}
}
