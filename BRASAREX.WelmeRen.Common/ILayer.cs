/*
 * A drawable scheme layer with an id, visibility, editing and moving flags, colour, elevation,
 * order and custom fields. It owns ordered levels from BottomLevel to TopLevel with a CurrentLevel
 * and a LevelListChanged event, and can add levels above or below, ensure one by index or
 * instance, and remove them. It also renders into a rectangle, lists its objects, ribs and rib end
 * nodes, and returns the layers above and below it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public interface ILayer : IObjectWithId
    {
        bool IsVisibleOnSchema { get; set; }

        bool IsEditable { get; set; }

        bool IsMovable { get; set; }

        Color Color { get; set; }

        double Elevation { get; set; }


        string DisplayName { get; set; }

        int OrderIndex { get; set; }

        FieldCollection CustomFields { get; set; }


        bool IsAbove(ILayer layer);


        ILayerLevel CurrentLevel { get; set; }

        IEnumerable<ILayerLevel> Levels { get; }

        event System.EventHandler LevelListChanged;

        ILayerLevel TopLevel { get; }

        ILayerLevel BottomLevel { get; }



        bool Contains(ILayerLevel layerLevel);

        ILayerLevel AddLevelBelow();

        ILayerLevel AddLevelAbove();

        ILayerLevel EnsureLevel(int levelIndex);

        ILayerLevel EnsureLevel(ILayerLevel layerLevel);

        void RemoveLevel(ILayerLevel level);


        void RemoveAll();

        void Render(DrawingContext dc, Rect rect);

        void Refresh();

        void RefreshObjectsWithInvalidRendering();

        IEnumerable<ILayerLevelObject> AllObjects();

        IEnumerable<IRib> Ribs();

        IEnumerable<IRibEndNode> RibEndNodes();


        ILayer LayerAbove();

        ILayer LayerBelow(); 
    }
}
