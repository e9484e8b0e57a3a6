/*
 * Drives a single shared time-line control that picks the moment of the heat model results shown
 * in the scene, through a slider in minutes and a duration box in seconds that are kept in sync.
 * Refresh sizes both controls from the current model's data range and save period whenever a heat
 * calculation completes, and it keeps the shared HeatModelResults.CurrentTime inside that range.
 * User changes in either control write CurrentTime, raise the airflow calculation shell event and
 * refresh the scene. Two flags stop a slider drag from refreshing the scene at every step, so only
 * the end of a drag commits.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Представление, настраивающее положение переключателя на временной оси.
    /// </summary>
    internal partial class HeatModelTimeLine : UserControl
    {
        // Константы
        
        public static readonly Guid HeatCalculationCompletedEventId   = new Guid("{602DD508-013B-4a65-BEFF-8881023E2B83}");

        public static readonly Guid AirCalculationEventId = new Guid("{E7D8CBA6-0C08-46BD-9DF1-22C23B891D35}");
        
        
        // Поля
        
        private static HeatModelTimeLine _default;

        HeatModelTimeLine()
        {
            InitializeComponent();

            // Чтобы на линейке автоматически обновлялось максимальное время,
            // установим обработчик на событие построения моделей.
            
            IoC.Shell.OnShellEvent += 
                (o, e) =>
                {
                    // Only the completion of a heat calculation triggers Refresh, so the slider
                    // range follows newly built model data; other shell events are ignored.
                    if (e.EventId == HeatCalculationCompletedEventId)
                    {
                        Refresh();
                    }
                };
        }


        // Открытые свойства
        
        public static HeatModelTimeLine Default => _default ?? ( _default = new HeatModelTimeLine());

        
        // Открытые методы

        /// <summary>
        /// Обновляет элементы, регулирующие положение переключателя на временной оси.
        /// </summary>
        public void Refresh()
        {
            HeatModel model = HeatModelResults.CurrentHeatModel;
            // Without a current model the controls keep their previous range and value.
            if (model == null)
            {
                return;
            }
            
            // Обновим временную ось, исходя из данных моделей.
            
            double startTime = model.ModelDataStartTime();
            double endTime = model.ModelDataEndTime();

            // The slider works in minutes and the box in seconds, so each bound is set in both
            // units from the same second values.
            _sCurrentTimeInMinutes.Minimum = Conversions.FromSecondsToMinutes(startTime);
            _tbCurrentTime.MinimumDurationInSeconds = startTime;

            _sCurrentTimeInMinutes.Maximum = Conversions.FromSecondsToMinutes(endTime);
            _tbCurrentTime.MaximumDurationInSeconds = endTime;

            // Ticks and both step sizes equal the model's save period, so each arrow or page key
            // step moves by one saved result interval.
            _sCurrentTimeInMinutes.TickFrequency = Conversions.FromSecondsToMinutes(model.SavePeriod);

            _sCurrentTimeInMinutes.SmallChange = _sCurrentTimeInMinutes.TickFrequency;
            _sCurrentTimeInMinutes.LargeChange = _sCurrentTimeInMinutes.TickFrequency;

            // A current time outside the data range, for instance 4000 s when the data span 0 to
            // 3600 s, or no current time at all, falls to the else branch.
            if (HeatModelResults.CurrentTime is { } currentTime && 
                currentTime <= endTime && currentTime >= startTime)
            {
                // Установим текущее время в соответствии со значением движка.

                _sCurrentTimeInMinutes.Value = Conversions.FromSecondsToMinutes(HeatModelResults.CurrentTime.Value);
            }
            else
            {
                // Так как движок пока не записал текущее время, 
                // установим ползунок в конец.
                
                _sCurrentTimeInMinutes.Value = _sCurrentTimeInMinutes.Maximum;

                // Writes the slider maximum back in seconds, so CurrentTime now points at the
                // latest available result instead of staying unset or out of range.
                HeatModelResults.CurrentTime = Conversions.FromMinutesToSeconds(_sCurrentTimeInMinutes.Value);
            }
            
            // Raised last, after CurrentTime has its final value for this refresh.
            RefreshAirflowTypes();
        }

        /// <summary>
        /// Announces a time change to other modules only through the shell event id; it computes
        /// nothing itself.
        /// </summary>
        internal void RefreshAirflowTypes()
        {
             IoC.Shell.RaiseShellEvent(AirCalculationEventId); 
        }
        
        /// <summary>
        /// Set while TimeValueChanging copies the slider into the box, so the box's change handler
        /// skips the scene refresh for that write.
        /// </summary>
        private bool _suspendSceneRefresh;
        
        void TbMessageSelectedValueChanged(object sender, EventArgs e)
        {
            // Writes made during a slider drag are ignored here; the end of the drag commits them.
            if (_suspendSceneRefresh)
            {
                return;
            }

            double? time = _tbCurrentTime.DurationInSeconds;
            // A null duration leaves CurrentTime and the slider untouched.
            if (time == null)
            {
                return;  
            }

            HeatModelResults.CurrentTime = time;
            _sCurrentTimeInMinutes.Value = Conversions.FromSecondsToMinutes(time.Value);
            
            RefreshAirflowTypes();

            // The scene is redrawn last, after CurrentTime has changed and the airflow event has
            // been raised.
            IoC.Scene.Refresh();
        }

        // === Работа с ползунком времени

        /// <summary>
        /// Флаг того, перетаскивается ли ползунок.
        /// </summary>
        private bool _sliderIsDragged;

        /// <summary>
        /// Обработчик начала перетаскивания ползунка.
        /// </summary>
        private void SCurrentTimeDragStarted(object sender, DragStartedEventArgs e)
        {
            _sliderIsDragged = true;
        }

        /// <summary>
        /// Обработчик окончания перетаскивания ползунка.
        /// </summary>
        void SCurrentTimeDragCompleted(object sender, RoutedEventArgs e)
        {
            _sliderIsDragged = false;
            
            // Commits the dropped position: CurrentTime and the box both receive the same seconds
            // value before the airflow event and the scene refresh.
            HeatModelResults.CurrentTime = Conversions.FromMinutesToSeconds(_sCurrentTimeInMinutes.Value);
            _tbCurrentTime.DurationInSeconds = Conversions.FromMinutesToSeconds(_sCurrentTimeInMinutes.Value);
            RefreshAirflowTypes();
            
            IoC.Scene.Refresh();
        }

        /// <summary>
        /// Обработчик изменения значения движка по оси времени.
        /// </summary>
        void TimeValueChanging(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // During a drag only the box follows the slider, under the suspend flag, so the scene
            // is not rebuilt at every intermediate value.
            if (_sliderIsDragged)
            {
                _suspendSceneRefresh = true;
                _tbCurrentTime.DurationInSeconds = Conversions.FromMinutesToSeconds(_sCurrentTimeInMinutes.Value);
                _suspendSceneRefresh = false;
            }
            else
            {
                // A value change outside a drag is committed at once, as if a drag had just ended.
                SCurrentTimeDragCompleted(this, new RoutedEventArgs());
            }
        } 
    }
}
