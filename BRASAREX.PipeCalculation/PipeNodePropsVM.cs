/*
 * Presents one or more pipe-network end nodes as a single editable set of properties for a WPF
 * view. Each getter reads a value from every node through RibEndNodeProperties and shows it only
 * when all nodes agree, so a mixed selection shows a blank (null). Each setter writes the same
 * value to every node, converting between display and internal units where a physical quantity is
 * involved. It then raises PropertyChanged for the edited property and for the visibility and
 * computed properties whose getters read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
    class PipeNodePropsVM : ViewModelBase
    {
        /// <summary>
        /// Filled once by the constructor and never changed afterwards; it may be empty when the
        /// constructor gets no arguments.
        /// </summary>
        private List<IRibEndNode> _endNodes = new List<IRibEndNode>();

        /// <summary>
        /// Because of params, calling with no arguments gives an empty array and an empty
        /// selection, while an explicit null array is rejected.
        /// </summary>
        public PipeNodePropsVM(params IRibEndNode[] nodes)
        {
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }
            _endNodes.AddRange(nodes);
        }

        public int? ConsumerType
        {
            // Casts the enum to int so the view can bind it; a mixed selection yields null.
            get { return ForAllNodes<int?>(r => (int)RibEndNodeProperties.ConsumerType(r), (t1, t2) => t1 == t2); }
            set
            {
                // A null value, which is what the view holds for a mixed selection, leaves every
                // node untouched.
                if (!value.HasValue)
                {
                    return;
                }
                var consumerType = (ConsumerTypes)value.Value;
                UpdateAllNodes(node =>
                {
                    RibEndNodeProperties.SetConsumerType(node, consumerType);
                });
                // NodeType and the visibility properties are raised as well, so bound views
                // re-read those getters after the consumer type is written.
                this.RaisePropertyChanged("ConsumerType");
                this.RaisePropertyChanged("NodeType");
                this.RaisePropertyChanged("ParamsVisibility");
                this.RaisePropertyChanged("ConsumerPropsVisibility");
                this.RaisePropertyChanged("TankParamsVisibility");
                this.RaisePropertyChanged("DescriptionVisibility");
            }
        }

        public int? NodeType
        {
            get { return ForAllNodes<int?>(r => (int)RibEndNodeProperties.NodeType(r), (t1, t2) => t1 == t2); }
            set
            {
                if (!value.HasValue)
                {
                    return;
                }
                // The int from the view is cast back to NodeTypes without a range check.
                var nodeType = (NodeTypes)value.Value;
                UpdateAllNodes(node =>
                {
                    RibEndNodeProperties.SetNodeType(node, nodeType);
                });
                this.RaisePropertyChanged("NodeType");
                // The four visibility getters below depend on NodeType, so they must be
                // re-evaluated after it changes.
                this.RaisePropertyChanged("ParamsVisibility");
                this.RaisePropertyChanged("ConsumerPropsVisibility");
                this.RaisePropertyChanged("TankParamsVisibility");
                this.RaisePropertyChanged("DescriptionVisibility");
            }
        }

        public int? NodeTypeResistance
        {
            get { return ForAllNodes<int?>(r=> (int)RibEndNodeProperties.NodeResistanceType(r), (t1,t2)=> t1==t2); }
            set
            {
                if (!value.HasValue)
                {
                    return;
                }
                var nodeTypeResistance = (NodeResistanceTypes)value.Value;
                UpdateAllNodes(node =>
                {
                    RibEndNodeProperties.SetNodeResistanceType(node, nodeTypeResistance);
                });
                this.RaisePropertyChanged("NodeTypeResistance");
                // These two visibility getters test NodeTypeResistance, so they are raised
                // together with it.
                this.RaisePropertyChanged("NodeSpecificRVisibility");
                this.RaisePropertyChanged("OutletHoleDiameterVisibility");
            }
        }

        /// <summary>
        /// When the selection has mixed node types, NodeType is null, and every panel tied to it
        /// collapses.
        /// </summary>
        public Visibility ConsumerPropsVisibility { get { return NodeType == (int)NodeTypes.Consumer ? Visibility.Visible : Visibility.Collapsed; } }
        public Visibility TankParamsVisibility { get { return NodeType == (int)NodeTypes.Tank ? Visibility.Visible : Visibility.Collapsed; } }
        public Visibility NodeSpecificRVisibility { get { return NodeTypeResistance == (int)NodeResistanceTypes.ByHand ? Visibility.Visible : Visibility.Collapsed; } }
        public Visibility OutletHoleDiameterVisibility { get { return NodeTypeResistance == (int)NodeResistanceTypes.DesignData ? Visibility.Visible : Visibility.Collapsed; } }

        public string NodeDescription
        {
            get
            {
                // Shown when the nodes carry different descriptions; for example "A" and "B" give
                // "...", while "A" and "A" give "A".
                string retVal = "...";
                var firstDescription = RibEndNodeProperties.Description(_endNodes.FirstOrDefault());
                if (_endNodes.All(item => RibEndNodeProperties.Description(item).Equals(firstDescription)))
                {
                    retVal = firstDescription;
                }
                return retVal;
            }
            set
            {
                // A null input is stored on each node as an empty string.
                var inputValue = string.Empty;
                if (value != null)
                {
                    inputValue = value as string;
                }
                UpdateAllNodes(node => { RibEndNodeProperties.SetDescription(node, inputValue); });
            }
        }

        public double? HydraulicResistanceSpecific
        {
            // Values closer than 0.1 count as equal; for example 12.34 and 12.40 differ by 0.06,
            // so 12.34, the first node's value, is shown.
            get { return ForAllNodes(r=> RibEndNodeProperties.HydraulicResistanceSpecific(r), (t1,t2)=> Math.Abs((t1.Value - t2.Value)) < 0.1); }
            set
            {
                if (!value.HasValue)
                {
                    return;
                }
                // Stored without unit conversion, unlike the diameter and flow properties.
                var nodeHydrResistance = value;

                UpdateAllNodes(node => 
                {
                    RibEndNodeProperties.SetHydraulicResistanceSpecific(node, nodeHydrResistance);
                });
                this.RaisePropertyChanged("HydraulicResistanceSpecific");
            }
        }

        public double? HydraulicResistanceLocal
        {
            get { return ForAllNodes(r=> RibEndNodeProperties.HydraulicResistanceLocal(r), (t1,t2)=> Math.Abs((t1.Value - t2.Value)) < 0.1); }
            set
            {
                if (!value.HasValue)
                {
                    return;
                }
                var nodeHydrResistance = value;

                UpdateAllNodes(node =>
                {
                    RibEndNodeProperties.SetHydraulicResistanceLocal(node, nodeHydrResistance);
                });
                this.RaisePropertyChanged("HydraulicResistanceLocal");
            }
        }

        public double? OutletHoleDiameter
        {
            get 
            {
                // Compared in internal units with a tighter tolerance of 0.001, then converted for
                // display; a null result passes through to the conversion.
                var diameter = ForAllNodes(r=> RibEndNodeProperties.OutletHoleDiameter(r), (d1,d2)=> Math.Abs((d1.Value - d2.Value)) < 0.001);
        
                return IoC.UnitDisplayValue(PipeDiameterQuantity.IdValue, diameter, true);
            }
            set
            {
                if (!value.HasValue)
                {
                    return;
                }
                // Converts the typed display value back to internal units before it is written to
                // every node.
                var diameter = IoC.UnitInternalValue(PipeDiameterQuantity.IdValue, value, true).Value;
                UpdateAllNodes(node =>
                {
                    RibEndNodeProperties.SetOutletHoleDiameter(node, diameter);
                });
                this.RaisePropertyChanged("OutletHoleDiameter");
                // Also raises ResistanceCalc so bound views re-read the fixed resistance after the
                // diameter changes.
                this.RaisePropertyChanged("ResistanceCalc");
            }
        }

        public string OutletHoleDiameterUnit
        {
            get
            {
                return IoC.UnitStr(PipeDiameterQuantity.IdValue);
            }
        }

        public int OutletHoleDiameterDigits
        {
            get
            {
                return IoC.DigitsAfterComma(PipeDiameterQuantity.IdValue);
            }
        }

        public double? ResistanceCalc
        {
            // Read-only value from GetFixedResistance with a 0.1 tolerance; it has no setter.
            get { return ForAllNodes<double?>(r => RibEndNodeProperties.GetFixedResistance(r), (t1,t2)=> Math.Abs((t1.Value - t2.Value)) < 0.1); }
        }

        public string NodeSpecificRUnit
        {
            get
            {
                return IoC.UnitStr(PipeSpecificRQuantity.IdValue);
            }
        }

        public int NodeSpecificRDigits
        {
            get
            {
                return IoC.DigitsAfterComma(PipeSpecificRQuantity.IdValue);
            }
        }

        public double? FlowDemand
        {
            get 
            {
                // Demand is compared in internal units and converted to display units afterwards.
                var diameter = ForAllNodes<double?>(n => RibEndNodeProperties.FlowDemand(n), (d1,d2)=> Math.Abs((d1.Value - d2.Value)) < 0.1);
        
                return IoC.UnitDisplayValue(WaterFlowQuantity.IdValue, diameter, true);
            }
            set
            {
                if (!value.HasValue)
                {
                    return;
                }
                // The display-to-internal conversion happens once, and the same converted value
                // goes to every node.
                var demand = IoC.UnitInternalValue(WaterFlowQuantity.IdValue, value, true).Value;

                UpdateAllNodes(node =>
                {
                    RibEndNodeProperties.SetFlowDemand(node, demand);
                });
                this.RaisePropertyChanged("FlowDemand");
            }
        }

        public string FlowDemandUnit
        {
            get
            {
                return IoC.UnitStr(WaterFlowQuantity.IdValue);
            }
        }

        public int FlowDemandDigits
        {
            get
            {
                return IoC.DigitsAfterComma(WaterFlowQuantity.IdValue);
            }
        }

        public bool? TurnedOn
        {
            // Shows true or false only when every node agrees; otherwise null, which an
            // indeterminate checkbox can show.
            get { return ForAllNodes<bool?>(n => RibEndNodeProperties.IsTurnedOn(n), (v1,v2)=> v1==v2); }
            set
            {
                if (!value.HasValue)
                {
                    return;
                }
                UpdateAllNodes(n =>
                {
                    // The value is captured from the setter argument, which was already checked to
                    // be non-null.
                    RibEndNodeProperties.SetIsTurnedOn(n, value.Value);
                });
                this.RaisePropertyChanged("TurnedOn");
            }
        }

        /// <summary>
        /// Both panels show for tank and consumer nodes only; a mixed selection collapses them.
        /// </summary>
        public Visibility ParamsVisibility { get { return NodeType == (int)NodeTypes.Tank || NodeType == (int)NodeTypes.Consumer ? Visibility.Visible : Visibility.Collapsed; } }
        public Visibility DescriptionVisibility { get { return NodeType == (int)NodeTypes.Tank || NodeType == (int)NodeTypes.Consumer ? Visibility.Visible : Visibility.Collapsed; } }

        public double? WaterBalance
        {
            get
            {
                // Aggregates the computed water balance across nodes within 0.001 and converts it
                // to flow display units.
                var diameter = ForAllNodes<double?>(n => RibEndNodeProperties.CalculateWaterBalance(n), (q1, q2) => Math.Abs(q1.Value - q2.Value) < 0.001);

                return IoC.UnitDisplayValue(WaterFlowQuantity.IdValue, diameter, true);
            }
        }

        public double? WaterPressure
        {
            get
            {
                // This comparer also requires both values to be non-null, so a node without a
                // pressure makes the whole result null.
                var p = ForAllNodes(n => PressureByType(n), (q1, q2) => q1.HasValue && q2.HasValue &&Math.Abs(q1.Value - q2.Value) < 0.01);

                return IoC.UnitDisplayValue(PipePressureQuantity.IdValue, p, true);
            }
        }

        /// <summary>
        /// Chooses the pressure source from the aggregated NodeType of the whole selection, not
        /// from the node's own type.
        /// </summary>
        private double? PressureByType(IRibEndNode node)
        {
            // For a mixed selection NodeType is null, so this branch runs and WaterP is used even
            // for consumer nodes.
            if (NodeType != (int)NodeTypes.Consumer)
            {
                return RibEndNodeProperties.WaterP(node);
            }
            else
            {
                return RibEndNodeProperties.CalculateConsumerOutputPressure(node);
            }
        }

        public double? NodeResistance
        {
            get
            {
                // Reads CalculateWaterBalance with the same tolerance and unit as WaterBalance.
                var r = ForAllNodes<double?>(n => RibEndNodeProperties.CalculateWaterBalance(n), (q1, q2) => Math.Abs(q1.Value - q2.Value) < 0.001);

                return IoC.UnitDisplayValue(WaterFlowQuantity.IdValue, r, true);
            }
        }

        public string QUnit
        {
            get { return IoC.UnitStr(WaterFlowQuantity.IdValue); }
        }

        public int QDigits
        {
            get { return IoC.DigitsAfterComma(WaterFlowQuantity.IdValue); }
        }

        public string WaterPressureUnit
        {
            get { return IoC.UnitStr(PipePressureQuantity.IdValue); }
        }

        public int WaterPressureDigits
        {
            get { return IoC.DigitsAfterComma(PipePressureQuantity.IdValue); }
        }

        /// <summary>
        /// Returns the first node's value when the equality test holds between it and every node's
        /// value, and default(T) otherwise. For nullable T, default(T) is null, which the view
        /// treats as "mixed".
        /// </summary>
        protected T ForAllNodes<T>(Func<IRibEndNode, T> propertyValue, Func<T, T, bool> equality)
        {
            // An empty selection gives default(T), which is null for every nullable property here.
            if (_endNodes.Count == 0)
            {
                return default(T);
            }
        
            var firstNode = _endNodes[0];
            var firstValue = propertyValue.Invoke(firstNode);
        
            // The first node is compared with itself too, so an equality function that fails on
            // its own inputs makes the result default(T).
            if(_endNodes.All(f => equality.Invoke(propertyValue.Invoke(f), firstValue)))
            {
                return firstValue;
            }
        
            return default(T);
        }

        /// <summary>
        /// Applies the action to each node in list order; it raises no notifications, so each
        /// setter raises its own afterwards.
        /// </summary>
        protected void UpdateAllNodes(Action<IRibEndNode> updateAction)
        {
            for (int i = 0; i < _endNodes.Count; i++)
            {
                var node = _endNodes[i];
                updateAction.Invoke(node);
            }
        }
    }
}
