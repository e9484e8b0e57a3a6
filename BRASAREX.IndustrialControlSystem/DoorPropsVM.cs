/*
 * Reads and edits one door angle shared by a set of rib items. The getter shows a rounded angle
 * only when all doors agree. The setter turns the angle into a resistance and writes it as a
 * user-defined value on every door, notifying the scene for each door.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.IndustrialControlSystem
{
    class DoorPropsVM : ViewModelBase
    {
        private List<IRibItem> _doors = new List<IRibItem>();

        public DoorPropsVM(params IRibItem[] doors)
        {
            if (doors == null) throw new ArgumentNullException("doors");

            _doors.AddRange(doors);
        }

        public double? DoorAngle
        {
            get
            {
                var angle = ForAllDoors(
                    door => (double?) RibItemProperties.CalculateDoorAngle(door),
                    (a1, a2) => Math.Abs(a1.Value - a2.Value) < 1);

                if (angle.HasValue)
                    angle = Math.Round(angle.Value, 0);

                return angle;
            }
            set
            {
                // Null input or input outside 0 to 90 inclusive is ignored without raising a
                // change notification.
                if (value == null || value < 0 || value > 90) return;

                double resistance = IcsModelingTask.CalculateDoorR(value.Value);
                UpdateAllDoors(door =>
                {
                    BulkheadProperties.SetRCalculationType(door, AirRCalculationTypes.UserDefined);
                    BulkheadProperties.SetBulkheadUserDefinedR(door, resistance);
                });
                RaisePropertyChanged("DoorAngle");
            }
        }

        private T ForAllDoors<T>(Func<IRibItem, T> propertyValue, Func<T, T, bool> equality)
        {
            // With no doors, default(T) for double? is null, so DoorAngle shows as empty.
            if (_doors.Count == 0) return default(T);

            var door = _doors[0];
            var firstDoorValue = propertyValue(door);

            // Each value is compared only with the first door's value, so angles of 10, 10.8 and
            // 9.2 all count as equal even though 10.8 and 9.2 differ by 1.6.
            bool allValuesEqual = _doors.All(f => equality(propertyValue(f), firstDoorValue));

            return allValuesEqual ? firstDoorValue : default(T);
        }

        private void UpdateAllDoors(Action<IRibItem> updateAction)
        {
            for (int i = 0; i < _doors.Count; i++)
            {
                var door = _doors[i];
                updateAction(door);

                IoC.Scene.RaiseVisualObjectChanged(door);
            }
        }
    }
}
