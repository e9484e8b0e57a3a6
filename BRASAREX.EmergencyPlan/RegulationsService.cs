/*
 * Turns an incline angle into a worker's movement speed, and an angle, rib height and work type
 * into a rescue group's speed and oxygen flow, using lookup tables built in memory. The
 * constructor fills a worker table of nine angle rows and a rescue table of 49 rows for each of
 * ten work types. WorkerSpeed, RescueGroupSpeed and RescueGroupOxygenFlow filter and sort those
 * lists on every call. They then either interpolate between the two rows that bracket the angle or
 * step down to a table angle. Which path runs is read from TimeMovementOptions.Default on each
 * call, but which worker set is loaded is read only when the worker table is built or rebuilt. The
 * two Refined methods map raw angles and heights onto the table grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Reference tables of walking speeds and oxygen use for workers and rescue groups, plus the
    /// assistance and smoke settings. Most values depend on TimeMovementOptions.Default, which is
    /// read on each call, not cached here.
    /// </summary>
    public class RegulationsService
    {
        /// <summary>
        /// Used only by AssistanceToVictimsVolume. Because it is a const, its value is compiled
        /// into any assembly that uses it, so a changed value reaches those callers only after they
        /// are rebuilt.
        /// </summary>
        public const double DefaultOxygenFlowVolumeForAssistance = 1.5;

        /// <summary>
        /// Backing field for Default. It is null until the first read of Default, and that read
        /// stores the instance every later read returns.
        /// </summary>
        private static RegulationsService _default;
        /// <summary>
        /// Worker rows, at most one per angle. Their order in the list carries no meaning, because
        /// WorkerSpeed filters and sorts a copy on every call. SetWorkerSpeed can therefore drop a
        /// row and append its replacement at the end.
        /// </summary>
        private readonly List<WorkerSpeed> _speeds = new List<WorkerSpeed>();

        /// <summary>
        /// Rescue group rows for all work types in one flat list. Each lookup scans the whole list
        /// and filters by type and height. Within this class only SetRescueGroupSpeed adds to it,
        /// and nothing here removes rows.
        /// </summary>
        private readonly List<RescueGroupSpeed> _speedsRescueGroup = new List<RescueGroupSpeed>();

        /// <summary>
        /// The worker table is chosen by IsManualWorkerSpeed at this moment. If that option changes
        /// later, call UpdateWorkerSpeeds to rebuild it. The rescue group table does not depend on
        /// options and is built only once.
        /// </summary>
        public RegulationsService()
        {
            // Field initializers have already created both lists before these calls run. The two
            // fills touch different lists, so their order does not matter.
            AddDefaultWorkerSpeeds();
            AddDefaultRescueGroupSpeeds();
        }

        /// <summary>
        /// Exposes the live list rather than a copy. Rows a caller adds or removes through it
        /// change every later lookup, including which rows are chosen as interpolation brackets.
        /// </summary>
        public List<RescueGroupSpeed> SpeedsRescueGroup => _speedsRescueGroup;


        /// <summary>
        /// Read on each access, so a change to OperationType at once affects the assistance
        /// properties and DisplaySmokeCoefficient. The worker table, by contrast, keeps its rows
        /// until UpdateWorkerSpeeds or ClearAll runs.
        /// </summary>
        private bool IsEliminationOfAnAccident => TimeMovementOptions.Default.OperationType == RescuersOperationType.EliminationOfAnAccident;

        /// <summary>
        /// Assistance to victims counts only when it is switched on and the operation is not
        /// elimination of an accident. In that mode the time and oxygen reserve for it are zero.
        /// </summary>
        public bool IsAssistanceToVictims => TimeMovementOptions.Default.AssistanceToVictims && !IsEliminationOfAnAccident;

        public double AssistanceToVictimsTime
        {
            get
            {
                // Checked first so that a time still stored in the options is ignored when
                // assistance is off or in elimination mode. For example, a stored 20 gives 0 here
                // in either case.
                if (!IsAssistanceToVictims)
                {
                    return 0d;
                }
                // The option is returned as stored, with no range check, so a negative value would
                // pass straight into AssistanceToVictimsVolume.
                return TimeMovementOptions.Default.AssistanceToVictimsTime;
            }
        }

        /// <summary>
        /// Oxygen reserved at a fixed flow for the assistance time. For example, 20 minutes of
        /// assistance gives 1.5 * 20 = 30. It is 0 whenever IsAssistanceToVictims is false.
        /// </summary>
        public double AssistanceToVictimsVolume => DefaultOxygenFlowVolumeForAssistance * AssistanceToVictimsTime;

        /// <summary>
        /// Created on first access and kept for the life of the process. Its tables are filled by
        /// the constructor from the options as they stood then.
        /// </summary>
        public static RegulationsService Default => _default ??= new RegulationsService();

        /// <summary>
        /// Only in elimination of an accident does the user-set coefficient apply. Every other
        /// operation type gets the fixed 1.43.
        /// </summary>
        public double DisplaySmokeCoefficient()
        {
            if (IsEliminationOfAnAccident)
            {
                // The user value is returned as stored, with no range check.
                return TimeMovementOptions.Default.SmokeCoefficient;
            }
            // Returned for every other operation type whatever SmokeCoefficient holds. Editing
            // that option changes nothing here until the operation type becomes elimination of an
            // accident.
            return 1.43d;
        }

        #region RegulationsSpeed

        /// <summary>
        /// Adds one row per angle for -60…60 degrees, with negative angles kept as separate rows.
        /// SetWorkerSpeed replaces an existing row with the same angle, so calling this again
        /// without clearing does not duplicate rows.
        /// </summary>
        internal void AddDefaultWorkerSpeeds()
        {
            // Manual mode and default mode fill the same angles with different speeds. Both sets
            // must keep a 0° row, because WorkerSpeed falls back through it for small angles of
            // either sign.
            if (TimeMovementOptions.Default.IsManualWorkerSpeed)
            {
                // Nine rows: 0, ±10, ±20, ±30 and ±60. With interpolation, -5 lies between the -10
                // row and the 0° row: 0.875 - (0.875 - 0.81667) / (-10 - 0) * (-5 - 0) ≈ 0.8458.
                // Without interpolation, 45 steps down to the 30° row and gives about 0.2917.
                SetWorkerSpeed(0, 0.875);
                SetWorkerSpeed(10, 0.58333333333333337);
                SetWorkerSpeed(20, 0.40833333333333333);
                SetWorkerSpeed(30, 0.29166666666666669);
                SetWorkerSpeed(60, 0.11666666666666667);
                SetWorkerSpeed(-10, 0.81666666666666665);
                SetWorkerSpeed(-20, 0.52500000000000002);
                SetWorkerSpeed(-30, 0.35);
                SetWorkerSpeed(-60, 0.17499999999999999);
            }
            else
            {
                // Here the -10 row equals the 0° row (1.0), so any angle from -10 to 0 gives 1.0.
                // That holds with interpolation, and also without it, since -5 steps down to the
                // 0° row. Otherwise a downhill angle gives a higher speed than the uphill angle of
                // the same size, for example 5/12 at -30 against 1/3 at 30.
                SetWorkerSpeed(0, 1.0);
                SetWorkerSpeed(10, 0.75);
                SetWorkerSpeed(20, 0.5);
                SetWorkerSpeed(30, 1.0 / 3.0);
                // The interpolating lookup holds this row's 1/12 for any angle from 60 to 90, and
                // the stepping lookup also returns it there. With interpolation, 45 lies between
                // this row and the 30° row: 1/3 - (1/3 - 1/12) / (60 - 30) * (45 - 30) ≈ 0.2083.
                SetWorkerSpeed(60, 1.0 / 12.0);
                SetWorkerSpeed(-10, 1.0);
                SetWorkerSpeed(-20, 2.0 / 3.0);
                SetWorkerSpeed(-30, 5.0 / 12.0);
                SetWorkerSpeed(-60, 0.11666666666666667);
            }
        }

        /// <summary>
        /// Each call is (angle, speed, rib height, work type, oxygen flow). Every work type has the
        /// same grid: angles 0, 10, 15, 20, 30, 40, 70 and heights 0.6, 0.8, 1.0, 1.2, 1.4, 1.7,
        /// 2.0. Lookups depend on that grid. Non-interpolated queries snap to it through
        /// RefinedAngleRescueGroup, and interpolation needs at least one row for the requested
        /// height and type. All angles here are zero or positive.
        /// </summary>
        internal void AddDefaultRescueGroupSpeeds()
        {
            #region Спуск, скорость м/мин, высота ребра, угол наклона горной выработки градусы, Спуск

            // Within this block, speed falls and flow rises as the angle grows at each height, and
            // speed rises with height at each angle. With interpolation, angle 4 at height 0.6
            // lies between this row and the 10° row: 8.5 - (8.5 - 7) / (10 - 0) * (4 - 0) = 7.9.
            // Without interpolation, 4 steps down to this row and gives 8.5.
            SetRescueGroupSpeed(0.0, 8.5, 0.6, RescuersWorkType.MoveDown, 21);
            SetRescueGroupSpeed(10.0, 7.0, 0.6, RescuersWorkType.MoveDown, 26);
            SetRescueGroupSpeed(15.0, 6, 0.6, RescuersWorkType.MoveDown, 31);
            SetRescueGroupSpeed(20.0, 4.5, 0.6, RescuersWorkType.MoveDown, 41);
            SetRescueGroupSpeed(30.0, 3.5, 0.6, RescuersWorkType.MoveDown, 53);
            SetRescueGroupSpeed(40.0, 2.8, 0.6, RescuersWorkType.MoveDown, 67);
            SetRescueGroupSpeed(70.0, 1.3, 0.6, RescuersWorkType.MoveDown, 147);

            // Heights are stored as these literals and compared within 0.001. A computed height
            // such as 0.7 + 0.1, which as a double is 0.7999999999999999, still matches the 0.8
            // rows.
            SetRescueGroupSpeed(0.0, 14, 0.8, RescuersWorkType.MoveDown, 13);
            SetRescueGroupSpeed(10.0, 9, 0.8, RescuersWorkType.MoveDown, 20);
            SetRescueGroupSpeed(15.0, 8, 0.8, RescuersWorkType.MoveDown, 23);
            SetRescueGroupSpeed(20.0, 6, 0.8, RescuersWorkType.MoveDown, 30);
            SetRescueGroupSpeed(30.0, 5, 0.8, RescuersWorkType.MoveDown, 36);
            SetRescueGroupSpeed(40.0, 4, 0.8, RescuersWorkType.MoveDown, 46);
            SetRescueGroupSpeed(70.0, 2, 0.8, RescuersWorkType.MoveDown, 95);

            // At 10° the speed in this block goes 7, 9, 16, 20.5, 25, 31, 38 from height 0.6 to
            // 2.0, while the flow goes 26, 20, 11, 8, 7, 5, 4.
            SetRescueGroupSpeed(0.0, 19.0, 1.0, RescuersWorkType.MoveDown, 9);
            SetRescueGroupSpeed(10.0, 16.0, 1.0, RescuersWorkType.MoveDown, 11);
            SetRescueGroupSpeed(15.0, 13.0, 1.0, RescuersWorkType.MoveDown, 14);
            SetRescueGroupSpeed(20.0, 11.0, 1.0, RescuersWorkType.MoveDown, 16);
            SetRescueGroupSpeed(30.0, 8.0, 1.0, RescuersWorkType.MoveDown, 22);
            SetRescueGroupSpeed(40.0, 6.0, 1.0, RescuersWorkType.MoveDown, 30);
            // The 70° row caps both lookups. Interpolation returns it for 70 to 90, and
            // RefinedAngleRescueGroup maps 70 to 90 onto it, so angles 71 and 90 both give 3.0 and
            // 63 at this height.
            SetRescueGroupSpeed(70.0, 3.0, 1.0, RescuersWorkType.MoveDown, 63);

            SetRescueGroupSpeed(0.0, 24.0, 1.2, RescuersWorkType.MoveDown, 7);
            SetRescueGroupSpeed(10.0, 20.5, 1.2, RescuersWorkType.MoveDown, 8);
            SetRescueGroupSpeed(15.0, 16.5, 1.2, RescuersWorkType.MoveDown, 10);
            SetRescueGroupSpeed(20.0, 13.5, 1.2, RescuersWorkType.MoveDown, 13);
            SetRescueGroupSpeed(30.0, 10.0, 1.2, RescuersWorkType.MoveDown, 18);
            SetRescueGroupSpeed(40.0, 7.5, 1.2, RescuersWorkType.MoveDown, 24);
            SetRescueGroupSpeed(70.0, 3.5, 1.2, RescuersWorkType.MoveDown, 54);

            SetRescueGroupSpeed(0.0, 29.0, 1.4, RescuersWorkType.MoveDown, 6);
            SetRescueGroupSpeed(10.0, 25.0, 1.4, RescuersWorkType.MoveDown, 7);
            SetRescueGroupSpeed(15.0, 20.0, 1.4, RescuersWorkType.MoveDown, 8);
            SetRescueGroupSpeed(20.0, 17.0, 1.4, RescuersWorkType.MoveDown, 10);
            SetRescueGroupSpeed(30.0, 12.0, 1.4, RescuersWorkType.MoveDown, 14);
            SetRescueGroupSpeed(40.0, 9.0, 1.4, RescuersWorkType.MoveDown, 20);
            SetRescueGroupSpeed(70.0, 4.0, 1.4, RescuersWorkType.MoveDown, 47);

            SetRescueGroupSpeed(0.0, 37.0, 1.7, RescuersWorkType.MoveDown, 4);
            SetRescueGroupSpeed(10.0, 31.0, 1.7, RescuersWorkType.MoveDown, 5);
            SetRescueGroupSpeed(15.0, 25.0, 1.7, RescuersWorkType.MoveDown, 6);
            SetRescueGroupSpeed(20.0, 21.0, 1.7, RescuersWorkType.MoveDown, 8);
            SetRescueGroupSpeed(30.0, 16.0, 1.7, RescuersWorkType.MoveDown, 14);
            SetRescueGroupSpeed(40.0, 11.0, 1.7, RescuersWorkType.MoveDown, 16);
            SetRescueGroupSpeed(70.0, 5.5, 1.7, RescuersWorkType.MoveDown, 34);

            // Heights are not stepped by the lookups themselves. A height of 2.5 matches none of
            // these rows unless it is first passed through RefinedHeightRibRescueGroup, which maps
            // anything of 2 or more to 2.
            SetRescueGroupSpeed(0.0, 45.0, 2.0, RescuersWorkType.MoveDown, 3);
            SetRescueGroupSpeed(10.0, 38.0, 2.0, RescuersWorkType.MoveDown, 4);
            SetRescueGroupSpeed(15.0, 30.0, 2.0, RescuersWorkType.MoveDown, 5);
            SetRescueGroupSpeed(20.0, 25.0, 2.0, RescuersWorkType.MoveDown, 6);
            SetRescueGroupSpeed(30.0, 19.0, 2.0, RescuersWorkType.MoveDown, 9);
            SetRescueGroupSpeed(40.0, 14.0, 2.0, RescuersWorkType.MoveDown, 12);
            SetRescueGroupSpeed(70.0, 6.5, 2.0, RescuersWorkType.MoveDown, 29);

            #endregion

            #region Подъем, скорость м/мин, высота ребра, угол наклона горной выработки градусы, Подъем

            // The 0° rows here repeat MoveDown's speed and flow at each height, so angle 0 gives
            // the same result for either direction. The 0° speeds also match within each later
            // pair of down and up blocks: loaded, breathable atmosphere, loaded breathable
            // atmosphere and elimination of an accident.
            SetRescueGroupSpeed(0.0, 8.5, 0.6, RescuersWorkType.MoveUp, 21);
            SetRescueGroupSpeed(10.0, 6.0, 0.6, RescuersWorkType.MoveUp, 31);
            SetRescueGroupSpeed(15.0, 5.0, 0.6, RescuersWorkType.MoveUp, 38);
            SetRescueGroupSpeed(20.0, 4.0, 0.6, RescuersWorkType.MoveUp, 48);
            SetRescueGroupSpeed(30.0, 2.8, 0.6, RescuersWorkType.MoveUp, 69);
            SetRescueGroupSpeed(40.0, 2.0, 0.6, RescuersWorkType.MoveUp, 99);
            SetRescueGroupSpeed(70.0, 1.0, 0.6, RescuersWorkType.MoveUp, 211);

            // From 10° up, the speeds at this height are below MoveDown's at the same angle. For
            // example, this block gives 8.5 against 9 at 10°, and 1.0 against 2 at 70°.
            SetRescueGroupSpeed(0.0, 14, 0.8, RescuersWorkType.MoveUp, 13);
            SetRescueGroupSpeed(10.0, 8.5, 0.8, RescuersWorkType.MoveUp, 21);
            SetRescueGroupSpeed(15.0, 7.5, 0.8, RescuersWorkType.MoveUp, 25);
            SetRescueGroupSpeed(20.0, 5.5, 0.8, RescuersWorkType.MoveUp, 34);
            SetRescueGroupSpeed(30.0, 4.5, 0.8, RescuersWorkType.MoveUp, 42);
            SetRescueGroupSpeed(40.0, 3.5, 0.8, RescuersWorkType.MoveUp, 56);
            SetRescueGroupSpeed(70.0, 1.0, 0.8, RescuersWorkType.MoveUp, 210);

            SetRescueGroupSpeed(0.0, 19.0, 1.0, RescuersWorkType.MoveUp, 9);
            SetRescueGroupSpeed(10.0, 13.0, 1.0, RescuersWorkType.MoveUp, 14);
            SetRescueGroupSpeed(15.0, 10.0, 1.0, RescuersWorkType.MoveUp, 18);
            SetRescueGroupSpeed(20.0, 8.5, 1.0, RescuersWorkType.MoveUp, 21);
            SetRescueGroupSpeed(30.0, 6.0, 1.0, RescuersWorkType.MoveUp, 31);
            // With interpolation, height 1.0 and angle 55 use this row and the 70° row. Speed is
            // 4.5 - (4.5 - 2) / (70 - 40) * (55 - 40) = 3.25, and flow is 35 + (105 - 35) / 30 *
            // 15 = 70. Without interpolation, 55 steps down to 40 and gives 4.5 and 35.
            SetRescueGroupSpeed(40.0, 4.5, 1.0, RescuersWorkType.MoveUp, 35);
            SetRescueGroupSpeed(70.0, 2.0, 1.0, RescuersWorkType.MoveUp, 105);

            SetRescueGroupSpeed(0.0, 24.0, 1.2, RescuersWorkType.MoveUp, 7);
            SetRescueGroupSpeed(10.0, 16.5, 1.2, RescuersWorkType.MoveUp, 10);
            SetRescueGroupSpeed(15.0, 13.5, 1.2, RescuersWorkType.MoveUp, 13);
            SetRescueGroupSpeed(20.0, 11.0, 1.2, RescuersWorkType.MoveUp, 16);
            SetRescueGroupSpeed(30.0, 8.0, 1.2, RescuersWorkType.MoveUp, 23);
            SetRescueGroupSpeed(40.0, 6.5, 1.2, RescuersWorkType.MoveUp, 29);
            SetRescueGroupSpeed(70.0, 3.0, 1.2, RescuersWorkType.MoveUp, 70);

            SetRescueGroupSpeed(0.0, 29.0, 1.4, RescuersWorkType.MoveUp, 6);
            SetRescueGroupSpeed(10.0, 20.0, 1.4, RescuersWorkType.MoveUp, 8);
            SetRescueGroupSpeed(15.0, 16.0, 1.4, RescuersWorkType.MoveUp, 11);
            SetRescueGroupSpeed(20.0, 13.5, 1.4, RescuersWorkType.MoveUp, 13);
            SetRescueGroupSpeed(30.0, 9.5, 1.4, RescuersWorkType.MoveUp, 19);
            SetRescueGroupSpeed(40.0, 7.0, 1.4, RescuersWorkType.MoveUp, 27);
            SetRescueGroupSpeed(70.0, 3.5, 1.4, RescuersWorkType.MoveUp, 60);

            SetRescueGroupSpeed(0.0, 37.0, 1.7, RescuersWorkType.MoveUp, 4);
            SetRescueGroupSpeed(10.0, 25.0, 1.7, RescuersWorkType.MoveUp, 6);
            SetRescueGroupSpeed(15.0, 20.0, 1.7, RescuersWorkType.MoveUp, 8);
            SetRescueGroupSpeed(20.0, 17.0, 1.7, RescuersWorkType.MoveUp, 10);
            SetRescueGroupSpeed(30.0, 12.0, 1.7, RescuersWorkType.MoveUp, 15);
            SetRescueGroupSpeed(40.0, 9.0, 1.7, RescuersWorkType.MoveUp, 20);
            SetRescueGroupSpeed(70.0, 4.5, 1.7, RescuersWorkType.MoveUp, 46);

            SetRescueGroupSpeed(0.0, 45.0, 2.0, RescuersWorkType.MoveUp, 3);
            SetRescueGroupSpeed(10.0, 30.0, 2.0, RescuersWorkType.MoveUp, 5);
            SetRescueGroupSpeed(15.0, 24.5, 2.0, RescuersWorkType.MoveUp, 6);
            SetRescueGroupSpeed(20.0, 20.0, 2.0, RescuersWorkType.MoveUp, 8);
            SetRescueGroupSpeed(30.0, 15.0, 2.0, RescuersWorkType.MoveUp, 11);
            SetRescueGroupSpeed(40.0, 11.0, 2.0, RescuersWorkType.MoveUp, 16);
            SetRescueGroupSpeed(70.0, 5.5, 2.0, RescuersWorkType.MoveUp, 38);

            #endregion

            //Макс. скорость перемещения  с носилками, м/мин, высота ребра, м, потребность в кислороде  л/мин, Спуск

            #region Спуск с носилками, скорость м/мин, высота ребра, угол наклона горной выработки градусы, Спуск

            SetRescueGroupSpeed(0.0, 3.9, 0.6, RescuersWorkType.MoveDownLoad, 49);
            // Compared with MoveDown at the same angle and height, these rows are slower and draw
            // more flow. For example, at 10° and height 0.6 this block gives 2.9 and 66 against 7
            // and 26 for MoveDown.
            SetRescueGroupSpeed(10.0, 2.9, 0.6, RescuersWorkType.MoveDownLoad, 66);
            SetRescueGroupSpeed(15.0, 2.6, 0.6, RescuersWorkType.MoveDownLoad, 74);
            SetRescueGroupSpeed(20.0, 2.3, 0.6, RescuersWorkType.MoveDownLoad, 84);
            SetRescueGroupSpeed(30.0, 1.9, 0.6, RescuersWorkType.MoveDownLoad, 103);
            SetRescueGroupSpeed(40.0, 1.6, 0.6, RescuersWorkType.MoveDownLoad, 124);
            SetRescueGroupSpeed(70.0, 1.2, 0.6, RescuersWorkType.MoveDownLoad, 169);

            SetRescueGroupSpeed(0.0, 6.6, 0.8, RescuersWorkType.MoveDownLoad, 28);
            SetRescueGroupSpeed(10.0, 4.8, 0.8, RescuersWorkType.MoveDownLoad, 39);
            SetRescueGroupSpeed(15.0, 4.2, 0.8, RescuersWorkType.MoveDownLoad, 45);
            SetRescueGroupSpeed(20.0, 3.7, 0.8, RescuersWorkType.MoveDownLoad, 51);
            SetRescueGroupSpeed(30.0, 2.9, 0.8, RescuersWorkType.MoveDownLoad, 67);
            SetRescueGroupSpeed(40.0, 2.3, 0.8, RescuersWorkType.MoveDownLoad, 85);
            SetRescueGroupSpeed(70.0, 1.5, 0.8, RescuersWorkType.MoveDownLoad, 135);

            SetRescueGroupSpeed(0.0, 9.2, 1.0, RescuersWorkType.MoveDownLoad, 20);
            SetRescueGroupSpeed(10.0, 6.7, 1.0, RescuersWorkType.MoveDownLoad, 27);
            SetRescueGroupSpeed(15.0, 5.8, 1.0, RescuersWorkType.MoveDownLoad, 32);
            SetRescueGroupSpeed(20.0, 5.0, 1.0, RescuersWorkType.MoveDownLoad, 37);
            SetRescueGroupSpeed(30.0, 3.8, 1.0, RescuersWorkType.MoveDownLoad, 50);
            SetRescueGroupSpeed(40.0, 3.0, 1.0, RescuersWorkType.MoveDownLoad, 64);
            SetRescueGroupSpeed(70.0, 1.7, 1.0, RescuersWorkType.MoveDownLoad, 119);

            SetRescueGroupSpeed(0.0, 11.9, 1.2, RescuersWorkType.MoveDownLoad, 15);
            SetRescueGroupSpeed(10.0, 8.6, 1.2, RescuersWorkType.MoveDownLoad, 21);
            SetRescueGroupSpeed(15.0, 7.4, 1.2, RescuersWorkType.MoveDownLoad, 24);
            SetRescueGroupSpeed(20.0, 6.4, 1.2, RescuersWorkType.MoveDownLoad, 29);
            SetRescueGroupSpeed(30.0, 4.8, 1.2, RescuersWorkType.MoveDownLoad, 39);
            SetRescueGroupSpeed(40.0, 3.6, 1.2, RescuersWorkType.MoveDownLoad, 53);
            SetRescueGroupSpeed(70.0, 1.9, 1.2, RescuersWorkType.MoveDownLoad, 106);

            SetRescueGroupSpeed(0.0, 14.6, 1.4, RescuersWorkType.MoveDownLoad, 12);
            SetRescueGroupSpeed(10.0, 10.6, 1.4, RescuersWorkType.MoveDownLoad, 17);
            SetRescueGroupSpeed(15.0, 9.0, 1.4, RescuersWorkType.MoveDownLoad, 20);
            SetRescueGroupSpeed(20.0, 7.8, 1.4, RescuersWorkType.MoveDownLoad, 23);
            SetRescueGroupSpeed(30.0, 5.8, 1.4, RescuersWorkType.MoveDownLoad, 32);
            SetRescueGroupSpeed(40.0, 4.3, 1.4, RescuersWorkType.MoveDownLoad, 44);
            SetRescueGroupSpeed(70.0, 2.1, 1.4, RescuersWorkType.MoveDownLoad, 95);

            SetRescueGroupSpeed(0.0, 18.6, 1.7, RescuersWorkType.MoveDownLoad, 9);
            SetRescueGroupSpeed(10.0, 13.5, 1.7, RescuersWorkType.MoveDownLoad, 13);
            SetRescueGroupSpeed(15.0, 11.5, 1.7, RescuersWorkType.MoveDownLoad, 15);
            SetRescueGroupSpeed(20.0, 9.8, 1.7, RescuersWorkType.MoveDownLoad, 17);
            SetRescueGroupSpeed(30.0, 7.2, 1.7, RescuersWorkType.MoveDownLoad, 25);
            SetRescueGroupSpeed(40.0, 5.4, 1.7, RescuersWorkType.MoveDownLoad, 34);
            SetRescueGroupSpeed(70.0, 2.5, 1.7, RescuersWorkType.MoveDownLoad, 80);

            SetRescueGroupSpeed(0.0, 22.6, 2.0, RescuersWorkType.MoveDownLoad, 7);
            SetRescueGroupSpeed(10.0, 16.3, 2.0, RescuersWorkType.MoveDownLoad, 10);
            SetRescueGroupSpeed(15.0, 13.9, 2.0, RescuersWorkType.MoveDownLoad, 12);
            SetRescueGroupSpeed(20.0, 11.9, 2.0, RescuersWorkType.MoveDownLoad, 14);
            SetRescueGroupSpeed(30.0, 8.7, 2.0, RescuersWorkType.MoveDownLoad, 20);
            SetRescueGroupSpeed(40.0, 6.4, 2.0, RescuersWorkType.MoveDownLoad, 28);
            SetRescueGroupSpeed(70.0, 2.8, 2.0, RescuersWorkType.MoveDownLoad, 71);

            #endregion

            #region Подъем с носилками, скорость м/мин, высота ребра, угол наклона горной выработки градусы, Подъем

            SetRescueGroupSpeed(0.0, 3.9, 0.6, RescuersWorkType.MoveUpLoad, 40);
            SetRescueGroupSpeed(10.0, 2.4, 0.6, RescuersWorkType.MoveUpLoad, 81);
            SetRescueGroupSpeed(15.0, 2.0, 0.6, RescuersWorkType.MoveUpLoad, 99);
            SetRescueGroupSpeed(20.0, 1.6, 0.6, RescuersWorkType.MoveUpLoad, 125);
            SetRescueGroupSpeed(30.0, 1.2, 0.6, RescuersWorkType.MoveUpLoad, 172);
            // With interpolation, height 0.6 and angle 50 use this row and the 70° row. Speed is
            // 1.0 - (1.0 - 0.7) / 30 * 10 = 0.9, and flow is 211 + (323 - 211) / 30 * 10 ≈ 248.3.
            SetRescueGroupSpeed(40.0, 1.0, 0.6, RescuersWorkType.MoveUpLoad, 211);
            SetRescueGroupSpeed(70.0, 0.7, 0.6, RescuersWorkType.MoveUpLoad, 323);

            SetRescueGroupSpeed(0.0, 6.6, 0.8, RescuersWorkType.MoveUpLoad, 28);
            SetRescueGroupSpeed(10.0, 4.1, 0.8, RescuersWorkType.MoveUpLoad, 46);
            SetRescueGroupSpeed(15.0, 3.3, 0.8, RescuersWorkType.MoveUpLoad, 58);
            SetRescueGroupSpeed(20.0, 2.7, 0.8, RescuersWorkType.MoveUpLoad, 73);
            SetRescueGroupSpeed(30.0, 1.9, 0.8, RescuersWorkType.MoveUpLoad, 107);
            SetRescueGroupSpeed(40.0, 1.4, 0.8, RescuersWorkType.MoveUpLoad, 149);
            SetRescueGroupSpeed(70.0, 0.8, 0.8, RescuersWorkType.MoveUpLoad, 281);

            SetRescueGroupSpeed(0.0, 9.2, 1.0, RescuersWorkType.MoveUpLoad, 20);
            SetRescueGroupSpeed(10.0, 5.8, 1.0, RescuersWorkType.MoveUpLoad, 32);
            SetRescueGroupSpeed(15.0, 4.7, 1.0, RescuersWorkType.MoveUpLoad, 40);
            SetRescueGroupSpeed(20.0, 3.8, 1.0, RescuersWorkType.MoveUpLoad, 51);
            SetRescueGroupSpeed(30.0, 2.6, 1.0, RescuersWorkType.MoveUpLoad, 77);
            SetRescueGroupSpeed(40.0, 1.9, 1.0, RescuersWorkType.MoveUpLoad, 109);
            SetRescueGroupSpeed(70.0, 0.9, 1.0, RescuersWorkType.MoveUpLoad, 249);

            SetRescueGroupSpeed(0.0, 11.9, 1.2, RescuersWorkType.MoveUpLoad, 15);
            SetRescueGroupSpeed(10.0, 7.5, 1.2, RescuersWorkType.MoveUpLoad, 24);
            SetRescueGroupSpeed(15.0, 6.0, 1.2, RescuersWorkType.MoveUpLoad, 31);
            SetRescueGroupSpeed(20.0, 4.9, 1.2, RescuersWorkType.MoveUpLoad, 39);
            SetRescueGroupSpeed(30.0, 3.2, 1.2, RescuersWorkType.MoveUpLoad, 61);
            SetRescueGroupSpeed(40.0, 2.3, 1.2, RescuersWorkType.MoveUpLoad, 89);
            SetRescueGroupSpeed(70.0, 1.0, 1.2, RescuersWorkType.MoveUpLoad, 224);

            SetRescueGroupSpeed(0.0, 14.6, 1.4, RescuersWorkType.MoveUpLoad, 12);
            SetRescueGroupSpeed(10.0, 9.2, 1.4, RescuersWorkType.MoveUpLoad, 19);
            SetRescueGroupSpeed(15.0, 7.4, 1.4, RescuersWorkType.MoveUpLoad, 24);
            SetRescueGroupSpeed(20.0, 5.9, 1.4, RescuersWorkType.MoveUpLoad, 32);
            SetRescueGroupSpeed(30.0, 3.9, 1.4, RescuersWorkType.MoveUpLoad, 49);
            SetRescueGroupSpeed(40.0, 2.7, 1.4, RescuersWorkType.MoveUpLoad, 74);
            SetRescueGroupSpeed(70.0, 1.2, 1.4, RescuersWorkType.MoveUpLoad, 186);

            SetRescueGroupSpeed(0.0, 18.6, 1.7, RescuersWorkType.MoveUpLoad, 9);
            SetRescueGroupSpeed(10.0, 11.8, 1.7, RescuersWorkType.MoveUpLoad, 15);
            SetRescueGroupSpeed(15.0, 9.4, 1.7, RescuersWorkType.MoveUpLoad, 19);
            SetRescueGroupSpeed(20.0, 7.5, 1.7, RescuersWorkType.MoveUpLoad, 24);
            SetRescueGroupSpeed(30.0, 5.4, 1.7, RescuersWorkType.MoveUpLoad, 38);
            SetRescueGroupSpeed(40.0, 3.4, 1.7, RescuersWorkType.MoveUpLoad, 58);
            SetRescueGroupSpeed(70.0, 1.3, 1.7, RescuersWorkType.MoveUpLoad, 164);

            SetRescueGroupSpeed(0.0, 22.6, 2.0, RescuersWorkType.MoveUpLoad, 6);
            SetRescueGroupSpeed(10.0, 14.3, 2.0, RescuersWorkType.MoveUpLoad, 12);
            SetRescueGroupSpeed(15.0, 11.4, 2.0, RescuersWorkType.MoveUpLoad, 15);
            SetRescueGroupSpeed(20.0, 9.2, 2.0, RescuersWorkType.MoveUpLoad, 19);
            SetRescueGroupSpeed(30.0, 6.0, 2.0, RescuersWorkType.MoveUpLoad, 31);
            SetRescueGroupSpeed(40.0, 4.0, 2.0, RescuersWorkType.MoveUpLoad, 48);
            SetRescueGroupSpeed(70.0, 1.5, 2.0, RescuersWorkType.MoveUpLoad, 147);

            #endregion

            #region Спуск, пригодная атмосфера 0,6, скорость м/мин, высота ребра, угол наклона, Спуск, пригодная атмосфера 0,6

            // Rows for breathable atmosphere and for elimination of an accident carry an oxygen
            // flow of 0. RescueGroupOxygenFlow therefore returns 0 for these work types.
            SetRescueGroupSpeed(0.0, 10.2, 0.6, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 8.0, 0.6, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 6.9, 0.6, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 5.2, 0.6, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 3.8, 0.6, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 3.1, 0.6, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 1.4, 0.6, RescuersWorkType.MoveDownBreathableAtmosphere, 0);

            // Speeds in this block are above MoveDown's at the same point. For example, at 0° and
            // height 0.8 this block gives 16.5 against 14.
            SetRescueGroupSpeed(0.0, 16.5, 0.8, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 10.3, 0.8, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 9.2, 0.8, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 6.9, 0.8, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 5.5, 0.8, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 4.4, 0.8, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 2.2, 0.8, RescuersWorkType.MoveDownBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 22.8, 1.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 18.4, 1.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 14.0, 1.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            // With interpolation, height 1.0 and angle 25 use the 20° row and this row: 12.6 -
            // (12.6 - 8.8) / 10 * 5 = 10.7. Without interpolation, 25 steps down to 20 and gives
            // 12.6.
            SetRescueGroupSpeed(20.0, 12.6, 1.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 8.8, 1.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 6.6, 1.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 3.3, 1.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 28.8, 1.2, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 23.6, 1.2, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 19.0, 1.2, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 15.5, 1.2, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 11.1, 1.2, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 8.2, 1.2, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 3.8, 1.2, RescuersWorkType.MoveDownBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 34.8, 1.4, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 28.7, 1.4, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 23.0, 1.4, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 19.5, 1.4, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 13.2, 1.4, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 9.9, 1.4, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 4.4, 1.4, RescuersWorkType.MoveDownBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 44.4, 1.7, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 35.6, 1.7, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 29.9, 1.7, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 24.1, 1.7, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 17.6, 1.7, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 12.1, 1.7, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 5.1, 1.7, RescuersWorkType.MoveDownBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 54.0, 2.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 43.7, 2.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 34.5, 2.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 28.7, 2.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 20.9, 2.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 15.4, 2.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 7.1, 2.0, RescuersWorkType.MoveDownBreathableAtmosphere, 0);

            #endregion

            #region Подъем, пригодная атмосфера, скорость м/мин, высота ребра, угол наклона горной выработки градусы

            SetRescueGroupSpeed(0.0, 10.2, 0.6, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 6.9, 0.6, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 5.7, 0.6, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 4.6, 0.6, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 3.1, 0.6, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 2.1, 0.6, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 1.2, 0.6, RescuersWorkType.MoveUpBreathableAtmosphere, 0);

            // Without interpolation, angle 12 steps down to the 10° row and gives 9.8 at this
            // height. With interpolation, 12 lies between 16.5 and 9.8: 16.5 - (16.5 - 9.8) / 10 *
            // 12 = 8.46.
            SetRescueGroupSpeed(0.0, 16.5, 0.8, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 9.8, 0.8, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 8.6, 0.8, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 6.3, 0.8, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 4.9, 0.8, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 3.8, 0.8, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 1.4, 0.8, RescuersWorkType.MoveUpBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 22.8, 1.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 14.9, 1.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 11.5, 1.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 9.8, 1.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 6.6, 1.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 4.9, 1.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 2.2, 1.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 28.8, 1.2, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 19.0, 1.2, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 15.5, 1.2, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 12.6, 1.2, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 8.8, 1.2, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 7.1, 1.2, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 3.3, 1.2, RescuersWorkType.MoveUpBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 34.8, 1.4, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 23.0, 1.4, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 18.4, 1.4, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 15.5, 1.4, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 10.4, 1.4, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 7.7, 1.4, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 3.8, 1.4, RescuersWorkType.MoveUpBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 44.4, 1.7, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 28.7, 1.7, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 23.0, 1.7, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 19.6, 1.7, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 13.2, 1.7, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 9.9, 1.7, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 4.9, 1.7, RescuersWorkType.MoveUpBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 54.0, 2.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 34.5, 2.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 28.2, 2.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 23.0, 2.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 16.2, 2.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 12.1, 2.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 6.0, 2.0, RescuersWorkType.MoveUpBreathableAtmosphere, 0);

            #endregion

            #region Спуск с носилками, пригодная атмосфера скорость м/мин, высота ребра, угол наклона горной выработки градусы

            SetRescueGroupSpeed(0.0, 6.9, 0.6, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 5.4, 0.6, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 4.9, 0.6, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 4.3, 0.6, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 3.5, 0.6, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 3.0, 0.6, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 2.3, 0.6, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 11.7, 0.8, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 8.5, 0.8, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 7.3, 0.8, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 6.4, 0.8, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 4.8, 0.8, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 3.9, 0.8, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 2.4, 0.8, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);

            // A negative angle reaches only the 0° row here under both lookups. For example, -25
            // at height 1.0 gives 16.4, not a value between the 20° and 30° rows.
            SetRescueGroupSpeed(0.0, 16.4, 1.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 11.7, 1.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 9.9, 1.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 8.5, 1.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 6.2, 1.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 4.8, 1.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 2.6, 1.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 21.0, 1.2, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 14.7, 1.2, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 11.4, 1.2, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 10.6, 1.2, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 7.4, 1.2, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 5.7, 1.2, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 2.8, 1.2, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 25.7, 1.4, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 17.8, 1.4, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 15.0, 1.4, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 12.7, 1.4, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 8.8, 1.4, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 6.6, 1.4, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 3.0, 1.4, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 32.8, 1.7, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 22.5, 1.7, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 18.9, 1.7, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 15.9, 1.7, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 10.8, 1.7, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 7.9, 1.7, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 3.4, 1.7, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 39.9, 2.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 27.2, 2.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 22.7, 2.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 19.0, 2.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 12.9, 2.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 9.2, 2.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 3.7, 2.0, RescuersWorkType.MoveDownLoadBreathableAtmosphere, 0);

            #endregion

            #region Подъем с носилками, пригодная атмосфера, скорость м/мин, высота ребра, угол наклона горной выработки градусы

            SetRescueGroupSpeed(0.0, 6.9, 0.6, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 4.3, 0.6, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 3.6, 0.6, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 2.9, 0.6, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 2.1, 0.6, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 1.7, 0.6, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 1.1, 0.6, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 11.7, 0.8, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 7, 0.8, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 5.6, 0.8, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 4.5, 0.8, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 3.8, 0.8, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 2.2, 0.8, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 1.2, 0.8, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);

            // With interpolation, height 1.0 and angle 17 lie between the 15° row (7.7) and the
            // 20° row (6.0): 7.7 - (7.7 - 6.0) / (20 - 15) * (17 - 15) = 7.02.
            SetRescueGroupSpeed(0.0, 16.4, 1.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 9.7, 1.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 7.7, 1.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 6.0, 1.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 3.9, 1.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 2.8, 1.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 1.5, 1.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 21.0, 1.2, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 12.4, 1.2, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 9.7, 1.2, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 7.7, 1.2, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 4.8, 1.2, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 3.4, 1.2, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 1.7, 1.2, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 25.7, 1.4, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 15.1, 1.4, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 11.8, 1.4, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 9.3, 1.4, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 5.8, 1.4, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 3.9, 1.4, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 1.9, 1.4, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 32.8, 1.7, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 19.3, 1.7, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 15.0, 1.7, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 11.7, 1.7, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 7.1, 1.7, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 4.7, 1.7, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 2.1, 1.7, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);

            SetRescueGroupSpeed(0.0, 39.9, 2.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(10.0, 23.3, 2.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(15.0, 18.0, 2.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(20.0, 14.0, 2.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(30.0, 8.5, 2.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(40.0, 5.6, 2.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);
            SetRescueGroupSpeed(70.0, 2.4, 2.0, RescuersWorkType.MoveUpLoadBreathableAtmosphere, 0);

            #endregion

            #region Ликвидация аварии Подъем, скорость м/мин, высота ребра, угол наклона горной выработки градусы

            // These rows are found only when a caller passes one of the two elimination work
            // types. The operation type in the options plays no part in choosing rows inside the
            // lookups.
            SetRescueGroupSpeed(0.0, 4.5, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(10.0, 2.7, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(15.0, 2.2, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(20.0, 1.8, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(30.0, 1.3, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(40.0, 1.1, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(70.0, 0.8, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);

            // A height of 0.9 stepped down by RefinedHeightRibRescueGroup reaches these 0.8 rows.
            // Without interpolation, angle 12 then steps down to 10 and gives 4.6.
            SetRescueGroupSpeed(0.0, 7.6, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(10.0, 4.6, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(15.0, 3.7, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(20.0, 3.0, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(30.0, 2.0, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(40.0, 1.5, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(70.0, 0.9, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);

            SetRescueGroupSpeed(0.0, 10.6, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(10.0, 6.5, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(15.0, 5.3, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(20.0, 4.2, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(30.0, 2.8, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(40.0, 2.0, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(70.0, 1.0, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);

            SetRescueGroupSpeed(0.0, 13.7, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(10.0, 8.4, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(15.0, 6.7, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(20.0, 5.5, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(30.0, 3.4, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(40.0, 2.5, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(70.0, 1.1, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);

            SetRescueGroupSpeed(0.0, 16.8, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(10.0, 10.3, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(15.0, 8.3, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(20.0, 6.6, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(30.0, 4.2, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(40.0, 2.9, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(70.0, 1.3, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);

            SetRescueGroupSpeed(0.0, 20.5, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(10.0, 12.7, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(15.0, 9.9, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(20.0, 7.9, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(30.0, 5.7, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(40.0, 3.6, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(70.0, 1.4, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);

            SetRescueGroupSpeed(0.0, 26, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(10.0, 16.0, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(15.0, 12.8, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(20.0, 10.3, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(30.0, 6.5, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(40.0, 4.3, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);
            SetRescueGroupSpeed(70.0, 1.6, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveUp, 0);

            #endregion

            #region Ликвидация аварии Спуск, скорость м/мин, высота ребра, угол наклона горной выработки градусы

            SetRescueGroupSpeed(0.0, 4.5, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(10.0, 3.2, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(15.0, 2.9, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(20.0, 2.6, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(30.0, 2.0, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(40.0, 1.7, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(70.0, 1.3, 0.6, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);

            SetRescueGroupSpeed(0.0, 7.6, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(10.0, 5.4, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(15.0, 4.7, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(20.0, 4.1, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(30.0, 3.1, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(40.0, 2.5, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(70.0, 1.6, 0.8, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);

            SetRescueGroupSpeed(0.0, 10.6, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(10.0, 7.5, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(15.0, 6.5, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(20.0, 5.6, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(30.0, 4.1, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(40.0, 3.2, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(70.0, 1.8, 1.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);

            SetRescueGroupSpeed(0.0, 13.7, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(10.0, 9.6, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(15.0, 8.3, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(20.0, 7.2, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(30.0, 5.2, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(40.0, 3.9, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(70.0, 2.0, 1.2, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);

            SetRescueGroupSpeed(0.0, 16.8, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(10.0, 11.9, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(15.0, 10.1, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(20.0, 8.7, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            // With interpolation, height 1.4 and angle 35 use the 30° row and the 40° row below
            // it: 6.3 - (6.3 - 4.6) / 10 * 5 = 5.45. Without interpolation, 35 steps down to 30
            // and gives 6.3.
            SetRescueGroupSpeed(30.0, 6.3, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(40.0, 4.6, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(70.0, 2.3, 1.4, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);

            SetRescueGroupSpeed(0.0, 20.5, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(10.0, 14.6, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(15.0, 12.1, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(20.0, 10.6, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(30.0, 7.6, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(40.0, 5.7, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(70.0, 2.6, 1.7, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);

            SetRescueGroupSpeed(0.0, 26.0, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(10.0, 18.2, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(15.0, 15.6, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(20.0, 13.3, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(30.0, 9.4, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(40.0, 6.9, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);
            SetRescueGroupSpeed(70.0, 3.0, 2.0, RescuersWorkType.EliminationOfAnAccidentMoveDown, 0);

            #endregion
        }

        /// <summary>
        /// Call this after changing IsManualWorkerSpeed. Clearing first means the rebuilt table
        /// holds only the set chosen now.
        /// </summary>
        public void UpdateWorkerSpeeds()
        {
            // Switching from manual to default mode without this Clear would still give nine rows,
            // because every default angle overwrites its manual row. The Clear matters for rows
            // added through SetWorkerSpeed at other angles, such as 45, which refilling alone
            // would not remove.
            _speeds.Clear();
            AddDefaultWorkerSpeeds();
        }

        /// <summary>
        /// Rows are appended with no check for duplicates. If the same angle, height and type is
        /// added twice, the non-interpolated lookup returns the earlier row.
        /// </summary>
        public void SetRescueGroupSpeed(double angle, double speed, double heightRib, RescuersWorkType workType, double oxygenFlow)
        {
            // A non-positive speed is rejected so that every stored row has a positive speed.
            if (speed <= 0)
            {
                // Thrown before any row is built, so a rejected call leaves the table unchanged.
                // Angle, height and oxygen flow are not checked. A negative angle added here would
                // later pass the sign filter of RescueGroupSpeed for negative inclines.
                throw new ArgumentOutOfRangeException("speed");
            }
            var rescueGroupSpeed = new RescueGroupSpeed
            {
                Angle = angle,
                Speed = speed,
                HeightRib = heightRib,
                WorkType = workType,
                OxygenFlow = oxygenFlow
            };
            // Appended at the end. The interpolating lookups sort what they find, so position
            // matters only for the first-match rule of the stepping lookups.
            _speedsRescueGroup.Add(rescueGroupSpeed);
        }

        /// <summary>
        /// Keeps at most one row per angle. An existing row within 0.01 degrees is removed before
        /// the new one is added, so a later call overrides an earlier one.
        /// </summary>
        public void SetWorkerSpeed(double angle, double speed)
        {
            // A rejected call keeps any existing row at that angle, because the removal below has
            // not yet run.
            if (speed <= 0)
            {
                throw new ArgumentOutOfRangeException("speed");
            }
            // The 0.01 tolerance treats 10 and 10.005 as the same angle. The row that remains
            // takes the new angle exactly as passed.
            WorkerSpeed workerSpeed = _speeds.FirstOrDefault((WorkerSpeed s) => Math.Abs(s.Angle - angle) < 0.01);
            if (workerSpeed != null)
            {
                // Removal by reference drops just the matched row. At most one such row exists,
                // because every add in this class goes through this replace step.
                _speeds.Remove(workerSpeed);
            }
            _speeds.Add(new WorkerSpeed
            {
                Angle = angle,
                Speed = speed
            });
        }

        /// <summary>
        /// Straight-line interpolation between two table rows. The call passes the nearer row with
        /// the larger angle first, but the formula gives the same result either way round. When
        /// both rows are the same row, its value is returned directly, which avoids dividing by
        /// zero for an angle that hits a table row exactly.
        /// </summary>
        private static double CalculateRescueGroupSpeed(double angle, RescueGroupSpeed boundLower, RescueGroupSpeed boundUpper)
        {
            if (boundLower.Angle.Equals(boundUpper.Angle))
                return boundLower.Speed;
            // For example, MoveDown at height 0.6 and angle 12 uses the 15° row (6) and the 10°
            // row (7): 7 - (7 - 6) / (15 - 10) * (12 - 10) = 6.6.
            double speed = boundUpper.Speed - (boundUpper.Speed - boundLower.Speed) / (boundLower.Angle - boundUpper.Angle) * (angle - boundUpper.Angle);
            return speed;
        }

        /// <summary>
        /// Returns a speed for a group of the given work type, rib height and incline. Angles
        /// outside -90…90 are rejected.
        /// </summary>
        public double RescueGroupSpeed(double angle, double heightRib, RescuersWorkType workType)
        {
            // The check is inclusive, so -90 and 90 pass. Beyond 70 the steepest row is used, so
            // values between 70 and 90 all give the 70° result.
            if (angle is < -90 or > 90)
                throw new ArgumentOutOfRangeException("angle");
            // Read on every call, so switching the option changes results at once without
            // rebuilding the table.
            if (TimeMovementOptions.Default.UseInterpolationForRescueGroups)
            {
                // Only rows whose sign matches the angle, or 0° rows, are kept. The rows are then
                // ordered from the largest absolute angle down. Since the rescue table holds no
                // negative angles, a negative angle is left with only the 0° row and gets its
                // speed. Height must match a table height within 0.001. A height or type with no
                // rows leaves the list empty, and First() then throws InvalidOperationException.
                List<RescueGroupSpeed> speeds = SpeedsRescueGroup
                    .Where(s => s.WorkType == workType && Math.Abs(s.HeightRib - heightRib) < 0.001 && (Math.Sign(s.Angle) == Math.Sign(angle) || s.Angle == 0)).OrderByDescending(s => Math.Abs(s.Angle)).ToList();
                var angleAbs = Math.Abs(angle);
                // At or beyond the steepest row (70°), the value is held at that row rather than
                // extrapolated.
                if (angleAbs >= Math.Abs(speeds.First().Angle))
                    return speeds.First().Speed;

                // In the descending list, the last row at or above |angle| is the nearest one
                // above it, and the first row at or below is the nearest one below it. Together
                // they bracket the angle.
                var upper = speeds.FindLast(s => Math.Abs(s.Angle) >= angleAbs);
                var lower = speeds.Find(s => Math.Abs(s.Angle) <= angleAbs);
                // Passes the signed angle. For a positive angle that equals angleAbs. A negative
                // angle never gets here: its list holds only 0° rows, so it has already returned
                // above, or thrown if the list was empty.
                return CalculateRescueGroupSpeed(angle, upper, lower);
            }

            // Without interpolation the angle is floored to a table angle and the row must match
            // exactly. If no row matches, the result is 0, not an exception as in the
            // interpolating branch.
            var correctedAngle = RefinedAngleRescueGroup(angle);
            // heightRib is compared as passed, within 0.001, and is not stepped here. A height of
            // 1.5 finds no row and gives 0, while RefinedHeightRibRescueGroup(1.5) gives 1.4,
            // which does match.
            return SpeedsRescueGroup.FirstOrDefault(f => f.WorkType == workType && Math.Abs(f.Angle - correctedAngle) < 0.001 && Math.Abs(f.HeightRib - heightRib) < 0.001)?.Speed ?? 0;
        }

        /// <summary>
        /// Same straight-line interpolation as CalculateRescueGroupSpeed, applied to oxygen flow.
        /// For example, MoveDown at height 0.6 and angle 12 uses 31 at 15° and 26 at 10°: 26 + (31
        /// - 26) / 5 * 2 = 28.
        /// </summary>
        private static double CalculateRescueGroupOxygenFlow(double angle, RescueGroupSpeed boundLower, RescueGroupSpeed boundUpper)
        {
            if (boundLower.Angle.Equals(boundUpper.Angle))
                return boundLower.OxygenFlow;
            // With angle passed as its absolute value and the larger-angle row first, the result
            // moves from the smaller-angle flow toward the larger one. At 4 for MoveDown and
            // height 0.6 it is 21 - (21 - 26) / (10 - 0) * 4 = 23.
            double oxygenFlow = boundUpper.OxygenFlow - (boundUpper.OxygenFlow - boundLower.OxygenFlow) / (boundLower.Angle - boundUpper.Angle) * (angle - boundUpper.Angle);
            return oxygenFlow;
        }

        /// <summary>
        /// Oxygen flow for the same lookup as RescueGroupSpeed. Angles outside -90…90 are rejected.
        /// </summary>
        public double RescueGroupOxygenFlow(double angle, double heightRib, RescuersWorkType workType)
        {
            // Same inclusive bounds as the speed lookup, so -90 and 90 pass.
            if (angle is < -90 or > 90)
                throw new ArgumentOutOfRangeException("angle");

            // The same option that switches the speed lookup, read again here. A caller asking for
            // speed and then flow therefore gets both from the same path, unless the option
            // changes between the two calls.
            if (TimeMovementOptions.Default.UseInterpolationForRescueGroups)
            {
                // Unlike the speed lookup, rows are not filtered by sign. Brackets are chosen by
                // absolute angle only. An empty match for the height or type makes First() throw.
                List<RescueGroupSpeed> speeds = SpeedsRescueGroup.Where(s => s.WorkType == workType && Math.Abs(s.HeightRib - heightRib) < 0.001).OrderByDescending(s => Math.Abs(s.Angle)).ToList();
                var angleAbs = Math.Abs(angle);
                // Flow is held at the 70° row for 70 to 90. For example, MoveDown at height 0.6
                // gives 147 for both 70 and 80.
                if (angleAbs >= Math.Abs(speeds.First().Angle))
                    return speeds.First().OxygenFlow;

                var upper = speeds.FindLast(s => Math.Abs(s.Angle) >= angleAbs);
                var lower = speeds.Find(s => Math.Abs(s.Angle) <= angleAbs);
                // angleAbs is passed, not the signed angle, so a negative incline gets the flow of
                // its mirror. MoveDown at height 0.6 and -12 gives 28, as 12 does. Passing -12
                // instead would give 26 + (31 - 26) / 5 * (-22) = 4.
                return CalculateRescueGroupOxygenFlow(angleAbs, upper, lower);
            }

            // Non-interpolated flow is taken from the floored table row, or is 0 when no row
            // matches.
            var correctedAngle = RefinedAngleRescueGroup(angle);
            // Here the sign does matter. RefinedAngleRescueGroup sends any negative angle to 0, so
            // -12 takes the 0° flow (21 for MoveDown at 0.6), while the interpolating branch above
            // gives 28.
            return SpeedsRescueGroup.FirstOrDefault(f => f.WorkType == workType && Math.Abs(f.Angle - correctedAngle) < 0.001 && Math.Abs(f.HeightRib - heightRib) < 0.001)?.OxygenFlow ?? 0;
        }

        /// <summary>
        /// Straight-line interpolation between two worker rows. A single matching row is returned
        /// as is.
        /// </summary>
        private static double CalculateWorkerSpeed(double angle, WorkerSpeed boundLower, WorkerSpeed boundUpper)
        {
            if (boundLower.Angle.Equals(boundUpper.Angle))
                return boundLower.Speed;
            // Same formula and argument order as CalculateRescueGroupSpeed. The signed angle is
            // passed, which works because both bracket rows share its sign or are 0°. For -45 in
            // the default table this is 5/12 - (5/12 - 0.11667) / (-60 + 30) * (-45 + 30) ≈
            // 0.2667.
            double speed = boundUpper.Speed - (boundUpper.Speed - boundLower.Speed) / (boundLower.Angle - boundUpper.Angle) * (angle - boundUpper.Angle);
            return speed;
        }

        /// <summary>
        /// Worker speed for an incline. Positive and negative angles use their own rows, and the 0°
        /// row is shared by both.
        /// </summary>
        public double WorkerSpeed(double angle)
        {
            // Inclusive bounds: -90 and 90 pass and take the ±60 row under either path.
            if (angle is < -90 or > 90)
                throw new ArgumentOutOfRangeException("angle");

            // Keeps rows of the angle's sign plus the 0° row, ordered from the largest absolute
            // angle down. For angle 0, Math.Sign is 0, so only the 0° row remains.
            List<WorkerSpeed> speeds = _speeds.Where(s => Math.Sign(s.Angle) == Math.Sign(angle) || s.Angle == 0).OrderByDescending(s => Math.Abs(s.Angle)).ToList();
            // Computed before the option is read because both branches compare by absolute angle.
            var angleAbs = Math.Abs(angle);
            // Read on every call. The rows themselves stay as built for the worker mode in force
            // when the table was last filled.
            if (TimeMovementOptions.Default.UseInterpolationForWorkers)
            {
                // At or beyond ±60 the speed of the steepest row is used. An empty table makes
                // First() throw here.
                if (angleAbs >= Math.Abs(speeds.First().Angle))
                    return speeds.First().Speed;
                // The 0° row is always present, because only SetWorkerSpeed fills the table and it
                // replaces rather than deletes. So lower is found for any angle below the steepest
                // row, and upper exists because that angle is below the first row.
                var upper = speeds.FindLast(s => Math.Abs(s.Angle) >= angleAbs);
                // For 45 in the default table, upper is the 60° row and lower the 30° row, since
                // the list runs 60, 30, 20, 10, 0.
                var lower = speeds.Find(s => Math.Abs(s.Angle) <= angleAbs);
                // For example, with the default table at 25°: 0.5 + (1/3 - 0.5) / (30 - 20) * (25
                // - 20) ≈ 0.4167.
                return CalculateWorkerSpeed(angle, upper, lower);
            }
            // Without interpolation, the first row whose |angle| does not exceed |angle| is the
            // step just below. For example, 25° takes the 20° row: 0.5 in the default table. Any
            // angle reaches the 0° row if it exists.
            foreach (WorkerSpeed workerSpeed in speeds.Where(speed => angleAbs >= Math.Abs(speed.Angle)))
            {
                // The list is still in descending absolute order, so the first row that passes the
                // filter is the nearest step at or below. For example, -45 in the default table
                // takes the -30 row, 5/12.
                return workerSpeed.Speed;
            }

            // Reached only when no row lies at or below the angle. The shallowest remaining row is
            // used, or 1 when the table is empty.
            return speeds.Any() ? speeds.Last().Speed : 1;
        }

        #region Refined

        /// <summary>
        /// Floors an incline to the rescue-table angle at or below it, for example 25 → 20 and 85 →
        /// 70. Negative values map to 0, so downhill inclines use the 0° rows.
        /// </summary>
        public double RefinedAngleRescueGroup(double value)
        {
            // Each arm's bound is the next table angle, so table angles map to themselves, for
            // example 10 → 10 and 40 → 40. Both of the first two arms give 0, so every value below
            // 10, including -90, lands on the 0° rows.
            return value switch
            {
                < 0 => 0,
                < 10 and >= 0 => 0,
                < 15 => 10,
                < 20 => 15,
                < 30 => 20,
                < 40 => 30,
                < 70 => 40,
                _ => 70
            };
        }

        /// <summary>
        /// Floors a rib height to a table height, for example 1.5 → 1.4 and 3.0 → 2. Values below
        /// 0.6 map to 0, which has no rows, so lookups with that height return 0 or throw under
        /// interpolation.
        /// </summary>
        public double RefinedHeightRibRescueGroup(double value)
        {
            // Each arm's bound is the next table height, so table heights map to themselves, for
            // example 0.8 → 0.8 and 1.2 → 1.2, while 0.79 → 0.6. The results are the same literals
            // used when storing rows, so they match within the 0.001 tolerance.
            return value switch
            {
                < 0.6 => 0,
                < 0.8 and >= 0.6 => 0.6,
                < 1 => 0.8,
                < 1.2 => 1,
                < 1.4 => 1.2,
                < 1.7 => 1.4,
                < 2 => 1.7,
                _ => 2
            };
        }

        #endregion

        /// <summary>
        /// Rebuilds only the worker table from the current options. The rescue group table is left
        /// as it is.
        /// </summary>
        public void ClearAll()
        {
            // Dropping every row first removes any angle added through SetWorkerSpeed outside the
            // default nine. Refilling alone would only overwrite the default angles.
            _speeds.Clear();
            // Refills from the options as they stand now. If IsManualWorkerSpeed has changed since
            // construction, this also swaps the manual and default sets.
            AddDefaultWorkerSpeeds();
        }

        #endregion
    }
}
