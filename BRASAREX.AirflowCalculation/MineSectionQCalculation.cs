using System;
using System.Collections.Generic;
using System.Linq;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Spreads a 0-or-1 mark from the start workings through the network along the airflow, mixing
	/// the mark at nodes by flow weight, then averages the node marks of the target section
	/// weighted by their inflow.
	/// </summary>
	internal class MineSectionQCalculation
	{
		#region PathInfo - вспомогательная структура

		private struct PathInfo
		{
			public IRib NextRib;
			public IRib PreviousRib;
			public IRibEndNode NextEndNode;
			public IRibEndNode PreviousEndNode;
			/// <summary>
			/// Number of steps from a start working; paths longer than MaxPathLength are dropped
			/// when dequeued.
			/// </summary>
			public int PathLength;
			public double RibValue;
		}

		#endregion
		/// <summary>
		/// Порог выработок с пренебрежительно малым значением расхода
		/// </summary>
		public const double MinQ = 0.1;

		private QProperties _property; //свойство (У100, У0, У200)
		/// <summary>
		/// Caps how far propagation travels, which also stops it cycling forever around a loop in
		/// the network.
		/// </summary>
		private int _maxPathLength = 100; //максимальная длина пути от начальной выработки
		/// <summary>
		/// Propagation past a node stops once its value changes by no more than this amount.
		/// </summary>
		private double _epsilon = 0.01; //точность

		//список найденных выработок сечения
		private readonly HashSet<IRib> _targetSectionRibs = new HashSet<IRib>();

		//список выработок родительского сечения
		private readonly HashSet<IRib> _parentSectionRibs = new HashSet<IRib>();

		//список выработок остальных сечений
		private readonly HashSet<IRib> _otherSectionsRibs = new HashSet<IRib>();

		//список выработок для начала поиска
		private readonly HashSet<IRib> _startRibs = new HashSet<IRib>();
		private readonly HashSet<IRib> _endRibs = new HashSet<IRib>();

		private readonly Dictionary<IRibEndNode, double> _endNodeValues = new Dictionary<IRibEndNode, double>();
		private readonly Dictionary<IRib, double> _ribValues = new Dictionary<IRib, double>();

		/// <summary>
		/// целевое сечение
		/// </summary>
		public MineSection TargetSection
		{get; private set;}

		/// <summary>
		/// Свойство (У100, У0, У200)
		/// </summary>
		public QProperties PropertyType
		{
			get { return _property; }
			set { _property = value; }
		}

		/// <summary>
		/// рассчитанное значение
		/// </summary>
		public double CalculatedValue
		{get; private set;}

		/// <summary>
		/// Максимальная длина пути от начальной выработки
		/// </summary>
		public int MaxPathLength
		{
			get { return _maxPathLength; }
			set
			{
				// Values below 1 are ignored, so the path length always stays at least 1.
				if (value < 1)
					return;
				_maxPathLength = value;
			}
		}

		/// <summary>
		/// Точность
		/// </summary>
		public double Epsilon
		{
			get { return _epsilon; }
			set
			{
				// Zero and negative values are ignored, because a non-positive tolerance would
				// never end a cycle early.
				if (value <= 0)
					return;
				_epsilon = value;
			}
		}

		public MineSectionQCalculation(MineSection targetSection)
		{
			if (targetSection == null)
				throw new ArgumentNullException("targetSection");
			TargetSection = targetSection;
		}

		/// <summary>
		/// Основной метод для расчета
		/// </summary>
		public MineSectionQCalculation Run()
		{
			// Order matters: propagation needs the collected sets, and the result needs the node
			// values from propagation.
			PopulateRibs();
			DistributeRibValues();
			CalculateResultValue();
			return this;
		}

		/// <summary>
		/// Забираем выработки из сечений
		/// </summary>
		private void PopulateRibs()
		{
			_targetSectionRibs.Clear();
			_parentSectionRibs.Clear();
			_otherSectionsRibs.Clear();
			_startRibs.Clear();
			_endRibs.Clear();

			//забираем выработки из целевого сечения
			var targetRibs = TargetSection.Ribs();
			for (int i = 0; i < targetRibs.Count; i++)
			{
				_targetSectionRibs.Add(targetRibs[i]);
			}

			//забираем выработки из родительского сечения
			MineSection parentSection = TargetSection.Parent();
			// Without a parent section, no other sections are collected, so only the target
			// section can supply start workings.
			if (parentSection == null)
				return;

			var parentSectionRibs = parentSection.Ribs(); 
			for (int i = 0; i < parentSectionRibs.Count; i++)
			{
				_parentSectionRibs.Add(parentSectionRibs[i]);
			}

			//забираем выработки из остальных сечения
			foreach (var childSection in parentSection.ChildSections)
			{
				// The target section is skipped here so its workings never enter the
				// other-sections set.
				if (childSection == TargetSection)
					continue;

				var ribs = childSection.Ribs();
				for (int i = 0; i < ribs.Count; i++)
				{
					IRib rib = ribs[i];
					if (_otherSectionsRibs.Contains(rib))
						continue;
					_otherSectionsRibs.Add(rib);
				}
			}
		}

		/// <summary>
		/// Значение выработки для целевого сечения
		/// </summary>
		/// <returns></returns>
		private double ValueForTargetSection()
		{
			// These per-property values are currently read into locals that go unused; the starts
			// themselves are chosen by the startPaths flag.
			if (PropertyType == QProperties.UsedAir)
			{
				return 0;
			}
			
			if (PropertyType == QProperties.Resource)
			{
				return 1.0;
			}
			
			return 0.0;
		}

		/// <summary>
		/// Значение выработки для остальных сечений
		/// </summary>
		private double ValueForOtherSections()
		{
			if (PropertyType == QProperties.UsedAir)
			{
				return 1.0;
			}

			if (PropertyType == QProperties.Resource)
			{
				return 0.0;
			}

			return 1.0;
		}

		/// <summary>
		/// Размазывание значений по выработкам
		/// </summary>
		private void DistributeRibValues()
		{
			_ribValues.Clear();
			_endNodeValues.Clear();
			var pathInfos = new Queue<PathInfo>();

			//поиск начальных выработок (в целевом сечении)
			FindStartRibsOnTargetSection(pathInfos);

			//поиск начальных выработок (в остальных сечениях)
			FindStartRibsOnOtherSections(pathInfos);

			//циклическая обработка
			while (pathInfos.Count > 0)
			{
				PathInfo pathInfo = pathInfos.Dequeue();
				IRib nextRib = pathInfo.NextRib;
				// Over-long paths are dropped with no value written, which limits how far the
				// search reaches.
				if (pathInfo.PathLength > _maxPathLength)
					continue;

				//Если выработка - начальная то устанавливаем ей значение
				if (_startRibs.Contains(nextRib))
				{
					// A start working is always forced back to 1, and an end working to 0,
					// whatever value reached it along the path.
					pathInfo.RibValue = 1;
				}
				else if (_endRibs.Contains(nextRib))
					pathInfo.RibValue = 0;

				IRibEndNode node = pathInfo.NextEndNode;

				//Если для узла уже расчитано значение
				//то пересчитываем
				if (_endNodeValues.ContainsKey(node))
				{
					double nodeValue = _endNodeValues[node];

					//устанавливаем значение выработки
					SetRibValue(nextRib, pathInfo.RibValue);

					//устанавливаем значение предыдущего узла
					double prevNodeValue = CalculateEndNodeValue(pathInfo.PreviousEndNode);
					SetEndNodeValue(pathInfo.PreviousEndNode, prevNodeValue);

					//рассчитываем значение конечного узла
					double newNodeValue = CalculateEndNodeValue(node);
					// The node changed by no more than epsilon, so the downstream propagation is
					// cut off here.
					if (Math.Abs(newNodeValue - nodeValue) <= _epsilon)
						continue;

					SetEndNodeValue(node, newNodeValue);
					// A revisited node whose value moved beyond epsilon pushes its new value
					// further downstream.
					FindNextRibs(pathInfo, pathInfos);
					continue;
				}

				//У выработки еще нет значения (и у конечного узла тоже)
				SetRibValue(nextRib, pathInfo.RibValue);

				//устанавливаем значение предыдущего узла
				double prevNodeValue2 = CalculateEndNodeValue(pathInfo.PreviousEndNode);
				SetEndNodeValue(pathInfo.PreviousEndNode, prevNodeValue2);

				//рассчитываем значение конечного узла
				double newNodeValue2 = CalculateEndNodeValue(node);
				SetEndNodeValue(node, newNodeValue2);
				FindNextRibs(pathInfo, pathInfos);
			}
		}

		/// <summary>
		/// Поиск выработок для старта в целевом сечении
		/// </summary>
		private void FindStartRibsOnTargetSection(Queue<PathInfo> pathInfos)
		{
			var processedNodes = new HashSet<IRibEndNode>();
			var ribs = _targetSectionRibs.ToList();
			for (int i = 0; i < ribs.Count; i++)
			{
				IRib rib = ribs[i];
				double value = ValueForTargetSection();
				IRibEndNode fromNode = rib.FromNode;
				if (!processedNodes.Contains(fromNode))
				{
					// The starts are target-section workings only in recirculation mode; otherwise
					// they are recorded as end workings.
					FindStartRibsNearNode(fromNode, _targetSectionRibs, pathInfos, PropertyType == QProperties.Recirculation);
					processedNodes.Add(fromNode);
				}

				IRibEndNode toNode = rib.ToNode;
				if (!processedNodes.Contains(toNode))
				{
					FindStartRibsNearNode(toNode, _targetSectionRibs, pathInfos, PropertyType == QProperties.Recirculation);
					processedNodes.Add(toNode);
				}
			}
		}

		/// <summary>
		/// Поиск выработок для старта в остальных сечениях
		/// </summary>
		private void FindStartRibsOnOtherSections(Queue<PathInfo> pathInfos)
		{
			var processedNodes = new HashSet<IRibEndNode>();
			var ribs = _otherSectionsRibs.ToList();
			for (int i = 0; i < ribs.Count; i++)
			{
				IRib rib = ribs[i];
				double value = ValueForOtherSections();
				IRibEndNode fromNode = rib.FromNode;
				if (!processedNodes.Contains(fromNode))
				{
					// In used-air mode the other sections provide the starts; otherwise their
					// workings become end workings.
					FindStartRibsNearNode(fromNode, _otherSectionsRibs, pathInfos, PropertyType == QProperties.UsedAir);
					processedNodes.Add(fromNode);
				}

				IRibEndNode toNode = rib.ToNode;
				if (!processedNodes.Contains(toNode))
				{
					FindStartRibsNearNode(toNode, _otherSectionsRibs, pathInfos, PropertyType == QProperties.UsedAir);
					processedNodes.Add(toNode);
				}
			}
		}

		/// <summary>
		/// Поиск начальных выработок для сечения возле узла
		/// </summary>
		private void FindStartRibsNearNode(IRibEndNode endNode, HashSet<IRib> areaRibs, Queue<PathInfo> pathInfos, bool startPaths)
		{
			var ribs = endNode.AdjacentRibs;
			// A node counts only if air leaves it through some working outside the area; otherwise
			// the area has no boundary there.
			bool atLeastOneRibExists = ribs.Any(r => !areaRibs.Contains(r) && ((r.FromNode == endNode && r.Q > MinQ) || (r.ToNode == endNode && r.Q < -MinQ)));
			if (!atLeastOneRibExists)
				return;
			for (int i = 0; i < ribs.Count; i++)
			{
				IRib rib = ribs[i];
				double q = rib.Q;
				if (!areaRibs.Contains(rib))
					continue;

				// Only an area working that brings air into the node counts: Q above MinQ at its
				// To end or below -MinQ at its From end.
				if (q > MinQ && rib.ToNode == endNode ||
					q < -MinQ && rib.FromNode == endNode)
				{
					if (startPaths)
					{
						if (!_startRibs.Contains(rib))
						{
							pathInfos.Enqueue(new PathInfo
							{
								NextRib = rib,
								NextEndNode = rib.ToNode == endNode ? rib.ToNode : rib.FromNode,
								PreviousEndNode = rib.ToNode == endNode ? rib.FromNode : rib.ToNode,
								PathLength = 1,
								RibValue = 1
							});
							// A start is marked as 1 on enqueue, so it already has a value before
							// its path is dequeued.
							SetRibValue(rib, 1.0);
							_startRibs.Add(rib);
						}
					}
					else if (!_endRibs.Contains(rib))
					{
						_endRibs.Add(rib);
					}
				}
			}
		}

		/// <summary>
		/// устанавливает значение конца выработки
		/// </summary>
		private void SetEndNodeValue(IRibEndNode endNode, double value)
		{
			if (!_endNodeValues.ContainsKey(endNode))
			{
				_endNodeValues.Add(endNode, value);
				return;
			}

			_endNodeValues[endNode] = value;
		}

		/// <summary>
		/// Значение конца выработки
		/// </summary>
		private double EndNodeValue(IRibEndNode endNode)
		{
			if (_endNodeValues.ContainsKey(endNode))
				return _endNodeValues[endNode];

			return 0.0;
		}

		/// <summary>
		/// Устанавливает значение выработки
		/// </summary>
		private void SetRibValue(IRib rib, double value)
		{
			if (_ribValues.ContainsKey(rib))
			{
				_ribValues[rib] = value;
				return;
			}
			_ribValues.Add(rib, value);
		}

		/// <summary>
		/// Вычисляет значение конца выработки
		/// </summary>
		private double CalculateEndNodeValue(IRibEndNode endNode)
		{
			// The node value is a flow-weighted mix of its inflows. Example: inflows of 3 carrying
			// 1 and 1 carrying 0 give 3/4 = 0.75 when balanced.
			double result = 0;
			double inputQSum = 0;
			double outputQSum = 0;
			var ribs = endNode.AdjacentRibs;
			for (int i = 0; i < ribs.Count; i++)
			{
				IRib rib = ribs[i];
				double q = rib.Q;
				double absQ = Math.Abs(q);
				// Workings whose absolute flow is below MinQ count neither as inflow nor as
				// outflow.
				if (absQ < MinQ)
					continue;

				if (endNode == rib.ToNode && q > 0 ||
					endNode == rib.FromNode && q < 0)
				{
					double value = _ribValues.ContainsKey(rib) ? _ribValues[rib] : 0.0;
					result += value * absQ;
					inputQSum += absQ;
				}
				else
					outputQSum += absQ;
			}
			// When inflow and outflow differ by MinQ or more, the larger sum is used as the
			// divisor. Example: in 2, out 4, weighted sum 2 gives 0.5.
			if (Math.Abs(inputQSum - outputQSum) < MinQ)
			{
				if (inputQSum > 0)
					result = result / inputQSum;
			}
			else
			{
				double max = Math.Max(inputQSum, outputQSum);
				if (max > 0)
					result = result / max;
			}

			return result;
		}

		/// <summary>
		/// Найти выходящие выработки
		/// </summary>
		private void FindNextRibs(PathInfo pathInfo, Queue<PathInfo> pathInfos)
		{
			IRibEndNode endNode = pathInfo.NextEndNode;
			double endNodeValue = EndNodeValue(endNode);
			var ribs = endNode.AdjacentRibs;
			for (int i = 0; i < ribs.Count; i++)
			{
				IRib rib = ribs[i];
				double q = rib.Q;
				if (Math.Abs(q) < MinQ)
					continue;

				if (q > 0 && endNode == rib.FromNode)
				{
					pathInfos.Enqueue(new PathInfo
					{
						NextEndNode = rib.ToNode,
						PreviousEndNode = rib.FromNode,
						NextRib = rib,
						PreviousRib = pathInfo.NextRib,
						PathLength = pathInfo.PathLength + 1,
						RibValue = endNodeValue
					});
				}
				else if (q < 0 && endNode == rib.ToNode)
				{
					pathInfos.Enqueue(new PathInfo
					{
						NextEndNode = rib.FromNode,
						PreviousEndNode = rib.ToNode,
						NextRib = rib,
						PreviousRib = pathInfo.NextRib,
						PathLength = pathInfo.PathLength + 1,
						RibValue = endNodeValue
					});
				}
			}
		}

		/// <summary>
		/// Рассчитать итоговое значение
		/// </summary>
		private void CalculateResultValue()
		{
			CalculatedValue = 0.0;
			double inputQSum = 0;
			var processedNodes = new HashSet<IRibEndNode>();
			var ribs = _targetSectionRibs.ToList();
			for (int i = 0; i < ribs.Count; i++)
			{
				IRib rib = ribs[i];
				IRibEndNode endNode = rib.FromNode;
				if (!processedNodes.Contains(endNode))
				{
					double endNodeValue = EndNodeValue(endNode);
					double sectionInputQ = TargetSectionInputQ(endNode);
					processedNodes.Add(endNode);
					CalculatedValue += endNodeValue*sectionInputQ;
					inputQSum += sectionInputQ;
				}

				endNode = rib.ToNode;
				if (!processedNodes.Contains(endNode))
				{
					double endNodeValue = EndNodeValue(endNode);
					double sectionInputQ = TargetSectionInputQ(endNode);
					processedNodes.Add(endNode);
					CalculatedValue += endNodeValue * sectionInputQ;
					inputQSum += sectionInputQ;
				}
			}
			// If no node feeds the section, the value stays 0.
			if (inputQSum > 0)
				CalculatedValue /= inputQSum;
		}

		/// <summary>
		/// Входящие расходы в целевое сечение
		/// </summary>
		private double TargetSectionInputQ(IRibEndNode endNode)
		{
			double result = 0;
			var ribs = endNode.AdjacentRibs;
			for (int i = 0; i < ribs.Count; i++)
			{
				IRib rib = ribs[i];
				double q = rib.Q;
				if (Math.Abs(q) < MinQ)
					continue;

				if (!_targetSectionRibs.Contains(rib))
					continue;

				if (q > 0 && endNode == rib.ToNode ||
					q < 0 && endNode == rib.FromNode)
				{
					// Flow entering the node through a target working is subtracted, and flow
					// leaving through one is added, so the result is the net flow into the
					// section.
					result -= Math.Abs(q);
				}
				else
					result += Math.Abs(q);
			}
			// Clamped at zero, so a node where the section only drains out adds no weight to the
			// result.
			return Math.Max(result, 0.0);
		}
	}
}
