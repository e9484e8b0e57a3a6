/*
 * When a rib is split in two, marks the node where the new rib starts as a pipe joint. Restore has
 * nothing to undo, and CreateNew returns a fresh handler.
 */
using System;
using BRASAREX.PipeProperties;
using BRASAREX.WelmeRen.Common;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Обработчик, который вызывается при раздевлении ветви.
	/// </summary>
	internal class PipeRibSplitHandler : IRibSplitHandler
    {
		#region IRibSplitHandler Members

		public void Split(IRib oldRib, IRib newRib)
		{
            if (oldRib == null) throw new ArgumentNullException("oldRib");
            if (newRib == null) throw new ArgumentNullException("newRib");
			// Only newRib.FromNode changes. oldRib is checked for null and then not used.
			RibEndNodeProperties.SetNodeType(newRib.FromNode, NodeTypes.PipeJoint);
		}

		public void Restore()
		{
			// Нечего восстанавливать
		}


		public IRibSplitHandler CreateNew()
		{
            return new PipeRibSplitHandler();
        }


        #endregion
    }
}
