/*
 * One level within a layer: it holds visual objects, with typed views of rib items, ribs, nodes,
 * node reference marks and rib end nodes, lookups of each kind by Guid, and filters of rib items
 * and nodes by integer code. Objects are added and removed through AddVisualObject and
 * RemoveVisualObject; levels are ordered by OrderIndex and reach their neighbours through
 * LevelAbove and LevelBelow.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public interface ILayerLevel
    {
        string Description { get; }

        int OrderIndex { get; set; }

        bool IsAbove(ILayerLevel layerLevel);

        ILayer Layer { get; }

        bool Contains(IVisualObject visualObject);

        IEnumerable<IRibItem> RibItems { get; }

        IEnumerable<IRib> Ribs { get; }

        IEnumerable<INode> Nodes { get; }

        IEnumerable<INodeRefMark> NodeRefMarks { get; }

        IEnumerable<IRibEndNode> RibEndNodes { get; }

        IList<ILayerLevelObject> AllObjects { get; }

        IList<ITopLayerLevelObject> AllTopObjects { get; }

        Rect? VisibleArea { get; set; }

        ILayerLevel LevelBelow();

        ILayerLevel LevelAbove();

        void Render(DrawingContext ctx, Rect rect);

        void Refresh();

        void RefreshObjectsWithInvalidRendering();

        IEnumerable<IRibItem> FilterRibItems(int ribItemCode);

        IEnumerable<INode> FilterNodes(int nodeCode);

        void AddVisualObject(ILayerLevelObject visualObject);

        void RemoveVisualObject(ILayerLevelObject visualObject);

        INode Node(Guid nodeId);

        IRib Rib(Guid ribId);

        IRibItem RibItem(Guid ribItemId);

        IRibEndNode RibEndNode(Guid ribEndNodeId);
    }
}
