using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

#nullable enable
/// <summary>
/// Replacement for the maker's ControlLibrary, which can't be had: only the members that
/// RemovalTraces calls, written from those callers.
/// </summary>
namespace LoadingRing
{
    /// <summary>
    /// A ring arc in the Foreground, turning continuously
    /// </summary>
    public class LoadingSolidRing : UserControl
    {
        /// <summary>
        /// Initialize
        /// </summary>
        public LoadingSolidRing()
        {
            // three quarters of a circle, clockwise from the top
            Path arc = new()
            {
                Data = Geometry.Parse("M 50,5 A 45,45 0 1 1 5,50"),
                Stretch = Stretch.Uniform,
                StrokeThickness = 3
            };
            arc.SetBinding(Shape.StrokeProperty, new Binding(nameof(Foreground)) { Source = this });
            Content = arc;

            RotateTransform rotate = new();
            RenderTransform = rotate;
            RenderTransformOrigin = new Point(0.5, 0.5);
            rotate.BeginAnimation(RotateTransform.AngleProperty,
                new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1)) { RepeatBehavior = RepeatBehavior.Forever });
        }
    }
}
