namespace BRASAREX.PipeProperties
{
    using System;
    using System.Globalization;
    using BRASAREX.AirflowProperties;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Extension methods for retrieving and updating <see cref="IRibItem"/> objects.
    /// </summary>
    /// <remarks>
    /// Avoid writing code outside this class to update or retrieve the ribitem fields,
    /// this class abstracts the underlying values so that they can change without impacting
    /// clients.
    /// </remarks>
    public static class RibItemProperties
    {
        /// <summary>
        /// Flows with a magnitude under this many m^3/s are treated as zero when computing reducer
        /// resistance.
        /// </summary>
        private const double MinNonZeroQ = 0.001;

        /// <summary>
        /// Resistance in Ns^2/m^8 reported for a reducer that is closed in the solved model.
        /// </summary>
        private const double MaxWaterReducerResistance = 50000000;
        
        public const string PumpTypeField = "PumpType";

        public const string PumpFixedPressureField = "PumpFixedPressure";
        public const string PumpFixedQField = "PumpFixedQ";

        public const string WaterReducerIsEnabledField = "WaterReducerIsEnabled";
        public const string WaterReducerIsCompletedField = "WaterReducerIsCompleted";

		public const string WaterReducerOrderField = "WaterReducerOrder";
        public const string PipeWaterReducerInputPressureField = "Pipe.WaterReducerInputPressure";
        public const string PipeWaterReducerOutputPressureField = "Pipe.WaterReducerOutputPressure";
        public const string PipeWaterReducerModelOutputPressureField = "Pipe.WaterReducerModelOutputPressure";
        public const string PipeWaterReducerResistanceField = "Pipe.WaterReducerResistance";

		public const string PumpTemplateIdField = "PumpTemplateId";
        public const string PumpSpeedField = "PumpSpeed";
        public const string PumpsInParallelField = "PumpsInParallel";

        public const string ValveIsOpenField = "ValveIsOpen";

        /// <summary>
        /// Gets the value of <see cref="ValveIsOpenField"/> custom field.
        /// </summary>
        /// <param name="valve">The valve.</param>
        /// <returns>True when the valve is open.</returns>
        public static bool ValveIsOpen(this IRibItem valve)
        {
            return FieldValue(
                valve,
                ValveIsOpenField,
                str => bool.Parse(str),
                false);
        }

        /// <summary>
        /// Sets the value of <see cref="ValveIsOpenField"/> custom field.
        /// </summary>
        /// <param name="valve">The valve.</param>
        /// <param name="isOpen">True when valve is open.</param>
        public static void SetValveIsOpen(
            this IRibItem valve, bool isOpen)
        {
            if (valve == null)
            {
                throw new ArgumentNullException("valve");
            }

            SetFieldValue(
                valve,
                ValveIsOpenField,
                isOpen,
                o => o.ToString());
        }

		/// <summary>
		/// Gets the value of pump <see cref="PumpsInParallelField"/> custom field. This represents
		/// the amount of pump for this ribitem are in parallel.
		/// </summary>
		/// <param name="pump">The pump.</param>
		/// <returns>The count of the number of pumps in parallel, defaults to 1.</returns>
		public static int PumpsInParallel(this IRibItem pump)
        {
            return FieldValue(
                pump,
                PumpsInParallelField,
                str => int.Parse(str, CultureInfo.InvariantCulture),
                1);
        }

