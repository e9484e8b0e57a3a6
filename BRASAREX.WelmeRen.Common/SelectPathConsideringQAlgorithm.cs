/*
 * Supplies the base path selection with two rib filters that depend on the sign of Q, so a rib
 * with Q equal to zero passes either filter from either end.
 */
using System;
using System.ComponentModel;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Выбор пути с учетом потока
	/// </summary>
	public abstract class SelectPathConsideringQAlgorithm : SelectPathAlgorithm
	{
		[Localizable(false)]
		protected override Func<IRibEndNode, IRib, bool> PathFilter
		{
			get
			{
				return (node, rib) =>
				{
					return (rib.FromNode == node && rib.Q >= 0) || (rib.ToNode == node && rib.Q <= 0);
				};
			}
		}

		[Localizable(false)]
		protected override Func<IRibEndNode, IRib, bool> FirstRibEndNodeFilter
		{
			get
			{
				return (node, rib) =>
				{
					// This is the mirror of PathFilter: for Q = 5, the rib passes only at its
					// ToNode, and for Q = -5, only at its FromNode.
					return (rib.ToNode == node && rib.Q >= 0) || (rib.FromNode == node && rib.Q <= 0);
				};
			}
		}

	}
}
