/*
 * Lays out a text element, renders it to a bitmap at an optional scale, converts it to a GDI+
 * bitmap and saves it as PNG.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

public static class Program
{
    /// <summary>
    /// Renders a small element and saves it as a PNG file: Example.exe out.png [scale]
    /// </summary>
    [STAThread]
    public static void Main(string[] args)
    {
        // With no second argument the scale is 1.0.
        double scale = args.Length > 1 ? Double.Parse(args[1]) : 1.0;

        TextBlock element = new TextBlock();
        element.Text = "Hello, bitmap";
        element.Background = System.Windows.Media.Brushes.LightYellow;
        // Infinite space lets the element report its natural size, which Arrange then uses so it
        // has bounds before rendering.
        element.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
        element.Arrange(new Rect(element.DesiredSize));

        BitmapSource source = element.RenderToBitmap(scale);
        using (Bitmap bitmap = source.ToBitmap())
        {
            // args[0] is required as the output path.
            bitmap.Save(args[0], ImageFormat.Png);
        }
    }
}
