using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    /// <summary>
    /// Flat caption button of FormBorder; the close button, and the base of the other two. It shows
    /// the filled variant of its image while the pointer is over it.
    /// </summary>
    public class FormButton : Button
    {
        private Image image;
        private Image hoverImage;
        private bool hovered = false;

        public FormButton() : this(Properties.Resources.close_window_26x26, Properties.Resources.close_window_filled_filled_26x26) { }

        protected FormButton(Image image, Image hoverImage)
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            BackColor = Color.Transparent;
            BackgroundImageLayout = ImageLayout.Zoom;
            SetImages(image, hoverImage);
        }

        protected void SetImages(Image image, Image hoverImage)
        {
            this.image = image;
            this.hoverImage = hoverImage;
            BackgroundImage = hovered ? hoverImage : image;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hovered = true;
            BackgroundImage = hoverImage;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hovered = false;
            BackgroundImage = image;
            base.OnMouseLeave(e);
        }
    }
}