        /// <summary>
        /// Set the value of the <see cref="PumpsInParallelField"/> custom field.
        /// </summary>
        /// <param name="pump">The pump.</param>
        /// <param name="count">The number of pumps in parallel. This must be 1 or greater.</param>
		/// <remarks>Doesn't allow setting the value to less than 1.</remarks>
        public static void SetPumpsInParallel(
            this IRibItem pump, int count)
        {
            if (pump == null)
            {
                throw new ArgumentNullException("pump");
            }

            // Counts below 1 are silently ignored and leave the previous value in place.
            if (count < 1)
            {
                return;
            }

            SetFieldValue(
                pump,
                PumpsInParallelField,
                count,
                c => c.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the <see cref="PumpSpeedField"/> custom field value.
        /// </summary>
        /// <param name="pump">The pump.</param>
        /// <returns>
        /// The pump speed in in rpm. When a <see cref="PumpTemplateIdField"/> custom field
        /// value is also present, this value (defaulting to 200 if not present) represents the
        /// operating speed of the engine.
        /// </returns>
        public static double PumpSpeed(this IRibItem pump)
        {
            var speed = FieldValue(
                pump,
                PumpSpeedField,
                str => double.Parse(str, CultureInfo.InvariantCulture),
                200.0);

            // PumpTemplate throws ArgumentNullException for a null pump, but FieldValue above
            // would already have thrown.
            var template = pump.PumpTemplate();
            if (template == null)
            {
                return speed;
            }
            // The stored or default speed is clamped into the template's range [MinSpeed,
            // MaxSpeed]. For example, with a range of 100 to 180, the default of 200 becomes 180.
            // With no template the raw value is returned unclamped.
            return Math.Max(Math.Min(template.MaxSpeed, speed), template.MinSpeed);
        }

        /// <summary>
        /// Sets the <see cref="PumpSpeedField"/> custom field value.
        /// </summary>
        /// <param name="pump">The pump.</param>
        /// <param name="speed">The speed to set in RPM.</param>
        /// <remarks>
        /// Doesn't allow values of less than 0.
        /// </remarks>
        public static void SetPumpSpeed(
            this IRibItem pump, double speed)
        {
            if (pump == null)
            {
                throw new ArgumentNullException("pump");
            }

            // Negative speeds are silently ignored; the stored value is unchanged.
            if (speed < 0.0)
            {
                return;
            }

            SetFieldValue(
                pump,
                PumpSpeedField,
                speed,
                s => s.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the <see cref="PumpTemplateService"/> pump template associated with
        /// this pump.
        /// </summary>
        /// <param name="pump">The pump.</param>
        /// <returns>
        /// Null if no pump template id has been set. Otherwise, the pump template instance
        /// or null when the template id is not known.
        /// </returns>
        public static PumpTemplate PumpTemplate(this IRibItem pump)
        {
            if (pump == null)
            {
                throw new ArgumentNullException("pump");
            }

            var id = pump.PumpTemplateId();
            if (id == null)
            {
                return null;
            }

            // This can return null when the id is not known to the service, and callers must
            // handle that.
            return PumpTemplateService.Default.Template(id.Value);
        }

        /// <summary>
        /// Retrieve the <see cref="PumpTemplateIdField"/> custom field value.
        /// </summary>
        /// <param name="pump">The pump.</param>
        /// <returns>The pump template id. Null when not set.</returns>
        public static Guid? PumpTemplateId(this IRibItem pump)
        {
            return FieldValue<Guid?>(
                pump,
                PumpTemplateIdField,
                str => string.IsNullOrEmpty(str) ? new Guid?() : Guid.Parse(str),
                default(Guid?));
        }

        /// <summary>
        /// Sets the <see cref="PumpTemplateIdField"/> custom field value.
        /// </summary>
        /// <param name="pump">The pump.</param>
        /// <param name="templateId">The template id to set.</param>
        /// <remarks>
        /// The common pump template id (<see cref="PumpTemplateService.CommonPumpTemplateId"/>) can
        /// be passed to this method to indicate to client apps that the rib item does not have
        /// a pump drive.
        /// </remarks>
        public static void SetPumpTemplateId(
            this IRibItem pump, Guid? templateId)
        {
            if (pump == null)
            {
                throw new ArgumentNullException("pump");
            }

            SetFieldValue(
                pump,
                PumpTemplateIdField,
                templateId,
                id => id == null ? null : id.Value.ToString());
        }

        /// <summary>
        /// Gets the <see cref="PumpFixedPressureField"/> custom field value.
        /// </summary>
        /// <param name="pump">The pump to retrieve from.</param>
        /// <returns>The pump pressure in pascals.</returns>
        /// <remarks>
        /// When setting, doesn't allow values less than 0. Reads and sets the
        /// <see cref="IPropertyBag"/> value on rib item.
        /// </remarks>
        public static double PumpFixedPressure(this IRibItem pump)
        {
            return FieldValue(
                pump,
                PumpFixedPressureField,
                str => double.Parse(str, CultureInfo.InvariantCulture),
                0.0);
        }

        /// <summary>
        /// Sets the <see cref="PumpFixedPressureField"/> custom field values.
        /// </summary>
        /// <param name="pump">The pump to retrieve from.</param>
        /// <param name="pressure">The pressure to set.</param>
        public static void SetPumpFixedPressure(this IRibItem pump, double pressure)
        {
            if (pump == null)
            {
                throw new ArgumentNullException("pump");
            }

            // Negative pressures are silently ignored. The fixed flow setter below has no such
            // check, so negative flow can be stored.
            if (pressure < 0)
            {
                return;
            }

            SetFieldValue(
                pump,
                PumpFixedPressureField,
                pressure,
                p => p.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the <see cref="PumpFixedQField"/> custom field value.
        /// </summary>
        /// <param name="pump">The pump to retrieve from.</param>
        /// <returns>The pump quantity in cubic meters per second.</returns>
        /// <remarks>
        /// Reads and sets the <see cref="IPropertyBag"/> value on rib item.
        /// </remarks>
        public static double PumpFixedQ(this IRibItem pump)
        {
            return FieldValue(
                pump,
                PumpFixedQField,
                str => double.Parse(str, CultureInfo.InvariantCulture),
                0.0);
        }

        /// <summary>
        /// Sets the <see cref="PumpFixedQField"/> custom field values.
        /// </summary>
        /// <param name="pump">The pump to retrieve from.</param>
        /// <param name="quantity">The pumping quantity to set.</param>
        public static void SetPumpFixedQ(this IRibItem pump, double quantity)
        {
            if (pump == null)
            {
                throw new ArgumentNullException("pump");
            }

            SetFieldValue(
                pump,
                PumpFixedQField,
                quantity,
                p => p.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets a value that indicates whether the water reducer is enabled.
        /// </summary>
        /// <param name="reducer">The water reducer.</param>
        /// <returns>True when the water reducer is enabled.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="reducer"/> is null.</exception>
        /// <remarks>Reads the <see cref="WaterReducerIsEnabledField"/> property bag value.</remarks>
        public static bool WaterReducerIsEnabled(this IRibItem reducer)
        {
            if (reducer == null)
            {
                throw new ArgumentNullException("reducer");
            }

            // These flags live only in the property bag, never in custom fields. The as-cast means
            // a missing or non-bool value reads as false.
            return reducer[WaterReducerIsEnabledField] as bool? ?? false;
        }

        /// <summary>
        /// Sets the <see cref="WaterReducerIsEnabledField"/> custom field property value.
        /// </summary>
        /// <param name="reducer">The water reducer.</param>
        /// <param name="isEnabled">True when the water reducer is enabled, false otherwise.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="reducer"/> is null.</exception>
        /// <remarks>
        /// Updates the <see cref="IPropertyBag"/> value of <see cref="WaterReducerIsEnabledField"/>.
        /// </remarks>
        public static void SetWaterReducerIsEnabled(this IRibItem reducer, bool isEnabled)
        {
            if (reducer == null)
            {
                throw new ArgumentNullException("reducer");
            }

            // Unlike the pump fields, nothing is written to CustomFields here.
            reducer[WaterReducerIsEnabledField] = isEnabled;
        }

        /// <summary>
        /// Gets a value that indicates whether the water reducer is completed.
        /// </summary>
        /// <param name="reducer">The water reducer.</param>
        /// <returns>True when the water reducer is completed.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="reducer"/> is null.</exception>
        /// <remarks>Reads the <see cref="WaterReducerIsCompletedField"/> property bag value.</remarks>
        public static bool WaterReducerIsCompleted(this IRibItem reducer)
        {
            if (reducer == null)
            {
                throw new ArgumentNullException("reducer");
            }

            return reducer[WaterReducerIsCompletedField] as bool? ?? false;
        }

        /// <summary>
        /// Sets the <see cref="WaterReducerIsCompletedField"/> custom field property value.
        /// </summary>
        /// <param name="reducer">The water reducer.</param>
        /// <param name="isCompleted">True when the water reducer is completed, false otherwise.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="reducer"/> is null.</exception>
        /// <remarks>
        /// Updates the <see cref="IPropertyBag"/> value of <see cref="WaterReducerIsCompletedField"/>.
        /// </remarks>
        public static void SetWaterReducerIsCompleted(this IRibItem reducer, bool isCompleted)
        {
            if (reducer == null)
            {
                throw new ArgumentNullException("reducer");
            }

            reducer[WaterReducerIsCompletedField] = isCompleted;
        }

        /// <summary>
        /// Gets the order of a water reducer.
        /// </summary>
        /// <param name="reducer">The water reducer.</param>
        /// <returns>The order of the water reducer. Defaults to 0 when not set.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="reducer"/> is null.</exception>
        /// <remarks>Reads the <see cref="WaterReducerOrderField"/> property bag value.</remarks>
        public static double WaterReducerOrder(this IRibItem reducer)
        {
            if (reducer == null)
            {
                throw new ArgumentNullException("reducer");
            }

            // A value stored as another numeric type, such as int, fails the double? cast and
            // reads as 0.
            return reducer[WaterReducerOrderField] as double? ?? 0.0;
        }

        /// <summary>
        /// Sets the <see cref="WaterReducerOrderField"/> custom field property value.
        /// </summary>
        /// <param name="reducer">The water reducer to update.</param>
        /// <param name="order">
        /// The order of the water reducer in model.
        /// </param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="reducer"/> is null.</exception>
        /// <remarks>
        /// Updates the <see cref="IPropertyBag"/> value of <see cref="WaterReducerOrderField"/>.
        /// </remarks>
        public static void SetWaterReducerOrder(this IRibItem reducer, double order)
        {
            if (reducer == null)
            {
                throw new ArgumentNullException("reducer");
            }

            reducer[WaterReducerOrderField] = order;
        }

        /// <summary>
        /// Gets the input pressure for the water reducer in Pascals.
        /// </summary>
        /// <param name="reducer">The water reducer to retrieve from.</param>
        /// <returns>The pressure of the input at the start of the water reducer.</returns>
        /// <remarks>
        /// Defaults to 0 when the field value is not present.
        /// Reads the value from <see cref="PipeWaterReducerInputPressureField"/>.
        /// </remarks>	
        public static double WaterReducerInputPressure(this IRibItem reducer)
        {
            return FieldValue(
                reducer,
                PipeWaterReducerInputPressureField,
                str => double.Parse(str, CultureInfo.InvariantCulture),
                0.0);
        }

        /// <summary>
        /// Sets the input pressure for the water reducer in Pascals.
        /// </summary>
        /// <param name="reducer">The water reducer to update.</param>
        /// <param name="pressure">The pressure to set in Pascals.</param>
        public static void SetWaterReducerInputPressure(this IRibItem reducer, double pressure)
        {
            // This has no range check; the null check is left to SetFieldValue.
            SetFieldValue(
                reducer,
                PipeWaterReducerInputPressureField,
                pressure,
                p => p.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the output pressure for the water reducer in Pascals.
        /// </summary>
        /// <param name="reducer">The water reducer to retrieve from.</param>
        /// <returns>The pressure of the output at the end of the water reducer.</returns>
        public static double WaterReducerOutputPressure(this IRibItem reducer)
        {
            return FieldValue(
                reducer,
                PipeWaterReducerOutputPressureField,
                str => double.Parse(str, CultureInfo.InvariantCulture),
                1000000.0);
        }

        /// <summary>
        /// Sets the output pressure for the water reducer in Pascals.
        /// </summary>
        /// <param name="reducer">The water reducer to update.</param>
        /// <param name="pressure">The output pressure to set in Pascals.</param>
        public static void SetWaterReducerOutputPressure(this IRibItem reducer, double pressure)
        {
            // Negative output pressure is ignored. CompareTo treats NaN as less than every number,
            // so NaN is ignored too.
            if (pressure.CompareTo(0.0) < 0)
            {
                return;
            }

            SetFieldValue(
                reducer,
                PipeWaterReducerOutputPressureField,
                pressure,
                p => p.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the pressure produced by the water reducer. This modeled result should
        /// be shown on results tables and used in surface plots.
        /// </summary>
        /// <param name="reducer">The water reducer to retrieve from.</param>
        /// <returns>
        /// The modeled output pressure of the reducer when the reducer is on. This value
        /// may not agree with <see cref="WaterReducerOutputPressure"/> in the case where the
        /// input pressure is too low.
        /// </returns>
        public static double WaterReducerModelOutputPressure(this IRibItem reducer)
        {
            return FieldValue(
                reducer,
                PipeWaterReducerModelOutputPressureField,
                str => double.Parse(str, CultureInfo.InvariantCulture),
                0.0);
        }

        /// <summary>
        /// Sets the model output pressure for the water reducer in Pascals.
        /// </summary>
        /// <param name="reducer">The water reducer to update.</param>
        /// <param name="pressure">The output pressure to set in Pascals.</param>
        public static void SetWaterReducerModelOutputPressure(this IRibItem reducer, double pressure)
        {
            SetFieldValue(
                reducer,
                PipeWaterReducerModelOutputPressureField,
                pressure,
                p => p.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the resistance of the reducer.
        /// </summary>
        /// <param name="reducer">The water reducer to update.</param>
        /// <returns>The rib resistance for a water reducer in Ns^2/m^8.</returns>
        public static double WaterReducerResistance(this IRibItem reducer)
        {
            return FieldValue(
                reducer,
                PipeWaterReducerResistanceField,
                str => double.Parse(str, CultureInfo.InvariantCulture),
                0.0);
        }

        /// <summary>
        /// Sets the resistance of the water reducer.
        /// </summary>
        /// <param name="reducer">The water reducer.</param>
        /// <param name="resistance">The resistance to set in Ns^2/m^8</param>
        public static void SetWaterReducerResistance(this IRibItem reducer, double resistance)
        {
            SetFieldValue(
                reducer,
                PipeWaterReducerResistanceField,
                resistance,
                r => r.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Calculates the resistance required for the water reducer to be set.
        /// </summary>
        /// <param name="reducer">The water reducer to update.</param>
        /// <returns>
        /// The resistance max required for the water to be regulated
        /// to the desired output pressure Measured in Ns^2/m^8.
        /// </returns>
        /// <remarks>
        /// The <see cref="WaterReducerOutputPressure"/> is used as the desired output.
        /// </remarks>
        public static double CalculateWaterReducerMaxResistance(this IRibItem reducer)
        {
            if (reducer == null)
            {
                throw new ArgumentNullException("reducer");
            }

            // A reducer with no flow in its open direction gets the fixed maximum of 50000000
            // Ns^2/m^8, which is applied before the flow check.
            if (!reducer.WaterReducerIsOpen())
            {
                return MaxWaterReducerResistance;
            }

            var flow = RibProperties.WaterFlow(reducer.Rib);
            // Near-zero flow would make the division blow up, so any flow under 0.001 m^3/s in
            // magnitude yields zero resistance instead.
            if (Math.Abs(flow).CompareTo(MinNonZeroQ) < 0)
            {
                return 0.0;
            }

            // The absolute value means a negative modeled pressure is treated by its magnitude.
            var outputDiff = Math.Abs(reducer.WaterReducerModelOutputPressure());
            var desiredOutput = reducer.WaterReducerOutputPressure();
            // Resistance follows from the square law, pressure difference divided by flow squared.
            // For example, a model output of 900000 Pa, a desired output of 800000 Pa and a flow
            // of 0.1 m^3/s give 100000 / 0.01 = 10000000 Ns^2/m^8.
            return Math.Abs(outputDiff - desiredOutput) / (flow * flow);
        }

        /// <summary>
        /// Calculates the delta pressure that was lost during water reducer operation.
        /// </summary>
        /// <param name="reducer">The reducer.</param>
        /// <returns>Pressure lost during operation of the water reducer in Pascals.</returns>
        public static double CalculateWaterReducerDeltaP(this IRibItem reducer)
        {
            // This has no explicit null check; the null check happens inside the field reader.
            var inputDiff = Math.Abs(reducer.WaterReducerInputPressure());
            var outputModeled = Math.Abs(reducer.WaterReducerModelOutputPressure());
            // Both pressures are taken as magnitudes before subtracting. The result is negative
            // when the modeled output exceeds the input, and it is not clamped.
            return inputDiff - outputModeled;
        }

        /// <summary>
        /// Gets a value indicating whether the water reducer is open in the context
        /// of the model solution result.
        /// </summary>
        /// <param name="reducer">The reducer.</param>
        /// <returns>True when the water reducer is open.</returns>
        /// <remarks>
        /// A rib is open when its the water flow export is flowing in the direction
        /// of its <see cref="IRibItem.IsReversed"/> property.
        /// </remarks>
        public static bool WaterReducerIsOpen(this IRibItem reducer)
        {
            // The rib is read without a null check on the reducer, so a null reducer fails with
            // NullReferenceException rather than ArgumentNullException.
            var flow = RibProperties.WaterFlow(reducer.Rib);
            // Open means flow runs with the item's orientation: positive flow when not reversed,
            // negative flow when reversed. Zero flow is never open.
            return !reducer.IsReversed && flow.CompareTo(0.0) > 0
                || reducer.IsReversed && flow.CompareTo(0.0) < 0;
        }

        /// <summary>
        /// Gets the <see cref="PumpTypeField"/> custom field value.
        /// </summary>
        /// <param name="pump">The pump.</param>
        /// <returns>The pump type of the rib. When not set returns the <see cref="PumpTypes.FixedPressure"/>.</returns>
        public static PumpTypes PumpType(this IRibItem pump)
        {
            return FieldValue(
                pump,
                PumpTypeField,
                str => (PumpTypes)int.Parse(str, CultureInfo.InvariantCulture),
                PumpTypes.FixedPressure);
        }

        /// <summary>
        /// Sets the <see cref="PumpTypeField"/> custom field values.
        /// </summary>
        /// <param name="pump">The pump to update.</param>
        /// <param name="pumpType">The pump type to set.</param>
        public static void SetPumpType(this IRibItem pump, PumpTypes pumpType)
        {
            if (pump == null)
            {
                throw new ArgumentNullException("pump");
            }

            SetFieldValue(
                pump,
                PumpTypeField,
                pumpType,
                type => ((int)type).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the pressure source for the pump.
        /// </summary>
        /// <param name="pump">The pump to retrieve from.</param>
        /// <returns>The pressure source used in simulation.</returns>
        public static FanPressure PumpPressure(this IRibItem pump)
        {
            // Every branch reverses the source when the item is reversed. Unknown types, and
            // pressure-curve pumps without a template, return null.
            switch (pump.PumpType())
            {
                case PumpTypes.FixedPressure:
                    var fixedPressure = new ConstantFanPressure(
                        pump.Id,
                        pump.PumpFixedPressure(),
                        pump.Rib.Id);
                    if (pump.IsReversed)
                    {
                        fixedPressure.IsReversed = true;
                    }

                    return fixedPressure;
                case PumpTypes.PressureCurve:
                    var template = pump.PumpTemplate();
                    if (template == null)
                    {
                        return null;
                    }

                    // The cast below relies on fanPressure being the DetailedFanPressure built
                    // here; reordering the wrappers would pass null.
                    FanPressure fanPressure = new DetailedFanPressure(
                        pump.Id, template.PressureCurve(), template.MaxSpeed, template.MinQ, template.MaxQ, pump.Rib.Id);

                    // The speed is clamped into the template range here as well, so this also
                    // holds for pumps with no custom speed field.
                    fanPressure = new FanWithSpecialSpeedPressure(
                        fanPressure as DetailedFanPressure,
                        Math.Max(Math.Min(pump.PumpSpeed(), template.MaxSpeed), template.MinSpeed));

                    // Parallel wrapping is applied outermost, after the speed adjustment.
                    // PumpsInParallel defaults to 1.
                    fanPressure = new ParallelFanChainPressure(
                        fanPressure,
                        pump.PumpsInParallel());

                    // The reversed flag is set on the outermost wrapper only.
                    if (pump.IsReversed)
                    {
                        fanPressure.IsReversed = true;
                    }

                    return fanPressure;
                case PumpTypes.FixedQ:
                    var fixedQPump = new FixedQPumpPressure(
                        pump.Id,
                        pump.PumpFixedQ(),
                        pump.Rib.Id);
                    if (pump.IsReversed)
                    {
                        fixedQPump.IsReversed = true;
                    }

                    return fixedQPump;
            }

            return null;
        }

        /// <summary>
        /// Gets a field value for the rib item.
        /// </summary>
        /// <typeparam name="T">The type of the field in the ribitem properties.</typeparam>
        /// <param name="ribItem">The rib item.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="converter">Converts the custom field value as string to desired type.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The value.</returns>
        /// <remarks>
        /// Property bag values are checked first, then custom fields are considered second, and finally
        /// the default value is returned.
        /// </remarks>
        private static T FieldValue<T>(
            IRibItem ribItem, string fieldName, Func<string, T> converter, T defaultValue)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            if (fieldName == null)
            {
                throw new ArgumentNullException("fieldName");
            }

            if (converter == null)
            {
                throw new ArgumentNullException("converter");
            }

            // The property bag wins over the custom field, so a cached value hides any later edit
            // made only to the custom field string. The cast assumes the cached object is exactly
            // T; the setters here always cache the typed value, so a value cached under another
            // type would throw InvalidCastException.
            if (ribItem[fieldName] != null)
            {
                return (T)ribItem[fieldName];
            }

            // Only reached when nothing is cached. Null or empty text gives the default without
            // calling the converter; malformed text makes the converter throw a FormatException.
            var fieldStr = ribItem.CustomFields[fieldName];
            return string.IsNullOrEmpty(fieldStr) ? defaultValue : converter(fieldStr);
        }

        /// <summary>
        /// Sets a value for the custom field.
        /// </summary>
        /// <typeparam name="T">The type of the field in the ribitem customfields.</typeparam>
        /// <param name="ribItem">The rib item to update.</param>
        /// <param name="fieldName">Field name in the custom fields.</param>
        /// <param name="fieldValue">The value to set.</param>
        /// <param name="converter">Converts the type of the field to string for saving.</param>
        /// <remarks>
        /// Updates both the <see cref="IObjectWithCustomFields"/> and the <see cref="IPropertyBag"/>
        /// values.
        /// </remarks>
        private static void SetFieldValue<T>(
            IRibItem ribItem, string fieldName, T fieldValue, Func<T, string> converter)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            if (fieldName == null)
            {
                throw new ArgumentNullException("fieldName");
            }

            if (converter == null)
            {
                throw new ArgumentNullException("converter");
            }

            // The string form is written first and the typed value cached second, so both stay in
            // step and later reads are served from the cache without parsing.
            ribItem.CustomFields[fieldName] = converter(fieldValue);
            ribItem[fieldName] = fieldValue;
        }
    }
}
