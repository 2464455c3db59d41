/*
 * Places visible children left to right in rows. Measuring and layout share one Arrange pass, so
 * the reported size matches where children are actually put.
 */
using System;
using Xamarin.Forms;

namespace Ixdatec.Viva.Controls
{
    /// <summary>
    /// Lays its children out left to right and wraps to a new row when one no longer fits.
    /// </summary>
    public class WrapLayout : Layout<View>
    {
        public void Add(View view)
        {
            Children.Add(view);
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var size = Arrange(widthConstraint, false);
            return new SizeRequest(size);
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            Arrange(width, true, x, y);
        }

        private Size Arrange(double width, bool place, double left = 0, double top = 0)
        {
            // rowHeight holds the tallest child in the current row; it is added to rowY when the
            // row wraps.
            double rowX = 0, rowY = 0, rowHeight = 0, maxWidth = 0;
            foreach (var child in Children)
            {
                // Hidden children take no space.
                if (!child.IsVisible) continue;
                var request = child.Measure(width, double.PositiveInfinity).Request;
                // A row start never wraps, so a child wider than the whole width sits alone and
                // overflows. E.g. width 100, children 60, 50 and 30 wide: the second wraps since
                // 110 > 100, the third joins it at x 50, and the result is 80 wide.
                if (rowX > 0 && rowX + request.Width > width)
                {
                    rowX = 0;
                    rowY += rowHeight;
                    rowHeight = 0;
                }
                if (place)
                    LayoutChildIntoBoundingRegion(child, new Rectangle(left + rowX, top + rowY, request.Width, request.Height));
                rowX += request.Width;
                rowHeight = Math.Max(rowHeight, request.Height);
                maxWidth = Math.Max(maxWidth, rowX);
            }
            return new Size(maxWidth, rowY + rowHeight);
        }
    }
}
