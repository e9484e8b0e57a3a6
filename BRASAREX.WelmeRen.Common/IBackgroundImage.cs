/*
 * Visual object tied to a Document, with settable size and location and a read-only Scale.
 */
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    public interface IBackgroundImage : IVisualObject
    {
        void Initialize(Document document);

        Document Document();

        double ActualWidth { get; set; }

        double ActualHeight { get; set; }

        Point Location { get; set; }

        double Scale { get; }
    }
}
