/*
 * Provides a description indicator for rib end nodes through both the end-node indicator interface
 * and the generic object indicator interface, so the same text can be read from an IRibEndNode or
 * from any object with custom fields. Pipe joints never show it. Other nodes show it when the
 * description display mode is on or when they carry this indicator's id.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	public class NodeDescriptionIndicator : IRibEndNodeIndicator, IObjectIndicator
	{
		public readonly Guid IdValue = new Guid("BF18C6D2-7206-4977-8840-2641FDA73AF8");

		public double OrderIndex => 8.0;

		public string UnitOfMeasure => "";

		public Guid Id => IdValue;

		public string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Описание";
				}
				return "Description";
			}
		}

		public string GroupName => IoC.Language.Text(CommonUITextModule.WaterPipesId);

		public double GroupIndex => 6.0;

		public string ShortDisplayName => "";

		public bool IsSearchVisible => false;

		public bool IsDisplayed(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			// The joint check runs first, so a joint stays hidden even while the description mode
			// is enabled.
			if (RibEndNodeProperties.NodeType(ribEndNode) == NodeTypes.PipeJoint)
			{
				return false;
			}
			if (IoC.Scene.HasDisplayModeEnabled(DisplayNodeDescription.ModeId))
			{
				return true;
			}
			return ObjectWithIndicators.HasIndicator(ribEndNode, IdValue);
		}

		public object Value(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			return RibEndNodeProperties.Description(ribEndNode);
		}

		public string ValueStr(IObjectWithCustomFields visualObject)
		{
			if (visualObject == null)
			{
				throw new ArgumentNullException("visualObject");
			}
			// Objects that are not rib end nodes get null instead of an exception; only a null
			// argument throws.
			IRibEndNode ribEndNode = visualObject as IRibEndNode;
			if (!(visualObject is IRibEndNode))
			{
				return null;
			}
			return RibEndNodeProperties.Description(ribEndNode);
		}
	}
}
