using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;

public static class BitmapSourceExtensions
{
    /// <summary>
    /// Converts from a <see cref="T:BitmapSource"/> to a <see cref="T:System.Drawing.Bitmap"/>
    /// </summary>
    /// <param name="bitmapSource">The bitmap.</param>
    /// <returns>The converted image.</returns>
    public static Bitmap ToBitmap(this BitmapSource bitmapSource)
    {
        BmpBitmapEncoder enc = new BmpBitmapEncoder();
        enc.Frames.Add(BitmapFrame.Create(bitmapSource));

        using (var outStream = new MemoryStream())
        {
            enc.Save(outStream);
            // The outer copy keeps the returned bitmap usable after the stream is disposed, since
            // the inner one reads from it.
            using (Bitmap inner = new Bitmap(outStream))
            {
                return new Bitmap(inner);
            }
        }
    }
}
