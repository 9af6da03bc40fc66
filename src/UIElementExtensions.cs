/*
 * Renders a WPF element into an in-memory 96 DPI bitmap, optionally scaled, by painting it through
 * a visual brush onto a drawing visual.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

public static class UIElementExtensions
{
    /// <summary>
    /// Render visual to BitmapSource with scale.
    /// </summary>
    public static BitmapSource RenderToBitmap(this UIElement element)
    {
        return RenderToBitmap(element, 1.0);
    }

    /// <summary>
    /// Render visual to BitmapSource with scale.
    /// </summary>
    public static BitmapSource RenderToBitmap(this UIElement element, Double scale)
    {
        // Fractional pixels truncate: a 100.7-wide element at scale 2 gives 201 pixels.
        int width = (int)(element.RenderSize.Width * scale);
        int height = (int)(element.RenderSize.Height * scale);

        const double dpi = 96;

        RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, dpi, dpi, PixelFormats.Pbgra32);
        VisualBrush brush = new VisualBrush(element);
        DrawingVisual drawingVisual = new DrawingVisual();
        DrawingContext drawingContext = drawingVisual.RenderOpen();
        using(drawingContext)
        {
            // Scaling before drawing lets the rectangle, given in unscaled element units, fill the
            // scaled bitmap.
            drawingContext.PushTransform(new ScaleTransform(scale, scale));
            drawingContext.DrawRectangle(brush, null, new Rect(new Point(0, 0), new Point(element.RenderSize.Width, element.RenderSize.Height)));
        }
        // Rendered only after the using block closes the context, which commits the drawing.
        bitmap.Render(drawingVisual);
        return bitmap;
    }
}
