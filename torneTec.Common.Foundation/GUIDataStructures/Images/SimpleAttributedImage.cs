using System.Drawing;

namespace torneTec.Common.Foundation.GUIDataStructures.Images
{
    /// <summary>An image with the colour that is drawn transparent.</summary>
    public class SimpleAttributedImage
    {
        public SimpleAttributedImage(Image image, Color transparentColor)
        {
            Image = image;
            TransparentColor = transparentColor;
        }

        public Image Image { get; private set; }

        public Color TransparentColor { get; private set; }
    }
}
