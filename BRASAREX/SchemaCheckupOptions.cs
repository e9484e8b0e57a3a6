/*
 * Exposes schema checkup category switches as boolean properties stored as option strings. Reads
 * and writes go through another IOptions implementation resolved from the container at
 * construction. Each getter re-reads the stored value on every call. Values that are missing or
 * cannot be parsed count as true, so every category starts enabled.
 */
using Ninject;
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    public class SchemaCheckupOptions : IOptions
    {
        /// <summary>
        /// The inner options store obtained from the container. Every load, set and save is
        /// delegated to it.
        /// </summary>
        private readonly IOptions _options;
        /// <summary>
        /// These fields only receive TryParse's output inside the getters. The getters overwrite
        /// them on every read, so they hold no state between calls.
        /// </summary>
        private bool _schemeBuilding;
        private bool _modelBuilding;
        private bool _modeling;
        private bool _mineMembers;
        private bool _emergencyResponsePlan;
        private bool _airQuantityCalculation;
        private bool _milestonesCheckupCategory;

        /// <summary>
        /// The single shared instance. The constructor is private, so every user of the class
        /// shares this instance and its inner store.
        /// </summary>
        public static readonly SchemaCheckupOptions Default = new SchemaCheckupOptions();

        public bool SchemeBuilding
        {
            set => this.SetOption(nameof(this.SchemeBuilding), value.ToString());
            // Worked case: a stored "False" parses, so the getter returns !true || false, which is
            // false. A missing or garbled value fails TryParse, so the leading negation makes the
            // result true. The same rule applies to every property below.
            get => !bool.TryParse(this.LoadOption(nameof(this.SchemeBuilding)), out this._schemeBuilding) || this._schemeBuilding;
        }

        public bool ModelBuilding
        {
            set => this.SetOption(nameof(this.ModelBuilding), value.ToString());
            get => !bool.TryParse(this.LoadOption(nameof(this.ModelBuilding)), out this._modelBuilding) || this._modelBuilding;
        }

        public bool Modeling
        {
            set => this.SetOption(nameof(this.Modeling), value.ToString());
            get => !bool.TryParse(this.LoadOption(nameof(this.Modeling)), out this._modeling) || this._modeling;
        }

        public bool MineSites
        {
            set => this.SetOption(nameof(this.MineSites), value.ToString());
            // The stored key is "MineSites", even though the backing field is named differently.
            get => !bool.TryParse(this.LoadOption(nameof(this.MineSites)), out this._mineMembers) || this._mineMembers;
        }

        public bool EmergencyResponsePlan
        {
            set => this.SetOption(nameof(this.EmergencyResponsePlan), value.ToString());
            get => !bool.TryParse(this.LoadOption(nameof(this.EmergencyResponsePlan)), out this._emergencyResponsePlan) || this._emergencyResponsePlan;
        }

        public bool AirQuantityCalculation
        {
            set => this.SetOption(nameof(this.AirQuantityCalculation), value.ToString());
            get => !bool.TryParse(this.LoadOption(nameof(this.AirQuantityCalculation)), out this._airQuantityCalculation) || this._airQuantityCalculation;
        }

        public bool MilestonesCheckupCategory
        {
            set => this.SetOption(nameof(this.MilestonesCheckupCategory), value.ToString());
            get => !bool.TryParse(this.LoadOption(nameof(this.MilestonesCheckupCategory)), out this._milestonesCheckupCategory) || this._milestonesCheckupCategory;
        }

        /// <summary>
        /// Ninject's TryGet returns null when no IOptions binding can be resolved.
        /// </summary>
        private SchemaCheckupOptions()
        {
            this._options = IoC.Default.TryGet<IOptions>();
        }

        /// <summary>
        /// Rejects a null name before delegating, so the inner store never receives one.
        /// </summary>
        public string LoadOption(string optionName)
        {
            if (optionName is null)
            {
                throw new ArgumentNullException(nameof(optionName));
            }

            return this._options.LoadOption(optionName);
        }

        public void SetOption(string optionName, string optionValue)
        {
            if (optionName is null)
            {
                throw new ArgumentNullException(nameof(optionName));
            }

            // The null-conditional call makes setting a no-op when no inner store was resolved.
            this._options?.SetOption(optionName, optionValue);
        }

        /// <summary>
        /// Persists whatever the inner store holds, including values set through the properties
        /// above.
        /// </summary>
        public void Save() => this._options.Save();
    }
}
