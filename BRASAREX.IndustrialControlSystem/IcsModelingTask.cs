/*
 * Simulates automatic ventilation control over the airflow scene. Run collects the automatic
 * doors, main fans and booster fans, resets them to a starting state and then repeats the
 * following: compute airflow, adjust fan speeds, adjust door angles. Each door angle and fan speed
 * it sets is appended to a history list keyed by the item Id, and the last entry is the current
 * value. Door angles become resistances by linear interpolation over the sample table, and later
 * calculations in the scene use those resistances. The Modify methods expect the lists and
 * histories that Run builds, so Run is the entry point.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace BRASAREX.IndustrialControlSystem
{
    /// <summary>
    /// Задача для моделирования АСУ проветриванием.
    /// </summary>
    class IcsModelingTask : TaskBase
    {
        #region Поля

        /// <summary>
        /// Тестовые углы открытия двери R1 - зависимость угла двери от ее сопротивления.
        /// </summary>
        public static readonly double[] AutomaticDoorSampleAngles = new double[] { 
            0.0, 10.0, 20.0, 30.0, 40.0, 50.0, 60.0, 70.0, 80.0, 85.0, 90.0
        };

        /// <summary>
        /// Тестовые сопротивления двери R1, соответствующие углам.
        /// </summary>
        public static readonly double[] AutomaticDoorSampleResistances = new double[]{
            0.0, 0.0006116207951070336, 0.002038735983690112, 0.006320081549439347, 0.015494393476044852,
            0.049847094801223235, 0.2792048929663608, 1.1908256880733945, 2.074006116207951, 2.23394495412844,
            3.1073394495412843
        };

        /// <summary>
        /// Смоделированные углы открытия двери.
        /// Ключ - идентификатор двери.
        /// Значение - список смоделированных углов открытия двери за каждую итерацию моделирования.
        /// Последний в списке угол - итоговый для двери.
        /// </summary>
        private Dictionary<Guid, List<double>> _doorAngles = new Dictionary<Guid, List<double>>();
        public Dictionary<Guid, List<double>> DoorAngles { get { return _doorAngles; } }

        /// <summary>
        /// Смоделированные обороты вентилятора.
        /// Ключ - идентификатор вентилятора.
        /// Значение - список смоделированных оборотов вентилятора за каждую итерацию моделирования.
        /// Последний в списке поворот - итоговый для вентилятора.
        /// </summary>
        private Dictionary<Guid, List<double>> _ventSpeeds = new Dictionary<Guid, List<double>>();
        public Dictionary<Guid, List<double>> VentSpeeds { get { return _ventSpeeds; } }

        /// <summary>
        /// Список автоматических дверей.
        /// </summary>
        private List<IRibItem> _automaticDoors = new List<IRibItem>();

        /// <summary>
        /// Список главных вентиляторов.
        /// </summary>
        private List<IRibItem> _mainFans = new List<IRibItem>();

        /// <summary>
        /// Список деталей директивного устройства.
        /// </summary>
        private List<IRibItem> _dtInstallations = new List<IRibItem>();
        #endregion

        #region Свойства

        /// <summary>
        /// Сообщение об ошибке при моделировании.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Расчитать сопротивление двери по углу ее открытия.
        /// </summary>
        /// <param name="angle">Угол открытия двери.</param>
        /// <returns>Возвращает сопротивление двери.</returns>
        internal static double CalculateDoorR(double angle)
        {
            // Valid angles are 0 to 90 inclusive, which matches the first and last sample angles.
            // Anything outside that range throws.
            if (angle < 0) { throw new ArgumentOutOfRangeException("angle"); }
            if (angle > 90) { throw new ArgumentOutOfRangeException("angle"); }
            // The scan starts at index 1 and stops at the first sample that is not below the
            // angle, so samples i-1 and i bracket it. Angle 0 breaks at i=1 and interpolates to
            // the first resistance. Angle 90 matches the last sample exactly.
            var s = AutomaticDoorSampleAngles.Length;
            var i = 1;
            for (; i < s; i++)
            {
                var t = AutomaticDoorSampleAngles[i];
                // The double.Epsilon tolerance makes this test effectively exact equality, so a
                // sample angle returns its tabulated resistance without any arithmetic.
                if (Math.Abs(t - angle) < double.Epsilon) { return AutomaticDoorSampleResistances[i]; }
                if (angle < t) { break; }
            }
            var a1 = AutomaticDoorSampleAngles[i - 1];
            var a2 = AutomaticDoorSampleAngles[i];
            var r1 = AutomaticDoorSampleResistances[i - 1];
            var r2 = AutomaticDoorSampleResistances[i];
            double d;
            // Linear interpolation between the bracketing samples. For angle 45, the bracket is 40
            // and 50, so d = (r1*5 + r2*5)/10, the midpoint of the two resistances.
            d = (r1 * (a2 - angle) + r2 * (angle - a1)) / (a2 - a1);
            return d;
        }

        /// <summary>
        /// Получить список автоматических дверей, моделируемых в схеме.
        /// </summary>
        /// <returns>Список автоматических дверей.</returns>
        public static IList<IRibItem> AutomaticDoors()
        {
            // Queries the scene on each call and returns a new list. Run copies the result into
            // its own field.
            return IoC.Scene.RibItems()
                        .Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsAutomaticDoorProperty))
                        .ToList();
        }

        /// <summary>
        /// Получить список главных вентиляторов, моделируемых в схеме.
        /// </summary>
        /// <returns>Список главных вентиляторов.</returns>
        public static IList<IRibItem> MainFans()
        {
            // Main fans are items with the fan property enabled and the booster property disabled,
            // whose fan type is a pressure curve. BoosterFans differs only in requiring the
            // booster property.
            return IoC.Scene.RibItems()
                .Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty))
                .Where(v => !v.Template.HasPropertyEnabled(RibItemTemplateBase.IsBoosterFanProperty))
                .Where(v => FanProperties.FanType(v) == FanTypes.PressureCurve)
                .ToList();
        }

        /// <summary>
        /// Получить список деталей директивного устройства, моделируемых в схеме.
        /// </summary>
        /// <returns>Список деталей директивного устройства.</returns>
        public static IList<IRibItem> BoosterFans()
        {
            return IoC.Scene.RibItems()
                .Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty))
                .Where(v => v.Template.HasPropertyEnabled(RibItemTemplateBase.IsBoosterFanProperty))
                .Where(v => FanProperties.FanType(v) == FanTypes.PressureCurve)
                .ToList();
        }

        /// <summary>
        /// Проинициализировать состояние автоматической двери: сохранить начальный угол двери и определить сопротивление закрытой двери.
        /// </summary>
        /// <param name="automaticDoor">Дверь, которую нужно инициализировать.</param>
        private void InitializeAutomaticDoor(IRibItem automaticDoor)
        {
            if (automaticDoor == null) { throw new ArgumentNullException("automaticDoor"); }
            // A door already in the history keeps its recorded angles across repeated Run calls.
            // Otherwise its history starts at angle 0.
            if (!_doorAngles.ContainsKey(automaticDoor.Id))
            {
                _doorAngles.Add(automaticDoor.Id, new List<double>() { 0 });//Дверь закрыта
            }
            // Switching to a user-defined resistance makes the later SetBulkheadUserDefinedR calls
            // the door's resistance. The value 0 equals the table resistance for angle 0.
            BulkheadProperties.SetRCalculationType(automaticDoor, AirRCalculationTypes.UserDefined);
            BulkheadProperties.SetBulkheadUserDefinedR(automaticDoor, 0);//сопротивление закрытой двери = 0
        }

        /// <summary>
        /// Проинициализировать состояние главного вентилятора или деталей директивного устройства: сохранить начальные обороты двигателя и задать обороты максимальными.
        /// </summary>
        /// <param name="vent">Вентилятор, которй нужно инициализировать.</param>
        private void InitializeFan(IRibItem vent)
        {
            var template = FanProperties.FanTemplate(vent);
            // A fan without a template gets no speed and no history. Both Modify fan methods also
            // return early for it.
            if (template == null)
            {
                return;
            }
            // The speed is reset to maximum on every Run, but the history is seeded only the first
            // time a fan is seen.
            FanProperties.SetFanSpeed(vent, template.MaxSpeed);
            if (!_ventSpeeds.ContainsKey(vent.Id))
            {
                _ventSpeeds.Add(vent.Id, new List<double>() { template.MaxSpeed });
            }
        }

        /// <summary>
        /// Задать новый угол открытия двери.
        /// </summary>
        /// <param name="door">Дверь, угол которой нужно изменить.</param>
        private void ModifyVentDoorAngle(IRibItem door)
        {
            // The door must already have a history from InitializeAutomaticDoor, or this lookup
            // throws.
            var angle = _doorAngles[door.Id].Last();
            // The velocity sign is flipped for reversed items, so positive means flow in the
            // item's own direction. The same convention is used wherever velocities are compared
            // with VentDoorMinAirVelocity.
            var airVelocity = RibProperties.AirVelocity(door.Rib) * (door.IsReversed ? -1 : 1);
            var v = RibItemProperties.VentDoorMinAirVelocity(door);
            var alpha = RibItemProperties.VentDoorAlphaFactor(door);

            double newAngle;
            // Proportional step: the door opens when flow exceeds its minimum velocity and closes
            // when flow falls short. With alpha 2, velocity 1.5 and minimum 1, the step is +1
            // degree.
            var newAngleValue = alpha * (airVelocity - v);
            var connectedDoors = RibItemProperties.VentDoorConnections(door).ToList();
            // Each connected door whose flow is below its own minimum shifts this door's step,
            // scaled by this door's alpha. A parallel link opens this door further; a sequential
            // link closes it.
            for (var i = 0; i < connectedDoors.Count; i++)
            {
                var doorId = connectedDoors[i].Item1;
                var type = connectedDoors[i].Item2;
                var d = IoC.Scene.RibItem(doorId);
                // Connections to Ids no longer in the scene are ignored.
                if (d == null)
                {
                    continue;
                }
                var dAirVelocity = RibProperties.AirVelocity(d.Rib) * (d.IsReversed ? -1 : 1);
                var dV = RibItemProperties.VentDoorMinAirVelocity(d);
                if (type == DoorConnections.Parallel && dAirVelocity < dV)
                {
                    newAngleValue += alpha * (dV - dAirVelocity);
                }
                else if (type == DoorConnections.Sequential && dAirVelocity < dV)
                {
                    newAngleValue -= alpha * (dV - dAirVelocity);
                }
            }
            newAngle = angle + newAngleValue;
            // Clamping keeps the angle inside the range CalculateDoorR accepts.
            if (newAngle < 0) { newAngle = 0; }
            if (newAngle > 90) { newAngle = 90; }
            _doorAngles[door.Id].Add(newAngle);
            // The new resistance takes effect in the next iteration's airflow calculation.
            BulkheadProperties.SetBulkheadUserDefinedR(door, CalculateDoorR(newAngle));
        }

        /// <summary>
        /// Задать новые обороты вентилятора директивного устройства.
        /// </summary>
        /// <param name="installation">Вентилятор директивного устройства, скорость которой нужно изменить.</param>
        private void ModifyBoosterFanSpeed(IRibItem installation)
        {
            var template = FanProperties.FanTemplate(installation);
            if (template == null)
            {
                return;
            }
            var maxSpeed = template.MaxSpeed;
            var minSpeed = template.MinSpeed;
            // The current speed is read from the fan's properties, not from the history list.
            var oldSpeed = FanProperties.FanSpeed(installation);
            var recirculationFactor = FanProperties.CalculateRecirculationFactor(installation);//фактор рециркуляции Ki
            var k = RibItemProperties.BoosterFanFactorK(installation);
            // Step = alpha * (K - Ki), so speed rises while the recirculation factor is below K.
            // With alpha 10, K 0.3 and Ki 0.2, the speed rises by 1.
            var kiValue = RibItemProperties.BoosterFanAlphaFactor(installation) * (k - recirculationFactor);
            var newSpeed = oldSpeed + kiValue;
            // Minimum is applied after maximum, so the minimum wins if a template has min above
            // max.
            if (newSpeed > maxSpeed) { newSpeed = maxSpeed; }
            if (newSpeed < minSpeed) { newSpeed = minSpeed; }
            FanProperties.SetFanSpeed(installation, newSpeed);
            //Запоминаем новую скорость
            if (!_ventSpeeds.ContainsKey(installation.Id))
            {
                _ventSpeeds.Add(installation.Id, new List<double>());
            }
            _ventSpeeds[installation.Id].Add(newSpeed);
        }

        /// <summary>
        /// Задать новые обороты главного вентилятора.
        /// </summary>
        /// <param name="mainFan">Главный вентилятор, скорость которого нужно изменить.</param>
        private void ModifyMainFanSpeed(IRibItem mainFan)
        {
            // With no automatic doors, the main fan's speed and history are left unchanged.
            if (_automaticDoors.Count == 0)
            {
                return;
            }
            var template = FanProperties.FanTemplate(mainFan);
            if (template == null)
            {
                return;
            }
            var maxSpeed = template.MaxSpeed;
            var minSpeed = template.MinSpeed;
            var oldSpeed = FanProperties.FanSpeed(mainFan);
            var a1Factor = RibItemProperties.MainFanAlpha1Factor(mainFan);
            var a2Factor = RibItemProperties.MainFanAlpha2Factor(mainFan);
            var a3Factor = RibItemProperties.MainFanAlpha3Factor(mainFan);
            var parallelDoorsSlope = 0.0;//наибольший наклон, вызванный параллельным закрытием дверей
            var serialDoorsSlope = 0.0;//наибольший наклон, вызванный последовательным закрытием дверей
            // Starting at 90 means that if no door contributes, the alpha3 term uses the fully
            // open angle.
            var minDoorAngle = 90.0;//наименьший угол открытия двери
            for (var i = 0; i < _automaticDoors.Count; i++)
            {
                var d = _automaticDoors[i];
                // Doors not placed on a rib are skipped entirely and affect neither slopes nor the
                // minimum angle.
                if (d.Rib == null)
                {
                    continue;
                }
                var airVelocity = RibProperties.AirVelocity(d.Rib) * (d.IsReversed ? -1 : 1);
                var impact = RibItemProperties.MainFanImpact(mainFan, d.Id);
                var v = RibItemProperties.VentDoorMinAirVelocity(d);

                // A door below its minimum velocity feeds the parallel slope; any other door feeds
                // the serial slope. Each slope keeps only the largest impact-weighted deviation
                // across doors, and non-positive values leave it at 0.
                if (airVelocity < v)
                {
                    var slopeValue = impact * (v - airVelocity);
                    if (slopeValue > parallelDoorsSlope)
                    {
                        parallelDoorsSlope = slopeValue;
                    }
                }
                else
                {
                    var slopeValue = impact * (airVelocity - v);
                    if (slopeValue > serialDoorsSlope)
                    {
                        serialDoorsSlope = slopeValue;
                    }
                }
                // The angle comes from the door history, so it is the value set in the previous
                // iteration, or the initial 0.
                var doorAngle = _doorAngles[d.Id].Last();
                // With this option on, only doors with positive impact on this fan can set the
                // minimum angle. Otherwise every door counts.
                if (RibItemProperties.MainFanCorrectAlpha3(mainFan))
                {
                    if (doorAngle < minDoorAngle && impact > 0)
                    {
                        minDoorAngle = doorAngle;
                    }
                    doorAngle *= impact;
                }
                else
                {
                    if (doorAngle < minDoorAngle)
                    {
                        minDoorAngle = doorAngle;
                    }
                }
            }
            // The parallel slope raises the speed, while the serial slope and the smallest door
            // angle lower it. The unknown-rate case leaves factor 0, so the speed is only clamped.
            // Example (Even): a1=1, parallel=2, a2=1, serial=0.5, a3=0.01, minAngle=30 gives 2 -
            // 0.5 - 0.3 = +1.2.
            var factor = 0.0;
            switch (RibItemProperties.MainFanSpeedChangeRate(mainFan))
            {
                case FanSpeedChangeRates.Even:
                    factor = a1Factor * parallelDoorsSlope - a2Factor * serialDoorsSlope - a3Factor * minDoorAngle;
                    break;
                case FanSpeedChangeRates.ProportionalToSpeed:
                    factor = a1Factor * parallelDoorsSlope / oldSpeed - a2Factor * serialDoorsSlope * oldSpeed - a3Factor * minDoorAngle;
                    break;
                case FanSpeedChangeRates.ProportionalToSquareSpeed:
                    factor = a1Factor * parallelDoorsSlope / oldSpeed / oldSpeed - a2Factor * serialDoorsSlope * oldSpeed * oldSpeed - a3Factor * minDoorAngle;
                    break;
                default:
                    break;
            }
            var newSpeed = oldSpeed + factor;
            if (newSpeed > maxSpeed) { newSpeed = maxSpeed; }
            if (newSpeed < minSpeed) { newSpeed = minSpeed; }
            FanProperties.SetFanSpeed(mainFan, newSpeed);
            //Запоминаем новую скорость
            if (!_ventSpeeds.ContainsKey(mainFan.Id))
            {
                _ventSpeeds.Add(mainFan.Id, new List<double>());
            }
            _ventSpeeds[mainFan.Id].Add(newSpeed);
        }

        /// <summary>
        /// Провести расчет расходов воздуха в схеме.
        /// </summary>
        /// <returns>Возвращает успех расчета (true - успешно, false - с ошибкой).</returns>
        private bool CalculateQs()
        {
            // The airflow task is configured to calculate on the calling thread and save its
            // results. The adjustment steps then read velocities back from the scene.
            var task = new AirflowCalculationTask(null, null)
            {
                SilentModeIsOn = SilentModeIsOn,
                SeparateCalculationThread = false,
                SaveResultsAfterCalculation = true
            };
            var success = true;
            // success stays true unless the completion callback reports false. On failure, the
            // task's message is copied so Run's caller can read it.
            task.Run((result) => success = result, null, null);//расчет
            if (!success)
            {
                ErrorMessage = task.ErrorMessage;
            }
            return success;
        }

        /// <summary>
        /// Получить номер текущей итерации моделирования. Итерацией является один установившийся режим вентиляции схемы.
        /// </summary>
        public int IterationIndex { get { return _iterationIndex; } }
        /// <summary>
        /// Reset to 0 by Run and incremented after each completed iteration, so during updateAction
        /// it equals the number of finished iterations.
        /// </summary>
        private int _iterationIndex;

        /// <summary>
        /// Провести моделирование схемы.
        /// </summary>
        public bool Run(int iterationCount, Action updateAction)
        {
            // Zero iterations is allowed: the items are still initialized, no calculation runs,
            // and Run returns true.
            if (iterationCount < 0) { throw new ArgumentOutOfRangeException("iterationCount"); }
            // The item lists are rebuilt from the scene on every Run, so items added or removed
            // between runs are picked up.
            _automaticDoors.Clear();
            _automaticDoors.AddRange(AutomaticDoors());
            _mainFans.Clear();
            _mainFans.AddRange(MainFans());
            _dtInstallations.Clear();
            _dtInstallations.AddRange(BoosterFans());

            // Initialization must finish before the loop, since ModifyVentDoorAngle and
            // ModifyMainFanSpeed index the door histories.
            for (var i = 0; i < _automaticDoors.Count; i++)
            {
                InitializeAutomaticDoor(_automaticDoors[i]);
            }
            for (var i = 0; i < _mainFans.Count; i++)
            {
                InitializeFan(_mainFans[i]);
            }
            for (var i = 0; i < _dtInstallations.Count; i++)
            {
                InitializeFan(_dtInstallations[i]);
            }
            var success = true;
            _iterationIndex = 0;
            while (_iterationIndex < iterationCount)
            {
                // The callback runs before the cancellation check, so the caller can refresh its
                // view even on the iteration that stops.
                if (updateAction != null) { updateAction.Invoke(); }
                // Cancellation is checked once per iteration, before the airflow calculation. It
                // ends Run with false and a fixed message.
                if (CalculationIsCancelled) { success = false; ErrorMessage = "Моделирование было прервано пользователем"; break; }
                success = CalculateQs();//расчет расходов
                if (!success)
                {
                    break;
                }
                // Fans are adjusted before doors, so the fans use door angles from the previous
                // iteration, while doors react to the fan speeds through the next calculation.
                for (var i = 0; i < _mainFans.Count; i++)
                {
                    ModifyMainFanSpeed(_mainFans[i]);
                }
                for (var i = 0; i < _dtInstallations.Count; i++)
                {
                    ModifyBoosterFanSpeed(_dtInstallations[i]);
                }
                for (var i = 0; i < _automaticDoors.Count; i++)
                {
                    ModifyVentDoorAngle(_automaticDoors[i]);
                }
                _iterationIndex++;
            }
            // Returns false if cancelled or if the last calculation failed, otherwise true.
            return success;
        }
        #endregion
    }
}
