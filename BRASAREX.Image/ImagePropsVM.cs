/*
 * Presents the width, height and aspect-ratio flag of one or more image nodes as single editable
 * values. Getters read every node through ImageProperties and return a value only when all nodes
 * agree, otherwise null. Sizes are kept in pixels on the nodes and exposed in millimetres,
 * converted through Conversions. Setters write to each node through SaveProperty, which re-renders
 * it, then raise change notifications.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.Image
{
    internal class ImagePropsVM : ViewModelBase
    {
        /// <summary>
        /// Filled only by the constructor, so an empty array leaves every getter returning null.
        /// </summary>
        private readonly List<INode> _nodes = new List<INode>();

        public ImagePropsVM(params INode[] nodes)
        {
            if (nodes == null)
            {
                throw new ArgumentNullException(nameof(nodes));
            }

            _nodes.AddRange(nodes);
        }
        
        /// <summary>
        /// Takes the first node's value and returns it only if each node's value passes equality
        /// against it; with no nodes or any mismatch it returns default, which is null for the
        /// nullable types used here.
        /// </summary>
        private T ForAllNodes<T>(Func<INode, T> propertyValue, Func<T, T, bool> equality)
        {
            if (_nodes.Count == 0)
            {
                return default;
            }
            var firstNodeValue = propertyValue(_nodes[0]);
            if (_nodes.All(f => equality(propertyValue(f), firstNodeValue)))
            {
                return firstNodeValue;
            }
            return default;
        }

        public double? Width
        {
            get
            {
                // Widths within one pixel of the first node's count as equal: 100.2 and 100.7
                // yield 100.2, while 100 and 101.5 yield null.
                var width = ForAllNodes(n => (double?)ImageProperties.Width(n), (w1, w2) => w1.HasValue && w2.HasValue && Math.Abs(w1.Value - w2.Value) < 1);
                return(width.HasValue ? Conversions.FromPixelToMm(width.GetValueOrDefault()) : (double?)null);
            }
            set
            {
                // A null value, such as one bound from a mixed selection, leaves every node
                // untouched.
                if (value.HasValue)
                {
                    value = Conversions.FromMmToPixel(value.Value);
                    SaveProperty(n => ImageProperties.SetWidth(n, value.Value));
                    RaisePropertyChanged(nameof(Width));
                }
            }
        }

        public double? Height
        {
            get
            {
                var height = ForAllNodes(n => (double?)ImageProperties.CalculateHeight(n), (h1, h2) => h1.HasValue && h2.HasValue && Math.Abs(h1.Value - h2.Value) < 1);
                return (height.HasValue ? Conversions.FromPixelToMm(height.GetValueOrDefault()) : (double?)null);
            }
            set
            {
                if (value.HasValue)
                {
                    // Height is written only when the flag is false on every node; when it is true
                    // or mixed, the assignment is dropped, which matches HeightIsReadOnly.
                    if (KeepAspectRatio == false)
                    {
                        value = Conversions.FromMmToPixel(value.Value);
                        SaveProperty(n => ImageProperties.SetHeight(n, value.Value));
                        RaisePropertyChanged(nameof(Height));
                    }
                }
            }
        }

        public bool HeightIsReadOnly => KeepAspectRatio != false;

        public bool? KeepAspectRatio
        {
            get => ForAllNodes(n => (bool?)ImageProperties.KeepAspectRatio(n), (b1, b2) => b1 == b2);
            set
            {
                if (value.HasValue)
                {
                    SaveProperty(n => ImageProperties.SetKeepAspectRatio(n, value.Value));
                    RaisePropertyChanged(nameof(KeepAspectRatio));
                    // Height and HeightIsReadOnly both depend on the flag, so the view is told to
                    // read them again.
                    RaisePropertyChanged(nameof(Height));
                    RaisePropertyChanged(nameof(HeightIsReadOnly));
                }
            }
        }
        
        private void SaveProperty(Action<INode> saveAction)
        {
            for (int i = 0; i < _nodes.Count; i++)
            {
                var n = _nodes[i];
                
                saveAction(n);
                
                // Each node is rendered again right after its own change, not once after the loop.
                n.Render(false);
            }
        }
    }
}
