/*
 * Holds Parents and Children integer lists; both are null until assigned.
 */
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class HierarchySitesRuleModel
    {
        public List<int> Parents { get; set; }
        public List<int> Children { get; set; }
    }
}
