using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Velrelin.GoGame
{
    public partial class GoStone : GoItem
    {
        /// <summary>
        /// Colors of GoMarkers, depending of the stone side. [0]: GoItemSide.None...
        /// When a GoMarker is assigned to a GoStone, its ForeColor is taken from here
        /// so that it stands out over the stone
        /// </summary>
        public static Color[] MarkerColor
        {
            get { return _markerColor; }
        }

        /// <summary>
        /// Stone background colors, depending on the side. [0]: GoItemSide.None...
        /// </summary>
        public static Color[] StoneSideColor
        {
            get { return _stoneSideColor; }
        }


        /// <summary>
        /// Constructors
        /// </summary>
        /// <param name="position"></param>
        public GoStone(Point position) : base(position)
        {
        }

        #region Colors and other static properties/variables

        /// <summary>
        /// Stone backgound colors, depending on the side. [0]: GoItemSide.None...)
        /// </summary>
        static Color[] _stoneSideColor = new Color[]
                                         {
                                             Color.FromArgb(255, 100, 100),
                                             Color.Black,
                                             Color.White
                                         };


        /// <summary>
        /// Stone opacity, depending on the stone/GoItemType. [0] for GoItemType.Real... 
        /// </summary>
        static double[] _stoneTypeOpacity = new double[]
                                                {
                                                    1,
                                                    0.3, 
                                                    0.1
                                                };

        /// <summary>
        /// Stone symbol/number color, depending of the GoItemSide. [0]: None,...
        /// </summary>
        static Color[] _markerColor = new Color[]
                                        {
                                            Color.Black, 
                                            Color.LightYellow,
                                            Color.Black
                                        };


        #endregion


        #region Allocation and paint of stone bitmaps

        /// <summary>
        /// Init black and white stone bitmaps
        /// </summary>
        public static void InitStoneBitmaps(GoBoard board, out Bitmap blackBitmap, out Bitmap whiteBitmap)
        {
            //Request rectangle
            Rectangle rect = board.RequestBaseRect();
            // Below 4 pixels no stone is drawn; both bitmaps become null, and Paint(g, black,
            // white) then falls back to direct painting.
            if (rect.Size.Width < 4)
            {
                ClearStoneBitmaps(out blackBitmap, out whiteBitmap);
                return;
            }

            //Allocate bitmaps
            blackBitmap = new Bitmap(rect.Width, rect.Height);
            whiteBitmap = new Bitmap(rect.Width, rect.Height);

            // The bitmap keeps its full size while the ellipse is inset by one pixel on each side,
            // so the antialiased edge is not clipped by the bitmap border.
            rect = new Rectangle(1, 1, rect.Size.Width - 2, rect.Size.Height - 2);

            //Init black stone
            Color sc = _stoneSideColor[(int)GoItemSide.Black];
            // Both bitmaps are painted fully opaque, since the cached path is used only for Real
            // stones.
            Graphics g = Graphics.FromImage(blackBitmap);

            InitBitmap(g, rect, sc);
            g.Dispose();

            //Init white stone
            sc = _stoneSideColor[(int)GoItemSide.White];
            g = Graphics.FromImage(whiteBitmap);

            InitBitmap(g, rect, sc);
            g.Dispose();
        }


        /// <summary>
        /// The shading is drawn in three steps: a solid fill, an outline of the same color, then a
        /// radial gradient fading from white at the center point to the stone color at the rim.
        /// </summary>
        private static void InitBitmap(Graphics g, Rectangle rect, Color color)
        {
            Color backColor = Color.White;

            g.SmoothingMode = SmoothingMode.AntiAlias;

            //Base color
            using (Brush b = new SolidBrush(color))
            {
                g.FillEllipse(b, rect);
            }

            using (Pen p = new Pen(color))
            {
                g.DrawEllipse(p, rect);
            }
            
            //YinYang effect
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(rect);

                using (PathGradientBrush pgb = new PathGradientBrush(path))
                {

                    pgb.CenterColor = backColor;
                    // Integer division: the offset from the top-left corner stays 0 until the
                    // ellipse is 100 pixels wide, so the white highlight sits at the ellipse's
                    // top-left bounding corner.
                    pgb.CenterPoint = new PointF(rect.Left + (rect.Size.Width/100),
                        (float) (rect.Top + rect.Size.Height/100));
                    pgb.SurroundColors = new Color[] {color};

                    g.FillEllipse(pgb, rect);
                }
            }
        }


        public static void ClearStoneBitmaps(out Bitmap blackBitmap, out Bitmap whiteBitmap)
        {
            blackBitmap = null;
            whiteBitmap = null;
        }

        #endregion


        #region Marker assigning

        /// <summary>
        /// GoMarker assigned to this stone
        /// </summary>
        GoMarker _marker = null;
        public GoMarker Marker
        {
            get { return _marker; }
            set
            {
                // The replaced marker no longer repaints this stone.
                if (_marker != null)
                {
                    _marker.PenWidthChanged -= new EventHandler(Marker_PenWidthChanged);
                    _marker.FilledChanged -= new EventHandler(Marker_FilledChanged);
                }

                //Assign the new marker
                if (value != null)
                {
                    // Index by ItemSide, so the enum order None, Black, White must match the array
                    // order; a black stone gets a LightYellow marker.
                    value.ForeColor = _markerColor[(int) ItemSide];
                    value.Position = Position;
                    value.PenWidthChanged += new EventHandler(Marker_PenWidthChanged);
                    value.FilledChanged += new EventHandler(Marker_FilledChanged);
                }

                // Null is accepted and clears the marker, so Paint draws the number instead, if
                // visible.
                _marker = value;

                //Request parent (board) to be painted to show the marker
                if (Parent != null)
                {
                    Parent.Invalidate();
                }
            }
        }


        void Marker_FilledChanged(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                Parent.Invalidate();
            }
        }


        void Marker_PenWidthChanged(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                Parent.Invalidate();
            }
        }

        #endregion


        #region Stone number

        /// <summary>
        /// Number of this stone, if the value is negative, the number is not visible
        /// </summary>
        int? _number = null;
        /// <summary>
        /// The sign of _number stores visibility, so the getter always returns the absolute value;
        /// a stored -12 reads as 12.
        /// </summary>
        public int? Number
        {
            get
            {
                //Returns the absolute value of _number
                if (_number != null)
                {
                    return Math.Abs(_number.Value);
                }

                return null;

            }
            set
            {
                // A negative value set here also hides the number, as NumberVisible only checks
                // the sign.
                _number = value;
                if (Parent != null)
                {
                    Parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Property to indicate if the number of the stone (the order) is visible
        /// </summary>
        public bool NumberVisible
        {
            // A zero number can never be shown, since visibility needs a strictly positive value.
            get
            {
                //Visible when _number is set and _number>0 
                return (_number != null && _number.Value > 0);
            }
            set
            {
                // With no number set, the visibility flag is lost; setting it to true then
                // assigning a number does not hide or show it by itself.
                if (_number != null)
                {
                    if (value)
                    {
                        _number = Math.Abs(_number.Value);
                    }
                    else
                    {
                        _number = -Math.Abs(_number.Value);
                    }
                }

                if (Parent != null)
                {
                    Parent.Invalidate();
                }
            }
        }

        #endregion


        #region Paint

        /// <summary>
        /// Main reason of being, the paint of the stone
        /// </summary>
        /// <param name="g"></param>
        public override void Paint(Graphics g)
        {
            //Request rectangle
            Rectangle rect = Parent.RequestRect(this, Position);
            // Size is updated before the size check so the item always reports its current extent.
            Size = rect.Size;

            if (Size.Width < 4)
            {
                // Too small to draw: a 3 by 3 placeholder size is stored and nothing is painted.
                Size = new Size(3, 3);
                return;
            }
          
            //Colors for bitmaps
            Color backColor = Color.White;
            // Opacity comes from ItemType: Real 255, Variant 76, Shadow 25, applied to the side
            // color.
            int opacity = (int)(_stoneTypeOpacity[(int)ItemType] * 255);
            Color stoneSideColor = Color.FromArgb(opacity, _stoneSideColor[(int)ItemSide]);
            
            //New rectangle of the ellipse
            rect = new Rectangle(rect.Left + 1, rect.Top + 1, Size.Width - 2, Size.Height - 2);

            g.SmoothingMode = SmoothingMode.AntiAlias;

            //Inner color of the stone;
            using (Brush b = new SolidBrush(stoneSideColor))
            {
                g.FillEllipse(b, rect);
            }

            using (Pen p = new Pen(stoneSideColor))
            {
                g.DrawEllipse(p, rect);
            }

            //YinYang effect
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(rect);

                using (PathGradientBrush pgb = new PathGradientBrush(path))
                {

                    pgb.CenterColor = backColor;
                    pgb.CenterPoint = new PointF(rect.Left + (Size.Width / 100),
                        (float) (rect.Top + Size.Height / 100));
                    pgb.SurroundColors = new Color[] {stoneSideColor};

                    g.FillEllipse(pgb, rect);
                }
            }

            // A marker takes precedence over the number; both are never drawn together.
            if (_marker != null)
            {
                rect = GoMarker.GetRectangle(rect);
                _marker.Draw(g, rect);
            }
            else if(NumberVisible)
            {
                PaintNumber(g, rect);
            }
        }


        /// <summary>
        /// Uses the black and white stone bitmaps created by
        /// GoStone.InitStoneBitmaps(board, out blackBitmap, out whiteBitmap);
        /// </summary>
        public void Paint(Graphics g, Bitmap blackBitmap, Bitmap whiteBitmap)
        {
            // Cached bitmaps hold only opaque black and white stones, so variant, shadow or
            // sideless stones, or a missing cache, fall back to full painting.
            if ((ItemType != GoItemType.Real) || 
                ((ItemSide != GoItemSide.Black && ItemSide != GoItemSide.White) || blackBitmap == null))
            {
                Paint(g);
                return;
            }
            //Request rectangle
            Rectangle rect = Parent.RequestRect(this, Position);
            Size = rect.Size;

            if (Size.Width < 4)
            {
                Size = new Size(3, 3);
                return;
            }

            Bitmap bitmap;
            if (ItemSide == GoItemSide.Black)
            {
                bitmap = blackBitmap;
            }
            else
            {
                bitmap = whiteBitmap;
            }
            // The bitmap is drawn unscaled at the rectangle's corner, so it must have been built
            // for the current base rectangle size.
            g.DrawImage(bitmap, rect.Location);

            if (_marker != null)
            {
                rect = GoMarker.GetRectangle(rect);
                _marker.Draw(g, rect);
            }
            else if (NumberVisible)
            {
                PaintNumber(g, rect);
            }
        }

        private void PaintNumber(Graphics g, Rectangle rect)
        {
            // NumberVisible was checked by the caller, so _number is non-null and positive here.
            string num = _number.Value.ToString();

            //Width of 3 decades with this instance font
            SizeF size = g.MeasureString("000", this.Font);

            //Width proportion under the stone real width
            float proportion = rect.Width / size.Width;

            // The font is scaled so that three digits fill the stone width; with rect 30 wide and
            // "000" measuring 60, a 10-point font becomes 5 points.
            using (Font font = new Font(Font.FontFamily, proportion * Font.SizeInPoints, Font.Style))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                using (Brush brush = new SolidBrush(_markerColor[(int)ItemSide]))
                {
                    size = g.MeasureString(num, font);
                    float x = rect.Left + (rect.Width - size.Width) / 2;
                    // The extra pixel lowers the text slightly to offset the space above the
                    // glyphs in the measured height.
                    float y = rect.Top + (rect.Height - size.Height) / 2 + 1;

                    g.DrawString(num, font, brush, new PointF(x, y));
                }
            }
        }

        #endregion
    }
}
