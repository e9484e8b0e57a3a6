/*
 * Builds a lookup of node templates keyed by code on first use, filled from every INodeTemplate
 * the IoC container resolves. Lookups hand back the stored template's Copy() result, or a new
 * EmptyNode for an unknown code.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.WelmeRen.Core
{
    public class NodeTemplateService : INodeTemplateService
    {
        /// <summary>
        /// Static, so it is shared across instances; null until first access triggers
        /// PopulateTemplates.
        /// </summary>
        private static Dictionary<int, INodeTemplate> _nodeTemplates;
        private static NodeTemplateService _default;

        private NodeTemplateService()
        {
        }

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

        private void PopulateTemplates()
        {
            _nodeTemplates = new Dictionary<int, INodeTemplate>();
            // Sorting before the duplicate check means that, among templates sharing a Code, the
            // lowest OrderIndex wins; e.g. indices 5 and 2 for code 7 keep the 2.
            var templates = IoC.Default.GetAll<INodeTemplate>().OrderBy(t => t.OrderIndex);
            foreach (var t in templates)
            {
                if (!_nodeTemplates.ContainsKey(t.Code))
                {
                    _nodeTemplates.Add(t.Code, t);
                }
            }
        }

        public INodeTemplate Template(int templateCode)
        {
            if (_nodeTemplates == null)
            {
                PopulateTemplates();
            }
            // An unknown code yields a fresh EmptyNode rather than an exception.
            if (!_nodeTemplates.ContainsKey(templateCode))
            {
                var t = new EmptyNode();
                return t; // the empty node template
            }
            return _nodeTemplates[templateCode].Copy();
        }
    }
}
