/*
 * Looks up node templates by integer code from one shared cache. The first call to Templates or
 * Template fills the cache from every INodeTemplate registered in the IoC container. After that
 * the cache is never rebuilt. Template hands out a copy of the cached entry, or an EmptyNode when
 * the code is unknown.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.WelmeRen.Core.Services
{
    public class NodeTemplateService : INodeTemplateService
    {
        /// <summary>
        /// Static, so all callers share this cache. It stays null until the first call to Templates
        /// or Template.
        /// </summary>
        private static Dictionary<int, INodeTemplate> _nodeTemplates;


        private NodeTemplateService() {}

        public static NodeTemplateService Default
        {
            get { return _default ?? (_default = new NodeTemplateService()); }
        }

        public IEnumerable<INodeTemplate> Templates
        {
            get
            {
                if (_nodeTemplates == null)
                {
                    PopulateTemplates();
                }
                return _nodeTemplates.Values;
            }
        }

        /// <summary>
        /// Registrations are visited in ascending OrderIndex, and only the first one seen for each
        /// Code is kept. For example, two templates with Code 5 and OrderIndex 3 and 1 leave the
        /// OrderIndex 1 template in the cache.
        /// </summary>
        private void PopulateTemplates()
        {
            _nodeTemplates = new Dictionary<int, INodeTemplate>();
            var templatesFound = IoC.Default.GetAll<INodeTemplate>();
            foreach (var t in templatesFound.OrderBy(t => t.OrderIndex))
            {
                if (!_nodeTemplates.ContainsKey(t.Code))
                {
                    _nodeTemplates.Add(t.Code, t);
                }
            }
        }

        /// <summary>
        /// Unknown codes never yield null; they get a fresh EmptyNode. Known codes return Copy() of
        /// the cached template, whereas Templates returns the cached instances themselves.
        /// </summary>
        public INodeTemplate Template(int templateCode)
        {
            if (_nodeTemplates == null)
            {
                PopulateTemplates();
            }
            if (_nodeTemplates.ContainsKey(templateCode))
            {
                return _nodeTemplates[templateCode].Copy();
            }
            else
            {
                return new EmptyNode();
            }
        }

        private static NodeTemplateService _default;
    }
}
