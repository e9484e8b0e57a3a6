using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Моделирует расписание работы одного вентилятора главного проветривания.
    /// </summary>
    internal class FanScheduleVM : ViewModelBase
    {
        private readonly HeatModelParamsForm _parentVM;
        private RelayCommand _deleteCommand, _addWorkmodeCommand, _removeWorkmodeCommand;

        public FanScheduleVM(FanSchedule schedule, HeatModelParamsForm parentVM)
        {
            if (schedule == null)
                throw new ArgumentNullException(nameof(schedule));
            if (parentVM == null)
                throw new ArgumentNullException(nameof(parentVM));

            Schedule = schedule;
            _parentVM = parentVM;
            DisplayPressureChart();
        }

        public FanSchedule Schedule { get; private set; }

        /// <summary>
        /// Имя вентилятора: имя шаблона и, если есть, описание в скобках.
        /// </summary>
        public string FanDisplayName
        {
            get
            {
                var fan = IoC.Scene.RibItem(Schedule.FanId);
                if (fan == null)
                    return string.Empty;

                return string.IsNullOrEmpty(fan.Description) ? fan.Template.DisplayName : string.Format("{0} ({1})", fan.Template.DisplayName, fan.Description);
            }
        }

        /// <summary>
        /// Давление вентилятора по модельному времени (со знаком: реверс отрицателен).
        /// </summary>
        public IList<Point> PressureChart { get; private set; }

        /// <summary>
        /// Режимы работы вентилятора (давление, реверс, время включения).
        /// </summary>
        public IEnumerable<FanWorkmode> Workmodes => Schedule.Workmodes.ToList();

        /// <summary>
        /// Добавляет режим: первый включается в начале, следующие в конце модельного времени формы.
        /// </summary>
        public ICommand AddWorkmodeCommand => _addWorkmodeCommand ?? (_addWorkmodeCommand = new RelayCommand(args =>
        {
            Schedule.AddWorkmode(new FanWorkmode { StartTime = Schedule.Workmodes.Any() ? _parentVM.UserInputModelEndTimeInSeconds : 0 });
            RaisePropertyChanged(nameof(Workmodes));
            DisplayPressureChart();
        }));

        public ICommand RemoveWorkmodeCommand => _removeWorkmodeCommand ?? (_removeWorkmodeCommand = new RelayCommand(args =>
        {
            Schedule.RemoveWorkmode((FanWorkmode)args);
            RaisePropertyChanged(nameof(Workmodes));
            DisplayPressureChart();
        }));

        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(args => _parentVM.RemoveFanSchedule(this)));

        /// <summary>
        /// Строит график давления от нуля до конечного модельного времени формы.
        /// </summary>
        public void DisplayPressureChart()
        {
            const int pointCount = 100;
            var endTime = _parentVM.UserInputModelEndTimeInSeconds;
            var pressure = new ConstantFanPressure(Schedule.FanId, 0, Guid.Empty);
            var points = new List<Point>();
            for (var i = 0; i <= pointCount; i++)
            {
                var time = endTime * i / pointCount;
                Schedule.SetFanPressure(pressure, time);
                points.Add(new Point(time, pressure.IsReversed ? -pressure.MaxPressure : pressure.MaxPressure));
            }

            PressureChart = points;
            RaisePropertyChanged(nameof(PressureChart));
        }
    }
}
