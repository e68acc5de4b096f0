/*
 * Paints a CheckBox by hand: a square box outlined in ForeColor, a check mark image recolored to
 * ForeColor when checked, and the text beside the box. Each paint draws into a new bitmap. That
 * bitmap is copied to the screen only when Extensions.IsEquals finds it different from a capture
 * of what the target Graphics currently shows.
 */
namespace AlleLix.ControlCollection
{
    public class ColorCheckBox : System.Windows.Forms.CheckBox
    {
        public ColorCheckBox()
        {
            // UserPaint makes the OnPaint override below do the drawing instead of the system.
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.AutoSize = true;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pevent)
        {
            // Snapshot of the current surface, compared with the new drawing at the end.
            System.Drawing.Image originalImage = GraphicsBitmapConverter.GraphicsToBitmap(pevent.Graphics, new System.Drawing.Rectangle(0, 0, this.Width, this.Height));
            System.Drawing.Image newBitmap = new System.Drawing.Bitmap(this.Width, this.Height);
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(newBitmap);

            int ChkBoxPadding = 3;
            // The box side is Height minus twice the padding. For Height 17, that gives an
            // 11-pixel square at (3,3).
            float sqrwh = this.Height - (ChkBoxPadding * 2);

            using (var brush = new System.Drawing.SolidBrush(this.BackColor)) graphics.FillRectangle(brush, 0, 0, this.Width, this.Height);
            // A ForeColor square, then a BackColor square inset by 1 pixel, leaves a 1-pixel
            // ForeColor border.
            using (var brush = new System.Drawing.SolidBrush(this.ForeColor)) graphics.FillRectangle(brush, new System.Drawing.RectangleF(ChkBoxPadding, ChkBoxPadding, sqrwh, sqrwh));
            
            //BackGround
            using (var brush = new System.Drawing.SolidBrush(this.BackColor)) graphics.FillRectangle(brush, new System.Drawing.RectangleF(ChkBoxPadding + 1, ChkBoxPadding + 1, sqrwh - 2, sqrwh - 2));


            //draw check mark
            if (this.Checked){
                // The image is scaled into the inner square of the box.
                System.Drawing.Bitmap bmpChk = Properties.Resources.checkmark_26x26;
                bmpChk.Recolor(this.ForeColor);
                
                graphics.DrawImage(bmpChk, new System.Drawing.RectangleF(ChkBoxPadding + 1, ChkBoxPadding + 1, sqrwh - 2, sqrwh - 2));
                bmpChk.Dispose();
            }

            //Draws Text
            if (this.AutoSize)
            {
                System.Drawing.SizeF l_MsrSz = graphics.MeasureString(this.Text, this.Font);
                float l_YPos = (this.Height / 2) - (l_MsrSz.Height / 2);

                using (var brush = new System.Drawing.SolidBrush(this.ForeColor)) graphics.DrawString(this.Text, this.Font, brush, new System.Drawing.PointF((ChkBoxPadding * 2) + sqrwh, l_YPos));
            }
            else
            {
                System.Drawing.SizeF l_MsrSz = graphics.MeasureString(this.Text, this.Font, (int)System.Math.Ceiling(this.Width - ((ChkBoxPadding * 2) + sqrwh)));
                float l_YPos = (this.Height / 2) - (l_MsrSz.Height / 2);

                using (var brush = new System.Drawing.SolidBrush(this.ForeColor)) graphics.DrawString(this.Text, this.Font, brush, new System.Drawing.RectangleF((ChkBoxPadding * 2) + sqrwh, l_YPos, this.Width - ((ChkBoxPadding * 2) + sqrwh), this.Width));
            }

            
            // Skips copying to the screen when the new drawing matches the captured surface.
            if (!Extensions.IsEquals(originalImage, newBitmap))
            {
                pevent.Graphics.DrawImage(newBitmap, 0, 0);
            }
            originalImage.Dispose();
            graphics.Dispose();
            newBitmap.Dispose();
        }

    }

}
