using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Octopus
{
    internal class TrackLine
    {
        internal Line trackLine;
        /// <summary>
        /// The line runs from the menu's origin, in the canvas's units, and takes no mouse hits.
        /// </summary>
        internal TrackLine(Canvas parent, Point origin)
        {
            this.trackLine = new Line();
            // A thickness of 10 is in canvas units and scales with any transform on the canvas.
            this.trackLine.StrokeThickness = 10;
            this.trackLine.Stroke = Brushes.White;
            this.trackLine.IsHitTestVisible = false;
            parent.Children.Add(trackLine);

            trackLine.X1 = origin.X;
            trackLine.Y1 = origin.Y;
            // The line starts with zero length, both ends at the origin, until the first mouse
            // move.
            Track(origin);
        }

        /// <summary>
        /// Moves the line's end to the pointer; the menu calls it as the mouse moves.
        /// </summary>
        internal void Track(Point position)
        {
            trackLine.X2 = position.X;
            trackLine.Y2 = position.Y;
        }
    }
}
