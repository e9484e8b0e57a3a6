/*
 * Holds a fixed catalog of standard supports with their cross-section areas, built once in the
 * private constructor and reached through the Default singleton. Supports lists a separate
 * "Missing" entry with Guid.Empty and zero area first, then the catalog; Support looks an id up
 * and returns null when it is absent. Catalog display names are chosen by IoC.LanguageIsEnglish
 * when the catalog is built, not when it is read.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class StandardSupport
    {
        public Guid? Id           { get; set; }
        public string DisplayName { get; set; }
        public double CrossArea   { get; set; }
    }

    internal class SupportService
    {
        private Dictionary<Guid?, StandardSupport> _supports = new Dictionary<Guid?, StandardSupport>();

        private SupportService()
        {
            foreach (var support in new List<StandardSupport>()
            {
                new StandardSupport() { Id = Guid.Parse("2277c48a-e9e2-4275-a53e-15ec4a543605"), DisplayName = IoC.LanguageIsEnglish ? "Fazos 16/24"    : "Фазос 16/24",    CrossArea = 2.4 },
                new StandardSupport() { Id = Guid.Parse("eeda54a7-3f3b-450e-b772-0b07d1b757fb"), DisplayName = IoC.LanguageIsEnglish ? "Fazos 09/15.5" : "Фазос 09/15.5", CrossArea = 0.9 },
                new StandardSupport() { Id = Guid.Parse("b1d14786-db7f-4ff8-981a-8600c45bc99d"), DisplayName = IoC.LanguageIsEnglish ? "Fazos 08/13"    : "Фазос 08/13",    CrossArea = 1.2 },
                new StandardSupport() { Id = Guid.Parse("947e1380-50d6-4c13-ac75-6b5fe301cf41"), DisplayName = IoC.LanguageIsEnglish ? "BS 21P(M)"       : "БС 2.1 П(М)",    CrossArea = 3.6 },
                new StandardSupport() { Id = Guid.Parse("c515dbb0-82c4-4250-8900-5bfc30fa776a"), DisplayName = IoC.LanguageIsEnglish ? "STS 16/24"       : "СТС 16/24",      CrossArea = 3.0 },
                new StandardSupport() { Id = Guid.Parse("902e7a0d-dd96-4669-a3d5-641b73fef12f"), DisplayName = IoC.LanguageIsEnglish ? "K3.0"            : "К3.0",           CrossArea = 1.3 },
                new StandardSupport() { Id = Guid.Parse("c9ef3b01-ee40-4423-8781-ddba2150363b"), DisplayName = IoC.LanguageIsEnglish ? "K3.04"           : "К3.04",          CrossArea = 1.3 },
                new StandardSupport() { Id = Guid.Parse("c8b00af2-a568-4f42-8f90-98d18bcb749e"), DisplayName = IoC.LanguageIsEnglish ? "K3.05"           : "К3.05",          CrossArea = 1.3 },
                new StandardSupport() { Id = Guid.Parse("132d1d9a-9652-42f8-91ed-28314e14fda0"), DisplayName = IoC.LanguageIsEnglish ? "Hemsteit 2400-7/14M" : "Хемштайт 2400-7/14М", CrossArea = 1.2 },
            })
            {
                // Add throws on a repeated id, so every id in the list must be distinct.
                _supports.Add(support.Id, support);
            }
        }

        public IEnumerable<StandardSupport> Supports
        {
            get
            {
                // A new placeholder is built on each enumeration and never stored in the
                // dictionary, so Support(Guid.Empty) returns null; its name follows the language
                // at enumeration time.
                yield return new StandardSupport()
                {
                    Id = Guid.Empty,
                    DisplayName = IoC.LanguageIsEnglish ? "Missing" : "Отсутствует",
                    CrossArea = 0.0
                };

                foreach (var support in _supports.Values)
                {
                    yield return support;
                }

                yield break;
            }
        }

        public StandardSupport Support(Guid supportId)
        {
            // Unknown ids give null rather than an exception, so callers must check the result.
            if(_supports.ContainsKey(supportId))
            {
                return _supports[supportId];
            }

            return null;
        }

        #region Singleton

        /// <summary>
        /// Created once by the static initializer; every caller shares this instance and its
        /// catalog.
        /// </summary>
        public static SupportService Default { get; } = new SupportService();

        #endregion
    }
}
