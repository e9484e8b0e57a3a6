/*
 * Defines selectable explosive mixture kinds: by substance mass, methane, and methane with coal
 * dust. Each kind is a fixed pair of Russian and English names, and Name chooses one on every read
 * by IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.EmergencyPlan
{
    public abstract class ExplosiveMixtureTypeBase : NotifyObject
    {
        private readonly string _rusName;
        private readonly string _engName;

        /// <summary>
        /// Read per access, so switching language takes effect without recreating the object.
        /// </summary>
        public string Name => IoC.LanguageIsEnglish ? _engName : _rusName;

        protected ExplosiveMixtureTypeBase([NotNull] string rusName, [NotNull] string engName)
        {
            // Null for either name throws ArgumentNullException, so Name never returns null.
            _rusName = rusName ?? throw new ArgumentNullException(nameof(rusName));
            _engName = engName ?? throw new ArgumentNullException(nameof(engName));
        }
    }

    public sealed class ExplosivesMixtureType : ExplosiveMixtureTypeBase
    {
        public ExplosivesMixtureType() : base("По массе вещества", "Matter mass")
        {
        }
    }

    public sealed class MethaneExplosiveMixtureType : ExplosiveMixtureTypeBase
    {
        public MethaneExplosiveMixtureType() : base("Метан", "Methane")
        {
        }
    }

    public sealed class MethaneAndCoalDustExplosiveMixtureType : ExplosiveMixtureTypeBase
    {
        public MethaneAndCoalDustExplosiveMixtureType() : base("Метан и угольная пыль", "Methane and coal dust")
        {
        }
    }
}
