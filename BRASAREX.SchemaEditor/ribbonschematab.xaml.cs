/*
 * Ribbon tab whose constructor builds the XAML layout and binds it to a new RibbonSchemaTabVM. Its
 * IRibbonTab members report a fixed id, order position 4 and the control itself as the UI.
 */
using BRASAREX.WelmeRen.Common;
using Fluent;
using System;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    partial class RibbonSchemaTab : IRibbonTab
    {
        /// <summary>
        /// Held in a static field, so every instance reports the same Id.
        /// </summary>
        public static readonly Guid IdValue = new Guid("3e06c0a5-b623-40dd-894b-9ae7df6b7506");

        public Guid Id
        {
            get { return IdValue; }
        }

        public RibbonSchemaTab()
        {
            this.InitializeComponent();
            this.DataContext = new RibbonSchemaTabVM();
        }


        public double OrderIndex
        {
            get { return 4; }
        }

        public FrameworkElement UI
        {
            get { return this; }
        }
    }
}
