/*
 * Wraps one PositionRib link between a rib and a position, so a relation list can label it as
 * colored or not and delete it.
 */
namespace BRASAREX.EmergencyPlan
{
	using System;
	using BRASAREX.WelmeRen.Common;

	/// <summary>
	/// Отношения с видом связи "Позиция - положение"
	/// </summary>
	public class PositionLocationRelationVM : RibPositionRelationVM
	{
		public PositionRib Link
		{
			get;
			private set;
		}

		public PositionLocationRelationVM(Modes currentMode, IRib rib, INode position, PositionRib link) 
			: base(currentMode, rib, position)
		{
			// A link is required because both deletion and the label read it.
			if(link == null)
			{
				throw new ArgumentNullException(@"link");
			}
			Link = link;
		}

		/// <summary>
		/// Deletion removes the link by the link's own position and rib id.
		/// </summary>
		protected override void DeleteLinkInternal()
		{
			(new RemovePositionRibCommand(Link.Position, Link.RibId)).Execute().Register(); 
		}

		public override string LinkDisplayName
		{
			get
			{
				// The label depends only on HasPositionColor; the language flag picks the English
				// or Russian text.
				if (Link.HasPositionColor)
				{
					return IoC.LanguageIsEnglish ? @"Colored" : @"С закраской";
				}
				return IoC.LanguageIsEnglish ? @"Not colored" : @"Без закраски";
			}
		}
	}
}
