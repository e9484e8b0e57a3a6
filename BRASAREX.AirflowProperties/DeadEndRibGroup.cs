using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	/// <summary>
	/// Одна тупиковая ветвь. 
	/// </summary>
	public sealed class DeadEndRibGroup
	{
		/// <summary> Тупиковые узелы</summary>
		public List<IRibEndNode> PendantEndNodes { get; set; }

		/// <summary> Пройденные ветви с обратной стороны пункта.</summary>
		public List<IRib> PassedRibs { get; set; }
	}
}
