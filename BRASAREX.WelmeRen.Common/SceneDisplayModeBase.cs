/*
 * Base for scene display modes that can be switched on and off, where enabling one first disables
 * any other enabled mode with the same exclusive token. Subclasses supply identity, grouping,
 * category and icon details. The constructor applies the default enabled state. Enabling reads all
 * modes through IoC.Scene, so the scene must exist by then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;


namespace BRASAREX.WelmeRen.Common
{
    public abstract class SceneDisplayModeBase : ISceneDisplayMode, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every subclass and filled on first read of Scene, after which IoC.Scene is not
        /// read again through it.
        /// </summary>
        private static IScene _scene;
        private bool _isEnabled;
        
        public abstract Guid Id { get; }
        public abstract string DisplayName { get; }
        public abstract string Description { get; }
        public virtual double OrderIndex => 0.0;
        public abstract string GroupName { get; }
        public abstract double GroupIndex { get; }
        public abstract ImageSource GroupIcon { get; }
        public abstract Guid CategoryId { get; }
        public abstract string CategoryName { get; }
        public abstract double CategoryIndex { get; }
        public abstract ImageSource LargeCategoryIcon { get; }
        public virtual ImageSource SmallCategoryIcon => null;
        public virtual string CategorySizeDefinition => "Large, Large, Small";
        public abstract string SubCategoryName { get; }
        public abstract Guid ExclusiveTokenId { get; }

        public bool IsEnabled
        {
            get { return this._isEnabled; }
            set
            {
                // Returning early on an unchanged value keeps events and the change notification
                // from firing twice.
                if (this._isEnabled == value)
                    return;
                this._isEnabled = value;
                if (this._isEnabled)
                {
                    // The Id check keeps this mode from disabling itself, and ToList takes a
                    // snapshot before any state changes. Example: if B is enabled and shares A's
                    // token, enabling A fires B's OnDeactivation before A's OnActivation.
                    Enumerable.ToList<ISceneDisplayMode>(Enumerable.Where(IoC.Scene.DisplayModes,(ISceneDisplayMode m) => m.ExclusiveTokenId == this.ExclusiveTokenId && m.IsEnabled && !(m.Id == this.Id))).ForEach(delegate(ISceneDisplayMode mode)
                    {
                        mode.IsEnabled = false;
                    });

                    EventHandler onActivation = this.OnActivation;
                    onActivation?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    EventHandler onDeactivation = this.OnDeactivation;
                    onDeactivation?.Invoke(this, EventArgs.Empty);
                }

                // Raised only after the activation or deactivation handlers have run.
                this.RaisePropertyChanged("IsEnabled");
            }
        }

        public virtual bool IsEnabledByDefault => false;
        public virtual bool CanBeEnabledOnStartup => true;
        public virtual bool IsUIVisible => true;
        public abstract bool IsForIndicator { get; }
        public virtual bool IsEnabledForMinimalDisplay => false;
        protected static IScene Scene => SceneDisplayModeBase._scene ?? (SceneDisplayModeBase._scene = IoC.Scene);

        protected SceneDisplayModeBase()
        {
            // With a default of false the setter returns at once, so no scene lookup or events
            // happen while the object is being built.
            this.IsEnabled = this.IsEnabledByDefault;
        }

        public event EventHandler OnActivation;

        public event EventHandler OnDeactivation;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            if (propertyName == null)
                throw new ArgumentNullException(nameof(propertyName));
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged == null)
                return;
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void Initialize()
        {
        }

        public virtual IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield break;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
