/*
 * Computes virgin rock temperatures from elevation and applies them to scene ribs, and optionally
 * to their end nodes' wall temperatures, as one container command. The constructor copies the
 * shared default options, so later option changes do not affect a task already built. Run picks
 * all ribs or only the visible ones, queues a command for each node and rib, executes the batch
 * and registers it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class SetRockTemperaturesTask
    {
        private double _geothermalHeightStep;
        private double _neutralLayerElevation;
        private double _neutralLayerTemperature;

        public SetRockTemperaturesTask()
        {
            var options = SetRockTemperaturesTaskOptions.Default;

            GeothermalHeightStep = options.GeothermalHeightStep;
            NeutralLayerElevation = options.NeutralLayerElevation;
            NeutralLayerTemperature = options.NeutralLayerTemperature;
            UseVisibleRibsOnly = options.UseVisibleRibsOnly;
            SetWallT = options.SetWallTemperatures;
        }

        /// <summary>
        /// Set by Run; null until Run has been called, and replaced on each call.
        /// </summary>
        public ContainerCommand ContainerCommand { get; private set; }

        public bool UseVisibleRibsOnly { get; set; }

        public bool SetWallT { get; set; }

        public double GeothermalHeightStep
        {
            get { return _geothermalHeightStep; }
            set
            {
                // Zero or negative steps are ignored and the previous value is kept, because the
                // step is used as a divisor.
                if (value <= 0)
                    return;

                _geothermalHeightStep = value;
            }
        }

        public double NeutralLayerElevation
        {
            get { return _neutralLayerElevation; }
            set { _neutralLayerElevation = value; }
        }

        public double NeutralLayerTemperature
        {
            get { return _neutralLayerTemperature; }
            set { _neutralLayerTemperature = value; }
        }

        private IList<IRib> TargetRibs()
        {
            if (!UseVisibleRibsOnly)
                return IoC.Scene.Ribs().ToList();

            return IoC.Scene.VisibleRibs().ToList();
        }

        /// <summary>
        /// With the defaults (neutral layer at -10, temperature 5, step 30), elevation -70 gives 5
        /// + 60/30 = 7; any elevation above -10 is clamped to -10 and gives 5.
        /// </summary>
        private double CalculateRockTemperature(double elevation)
        {
            if (elevation > _neutralLayerElevation)
                return CalculateRockTemperature(_neutralLayerElevation);

            // The setter rejects zero or negative steps, but the step stays zero if no valid value was
            // ever set; then no depth gradient is applied.
            var value = _geothermalHeightStep > 0
                ? _neutralLayerTemperature + (_neutralLayerElevation - elevation) / _geothermalHeightStep
                : _neutralLayerTemperature;
            return Math.Round(value, 3);
        }

        public void Run()
        {
            var scene = IoC.Scene;

            ContainerCommand = new ContainerCommand(IoC.LanguageIsEnglish ? "Setting virgin rock temperatures" : "Задание температуры нетронутой породы");

            var ribs = TargetRibs();

            for (int i = 0, c = ribs.Count; i < c; i++)
            {
                var rib = ribs[i];

                var fromElevation = rib.FromNode.Elevation;
                // Node wall temperatures use each node's own elevation, while the rib uses the
                // mean of both; a node shared by several ribs gets one command per rib, all with
                // the same value.
                if (SetWallT)
                    ContainerCommand.Add(new SetNodeWallTCommand(rib.FromNode, CalculateRockTemperature(fromElevation)));

                var toElevation = rib.ToNode.Elevation;
                if (SetWallT)
                    ContainerCommand.Add(new SetNodeWallTCommand(rib.ToNode, CalculateRockTemperature(toElevation)));

                var elevation = (fromElevation + toElevation) / 2;
                var temperature = CalculateRockTemperature(elevation);

                ContainerCommand.Add(new SetRibRockTCommand(rib, temperature));
            }

            ContainerCommand.Execute();
            ContainerCommand.Register();
        }
    }
}
