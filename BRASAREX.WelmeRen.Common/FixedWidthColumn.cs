/*
 * Grid view column whose Width is coerced to FixedWidth, so any width set by layout, code or user
 * dragging resolves to FixedWidth. Changing FixedWidth re-runs that coercion, and the default
 * FixedWidth of NaN leaves the column auto-sized.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.WelmeRen.Common
{
    public class FixedWidthColumn : GridViewColumn
    {
        public static readonly DependencyProperty FixedWidthProperty;

        public double FixedWidth
        {
            get => (double) GetValue(FixedWidthProperty);
            set => SetValue(FixedWidthProperty, value);
        }

        static FixedWidthColumn()
        {
            FixedWidthProperty = DependencyProperty.Register(
                "FixedWidth", typeof (double), typeof (FixedWidthColumn),
                new FrameworkPropertyMetadata(Double.NaN, OnFixedWidthChanged));

            // Here null is the change callback and OnCoerceWidth the coercion callback, so Width
            // keeps its inherited default.
            WidthProperty.OverrideMetadata(typeof(FixedWidthColumn), new FrameworkPropertyMetadata(null, OnCoerceWidth));
        }

        private static object OnCoerceWidth(DependencyObject o, object baseValue)
        {
            if (o is FixedWidthColumn fixedWidthColumn)
            {
                return fixedWidthColumn.FixedWidth;
            }

            return 0.0;
        }

        private static void OnFixedWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (o is FixedWidthColumn fixedWidthColumn)
            {
                fixedWidthColumn.CoerceValue(WidthProperty);
            }
        }
    }
}
