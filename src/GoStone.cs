using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velrelin.GoGame
{
	/// <summary>
	/// Description of stone's type.
	/// </summary>
    public enum GoStoneType
    {
		
		/// <summary>
		/// Black or white normal stone
		/// </summary>
        Normal,

		/// <summary>
		/// Black or white handicap stone
		/// </summary>
        Handicap,

		/// <summary>
		/// None, if there is no stone, or if it was eaten
		/// </summary>
        None,
    }

    /// <summary>
    /// Description of stone's painter-color.
    /// </summary>
    public enum GoStoneColor
    {
		
		/// <summary>
		/// black stone
		/// </summary>
        Black,
		
		/// <summary>
		/// white stone
		/// </summary>
        White,
    }

    /// <summary>
    /// Go Stone control
    /// </summary>
    public partial class GoStone : GoItem
    {
        public GoStoneColor StoneColor
        {
            get
            {
                return ItemSide == GoItemSide.Black ? GoStoneColor.Black : GoStoneColor.White;
            }
            set
            {
                ItemSide = value == GoStoneColor.Black ? GoItemSide.Black : GoItemSide.White;
            }
        }
        public GoStoneType StoneType
        {
            get
            {
                // Any type other than Real, a Variant or a Shadow stone, reads as Handicap.
                return ItemType == GoItemType.Real ? GoStoneType.Normal : GoStoneType.Handicap;
            }
            set
            {
                ItemType = value == GoStoneType.Normal ? GoItemType.Real : GoItemType.Variant;
            }
        }

        /// <summary>
        /// Constructor - for initialite stone control
        /// </summary>
        public GoStone()
            : base() { }

        public void Paint(Graphics g, Image blackImage, Image whiteImage)
        {
            Rectangle rect = Parent.RequestRect(this, Position);
            Size = rect.Size;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // The image is shifted 1 px into the cell and made 1 px smaller.
            rect = new Rectangle(rect.Left + 1, rect.Top + 1, rect.Width - 1, rect.Height - 1);

            g.DrawImage(StoneColor == GoStoneColor.Black ? blackImage : whiteImage, rect);

            if (StoneType == GoStoneType.Handicap)
            {
                using (Brush brush = new SolidBrush(Parent.ForeColor))
                {
                    // A handicap stone also draws a 5 px dot in the board colour over the middle
                    // of the stone image.
                    g.FillEllipse(brush, rect.Left + (rect.Width - 5) / 2, rect.Top + (rect.Height - 5) / 2, 5, 5);
                }
            }
        }

        private static void DrawBitmap(GoStoneColor itemSide, Graphics graph, Rectangle rect)
        {
            // The bitmap background is filled with the control colour so the corners outside the
            // stone match a default-coloured board.
            graph.Clear(SystemColors.Control);
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (itemSide == GoStoneColor.Black)
            {
                //shadow
                GraphicsPath gPath = new GraphicsPath();
                gPath.AddRectangle(rect);
                gPath.AddEllipse(rect);
                PathGradientBrush pgBrush = new PathGradientBrush(gPath);
                // Putting the gradient centre one third in from the top left gives the lit side
                // and the shadow their direction.
                pgBrush.CenterPoint = new Point(rect.Left + rect.Width / 3, rect.Top + rect.Height / 3);
                pgBrush.CenterColor = Color.FromArgb(180, Color.Black);
                pgBrush.SurroundColors = new Color[] { SystemColors.Control };

                Region region = new Region(rect);
                // The shadow is limited to a 1 px ring along the bitmap edge.
                region.Exclude(new Rectangle(rect.Left + 1, rect.Top + 1, rect.Width - 2, rect.Height - 2));

                graph.FillRegion(pgBrush, region);


                //stone
                graph.FillEllipse(new SolidBrush(Color.Black), new Rectangle(rect.Left + 1, rect.Top + 1, rect.Width - 2, rect.Height - 2));


                //inner
                gPath = new GraphicsPath();
                gPath.AddEllipse(rect);
                pgBrush = new PathGradientBrush(gPath);
                pgBrush.CenterPoint = new Point(rect.Left + rect.Width / 3, rect.Top + rect.Height / 3);
                pgBrush.CenterColor = Color.DimGray;
                pgBrush.SurroundColors = new Color[] { Color.Black };

                graph.FillEllipse(pgBrush, rect.Left + 1, rect.Top + 1, rect.Width - 2, rect.Height - 2);
            }
            else
            {
                GraphicsPath gPath = new GraphicsPath();
                gPath.AddRectangle(rect);
                gPath.AddEllipse(rect);
                PathGradientBrush pgBrush = new PathGradientBrush(gPath);
                pgBrush.CenterPoint = new Point(rect.Left + rect.Width / 3, rect.Top + rect.Height / 3);
                pgBrush.CenterColor = Color.FromArgb(180, Color.Silver);
                pgBrush.SurroundColors = new Color[] { SystemColors.Control };


                //shadow
                Region region = new Region(rect);
                region.Exclude(new Rectangle(rect.Left + 1, rect.Top + 1, rect.Width - 2, rect.Height - 2));

                graph.FillRegion(pgBrush, region);

                graph.FillEllipse(new SolidBrush(Color.White), new Rectangle(rect.Left + 1, rect.Top + 1, rect.Width - 2, rect.Height - 2));
                //borders + inner
                //the border is easy...
                Pen pen = new Pen(Color.Silver);
                // The width is one less than the fill so the silver outline stays inside the white
                // disc.
                graph.DrawEllipse(pen, rect.Left + 1, rect.Top + 1, rect.Width - 3, rect.Height - 3);

                //the inner -- as easy as the black...
                gPath = new GraphicsPath();
                gPath.AddEllipse(rect);
                pgBrush = new PathGradientBrush(gPath);
                pgBrush.CenterPoint = new Point(rect.Left + rect.Width / 3, rect.Top + rect.Height / 3);
                pgBrush.CenterColor = Color.White;
                pgBrush.SurroundColors = new Color[] { Color.Silver };

                graph.FillEllipse(pgBrush, rect.Left + 1, rect.Top + 1, rect.Width - 2, rect.Height - 2);

                pen.Dispose();
            }
        }
    }
}
