/*
 * Keeps one shared, lazily built cache of rib item templates resolved from the IoC container and
 * keyed by their Code. Templates and Template both build the cache on first use. Template
 * redirects some codes to others before the lookup. Refresh drops the cache and raises
 * PropertyChanged, so the next access rebuilds it from the container.
 */
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Ninject;

namespace BRASAREX.WelmeRen.Core
{
    public class RibItemTemplateService : IRibItemTemplateService, INotifyPropertyChanged
    {
        #region Private Variables

        /// <summary>
        /// Static, so every instance shares it; null means the cache has not been built yet.
        /// </summary>
        private static Dictionary<int, IRibItemTemplate> _ribItemTemplates;
        private static RibItemTemplateService _default;

        #endregion

        #region Constructor

        /// <summary>
        /// Private, so instances come only through Default.
        /// </summary>
        private RibItemTemplateService()
        {
        }

        #endregion

        #region Public Properties

        public static RibItemTemplateService Default
        {
            // Created on first access and reused after that.
            get { return _default ?? (_default = new RibItemTemplateService()); }
        }

        public IEnumerable<IRibItemTemplate> Templates
        {
            get
            {
                if (_ribItemTemplates == null)
                {
                    PopulateTemplates();
                }

                return _ribItemTemplates.Values;
            }
        }

        #endregion

        #region Public Methods

        private void PopulateTemplates()
        {
            _ribItemTemplates = new Dictionary<int, IRibItemTemplate>();
            // Sorting by CategoryName before the duplicate check decides which template keeps a
            // shared Code: with two Code 40 templates in categories "A" and "B", the "A" one is
            // stored.
            var templates = IoC.Default.GetAll<IRibItemTemplate>().OrderBy(t=>t.CategoryName);
            foreach (var template in templates)
            {
                if (!_ribItemTemplates.ContainsKey(template.Code))
                {
                    _ribItemTemplates.Add(template.Code, template);
                }
            }
        }

        public IRibItemTemplate Template(int templateCode)
        {
            if (_ribItemTemplates == null)
            {
                PopulateTemplates();
            }

            // Redirects listed codes before the lookup, for example 60, 62 and 59 all become 29.
            // Each code is redirected once only, so 5 becomes 4 and is not checked again. Codes
            // not listed pass through unchanged.
            if (templateCode == 64)
            {
                templateCode = 40;
            }
            else if (templateCode == 10)
            {
                templateCode = 40;
            }
            else if (templateCode == 6)
            {
                templateCode = 27;
            }
            else if (templateCode == 60)
            {
                templateCode = 29;
            }
            else if (templateCode == 62)
            {
                templateCode = 29;
            }
            else if (templateCode == 59)
            {
                templateCode = 29;
            }
            else if (templateCode == 58)
            {
                templateCode = 102;
            }
            else if (templateCode == 31)
            {
                templateCode = 101;
            }
            else if (templateCode == 56)
            {
                templateCode = 111;
            }
            else if (templateCode == 57)
            {
                templateCode = 111;
            }
            else if (templateCode == 43)
            {
                templateCode = 117;
            }
            else if (templateCode == 32)
            {
                templateCode = 15;
            }
            else if (templateCode == 54)
            {
                templateCode = 119;
            }
            else if (templateCode == 5)
            {
                templateCode = 4;
            }

            if (_ribItemTemplates.ContainsKey(templateCode))
            {
                // Returns Copy() of the cached entry, not the entry itself.
                return _ribItemTemplates[templateCode].Copy();
            }
            // An unknown code returns an EmptyRibItem instead of null.
            return new EmptyRibItem();
        }

        public void Refresh()
        {
            // Setting the cache to null makes the next Templates or Template call reload it from
            // the container.
            _ribItemTemplates = null;
            RaisePropertyChanged("Templates");
        }

        #endregion

        #region Event

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps it from turning null between the check and the
            // call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
