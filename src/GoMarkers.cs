using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velrelin.GoGame
{

    /// <summary>
    /// Base class for "regular" markers
    /// </summary>
    public abstract class GoMarker : GoItem
    {
        private int _penWidth = 1;
        private Color _foreColor = Color.Black;
        private Color _backColor = Color.Silver;
        private bool _filled;

        /// <summary>
        /// Item's foreground color
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return _foreColor;
            }
            set
            {
                _foreColor = value;
                if (Parent != null)
                {
                    Parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Item's background color
        /// </summary>
        public Color BackColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                _backColor = value;
                if (Parent != null)
                {
                    Parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// The item's filleness
        /// </summary>
        public bool Filled
        {
            get
            {
                return _filled;
            }
            set
            {
                _filled = value;
                if(Parent != null)
                {
                    Parent.Invalidate();
                }
                // The event is raised every time the property is set, even when the value is
                // unchanged.
                OnFilledChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Event rasied when the Filled property value changed
        /// </summary>
        public event EventHandler FilledChanged;

        /// <summary>
        /// Raises the FilledChanged event.
        /// Called by "Filled" when the value chaged
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFilledChanged(EventArgs e)
        {
            if (FilledChanged != null)
            {
                FilledChanged(this, e);
            }
        }

        /// <summary>
        /// Drawing pen width -- grading to the item's size
        /// </summary>
        public int PenWidth
        {
            get
            {
                return _penWidth;
            }
            set
            {
                _penWidth = value;
                if (Parent != null)
                {
                    Parent.Invalidate();
                }
                // Raised on every set, like FilledChanged.
                OnPenWidthChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Event raised when the PenWidth property is changed
        /// </summary>
        public event EventHandler PenWidthChanged;

        /// <summary>
        /// Raises the PenWidthChanged event
        /// Called by PenWidth when the value changed
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnPenWidthChanged(EventArgs e)
        {
            if (PenWidthChanged != null)
            {
                PenWidthChanged(this, e);
            }
        }

        /// <summary>
        /// originnal empty constrcutor
        /// Calls the GoItem's for the Position and Size's initialization
        /// </summary>
        public GoMarker() : base() 
        {
        }

        /// <summary>
        /// Creates a marker in the specified position
        /// </summary>
        /// <param name="position">The marker's position</param>
        public GoMarker(Point position) : base(position) 
        {
        }

        /// <summary>
        /// Paints the item smoothing as well as any drawing and graphics calculations
        /// </summary>
        /// <param name="g">Graphics to draw on</param>
        public override void Paint(Graphics g)
        {
            Rectangle rect = Parent.RequestRect(this, Position);
            Size = rect.Size;
            // A cell under 4 px is too small to draw in, so the marker is skipped and its recorded
            // size is held at 3.
            if (Size.Width < 4)
            {
                Size = new Size(3, 3);
                return;
            }
            g.SmoothingMode = SmoothingMode.AntiAlias;

            rect = GetRectangle(rect);
            Draw(g, rect);
        }

        /// <summary>
        /// Gets a standart paint rectangle calculated by the Size rectangle
        /// </summary>
        /// <param name="rect">Item's size rectangle</param>
        /// <returns>The rectangle to paint on</returns>
        public static Rectangle GetRectangle(Rectangle rect)
        {
            // This keeps a centred box about half the cell wide. For a 16 px cell: offset 4, size
            // 9.
            return new Rectangle(rect.Left + (rect.Width + 1) / 4, rect.Top + (rect.Height + 1) / 4, rect.Width / 2 + 1, rect.Height / 2 + 1);
        }

        /// <summary>
        /// Can be implemented by deriived classes for painting desired. 
        /// Each drives draws itself with this method
        /// </summary>
        /// <param name="graphics">Graphics to draw on</param>
        /// <param name="rect">Rectangle to draw on</param>
        public virtual void Draw(Graphics graphics, Rectangle rect)
        {
        }
    }


    /// <summary>
    /// Circle marker 
    /// </summary>
    public class GoCircleMarker : GoMarker
    {
        /// <summary>
        /// Constructor that greates a circle item
        /// </summary>
        /// <param name="position">The position of the item</param>
        public GoCircleMarker(Point position) : base(position) { }

        /// <summary>
        /// Darws the item
        /// </summary>
        /// <param name="graphics">Graphics to draw on</param>
        /// <param name="rect">Rectangle to draw on</param>
        public override void Draw(Graphics graphics, Rectangle rect)
        {
            if (Filled)
            {
                using (Brush b = new SolidBrush(ForeColor))
                {
                    graphics.FillEllipse(b, rect);
                }
            }
            else
            {
                using (Pen p = new Pen(ForeColor, PenWidth))
                {
                    graphics.DrawEllipse(p, rect);
                }
            }
        }
    }

    /// <summary>
    /// Triangle marker 
    /// </summary>
    public class GoTriangleMarker : GoMarker
    {
        /// <summary>
        /// Constructor that greates a triangle item
        /// </summary>
        /// <param name="position">The position of the item</param>
        public GoTriangleMarker(Point position)
            : base(position)
        {
        }

        /// <summary>
        /// Darws the item
        /// </summary>
        /// <param name="graphics">Graphics to draw on</param>
        /// <param name="rect">Rectangle to draw on</param>
        public override void Draw(Graphics graphics, Rectangle rect)
        {
            // The base is raised 4 px above the box bottom so the triangle looks vertically
            // centred.
            Point[] p = { new Point(rect.Left + 1, rect.Bottom - 4),
                        new Point(rect.Left + rect.Width / 2, rect.Top),
                        new Point(rect.Right - 1, rect.Bottom - 4)};

            if (Filled)
            {
                using (Brush b = new SolidBrush(ForeColor))
                {
                    graphics.FillPolygon(b, p);
                }
            }
            else
            {
                using (Pen b = new Pen(ForeColor, PenWidth))
                {
                    graphics.DrawPolygon(b, p);
                }
            }
        }
    }

    /// <summary>
    /// Rectangle marker 
    /// </summary>
    public class GoRectangleMarker : GoMarker
    {
        /// <summary>
        /// Constructor that greates a rectangle item
        /// </summary>
        /// <param name="position">The position of the item</param>
        public GoRectangleMarker(Point position)
            : base(position) { }

        /// <summary>
        /// Darws the item
        /// </summary>
        /// <param name="graphics">Graphics to draw on</param>
        /// <param name="rect">Rectangle to draw on</param>
        public override void Draw(Graphics graphics, Rectangle rect)
        {
            if (Filled)
            {
                using (Brush b = new SolidBrush(ForeColor))
                {
                    graphics.FillRectangle(b, rect);
                }
            }
            else
            {
                using (Pen p = new Pen(ForeColor, PenWidth))
                {
                    graphics.DrawRectangle(p, rect);
                }
            }
        }
    }

    /// <summary>
    /// Cross marker 
    /// </summary>
    public class GoCrossMarker : GoMarker
    {
        /// <summary>
        /// Constructor that greates a cross item
        /// </summary>
        /// <param name="position">The position of the item</param>
        public GoCrossMarker(Point position)
            : base(position) { }

        /// <summary>
        /// Darws the item
        /// </summary>
        /// <param name="graphics">Graphics to draw on</param>
        /// <param name="rect">Rectangle to draw on</param>
        public override void Draw(Graphics graphics, Rectangle rect)
        {
            using (Pen p = new Pen(ForeColor, PenWidth))
            {
                graphics.DrawLine(p, rect.Left, rect.Top, rect.Right, rect.Bottom);
                graphics.DrawLine(p, rect.Left, rect.Bottom, rect.Right, rect.Top);
            }
        }
    }
    
    /// <summary>
    /// Diamond marker 
    /// </summary>
    public class GoDiamondMarker : GoMarker
    {
        /// <summary>
        /// Constructor that greates a diamond item
        /// </summary>
        /// <param name="position">The position of the item</param>
        public GoDiamondMarker(Point position)
            : base(position) { }

        /// <summary>
        /// Darws the item
        /// </summary>
        /// <param name="graphics">Graphics to draw on</param>
        /// <param name="rect">Rectangle to draw on</param>
        public override void Draw(Graphics graphics, Rectangle rect)
        {
            Point[] p = { new Point(rect.Left, rect.Top + rect.Height / 2), 
                        new Point(rect.Left + rect.Width / 2, rect.Top),
                        new Point(rect.Right, rect.Top + rect.Height / 2), 
                        new Point(rect.Left + rect.Width / 2, rect.Bottom)};

            if (Filled)
            {
                using (Brush b = new SolidBrush(ForeColor))
                {
                    graphics.FillPolygon(b, p);
                }
            }
            else
            {
                using (Pen b = new Pen(ForeColor, PenWidth))
                {
                    graphics.DrawPolygon(b, p);
                }
            }
        }
    }

    /// <summary>
    /// Territory marker
    /// </summary>
    public class GoTerritoryMarker : GoMarker
    {
        /// <summary>
        /// Constructor that greates a territory item
        /// </summary>
        /// <param name="position">The position of the item</param>
        public GoTerritoryMarker(Point position)
            : base(position) { }

        /// <summary>
        /// Darws the item
        /// </summary>
        /// <param name="graphics">Graphics to draw on</param>
        /// <param name="rect">Rectangle to draw on</param>
        public override void Draw(Graphics graphics, Rectangle rect)
        {
            // This square is half the marker box, so about a quarter of the cell.
            rect = new Rectangle(rect.Left + rect.Width / 4, rect.Top + rect.Height / 4, rect.Width / 2, rect.Height / 2);
            using (Brush b = new SolidBrush(ForeColor))
            {
                graphics.FillRectangle(b, rect);
            }
        }
    }

    /// <summary>
    /// Char Marker
    /// </summary>
    public class GoCharMarker : GoMarker
    {

        char _character;
        /// <summary>
        /// The marker's character
        /// </summary>
        public char Character
        {
            get
            {
                return _character;
            }
        }

        /// <summary>
        /// Character's background
        /// Releavent if Filled is set to true
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                _backColor = value;
                if(Parent != null)
                {
                    Parent.Invalidate();
                }
            }
        }

        private Color _backColor = Color.Black;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="position">Maker's position</param>
        /// <param name="character">The chracter of the marker</param>
        public GoCharMarker(Point position, char character)
            : base(position)
        {
            _character = character;
        }

        /// <summary>
        /// Darws the item
        /// </summary>
        /// <param name="graphics">Graphics to draw on</param>
        /// <param name="rect">Rectangle to draw on</param>
        public override void Draw(Graphics graphics, Rectangle rect)
        {
            string text = _character.ToString();

            SizeF size = graphics.MeasureString(text, Font);
            // The font is scaled so the text height matches the box height.
            float scale = rect.Height / size.Height;

            if (Filled)
            {
                using (Brush b = new SolidBrush(BackgroundColor))
                {
                    graphics.FillEllipse(b, rect);
                }
            }

            using (Font f = new Font(Font.FontFamily, scale * Font.SizeInPoints, Font.Style))
            {
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                using (Brush brush = new SolidBrush(ForeColor))
                {
                    size = graphics.MeasureString(text, f);

                    float x = rect.Left + (rect.Width - size.Width)/2;
                    float y = rect.Top + (rect.Height - size.Height)/2;
                    graphics.DrawString(text, f, brush, new PointF(x, y));
                }
            }

        }
    }
    
    /// <summary>
    /// Lable marker
    /// </summary>
    public class GoLabelMarker : GoMarker
    {

        /// <summary>
        /// Label Text
        /// </summary>
        string _text;

        /// <summary>
        /// Label Text
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
        }

        /// <summary>
        /// Label's background
        /// Releavent if Filled is set to true
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                _backColor = value;
                if (Parent != null)
                {
                    Parent.Invalidate();
                }
            }
        }

        private Color _backColor = Color.Black;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="position">Maker's position</param>
        /// <param name="text">The chracter of the marker</param>
        public GoLabelMarker(Point position, string text)
            : base(position)
        {
            _text = text;
        }

        /// <summary>
        /// Darws the item
        /// </summary>
        /// <param name="graphics">Graphics to draw on</param>
        /// <param name="rect">Rectangle to draw on</param>
        public override void Draw(Graphics graphics, Rectangle rect)
        {
            SizeF size = graphics.MeasureString(_text, Font);
            float scale = rect.Height / size.Height;

            if (Filled)
            {
                using (Brush b = new SolidBrush(BackgroundColor))
                {
                    graphics.FillRectangle(b, rect);
                }
            }

            using (Font f = new Font(Font.FontFamily, scale * Font.SizeInPoints, Font.Style))
            {
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                using (Brush brush = new SolidBrush(ForeColor))
                {
                    size = graphics.MeasureString(_text, f);

                    float x = rect.Left + (rect.Width - size.Width) / 2;
                    float y = rect.Top + (rect.Height - size.Height) / 2;
                    graphics.DrawString(_text, f, brush, new PointF(x, y));
                }
            }

        }
    }

    /// <summary>
    /// Line marker
    /// </summary>
    public class GoLineMarker : GoMarker
    {

        Point _secondPoint;
        /// <summary>
        /// The second point of the line
        /// </summary>
        public Point SecondPoint
        {
            get
            {
                return _secondPoint;
            }
            set
            {
                if (Parent != null)
                {
                    if (!Parent.IsPositionValid(this, value))
                    {
                        throw new GoGameException("Invalid Position");
                    }
                }
                _secondPoint = value;
            }
        }

        /// <summary>
        /// COnstructor
        /// </summary>
        public GoLineMarker(Rectangle rect)
            : base(rect.Location)
        {
            // rect.Right and rect.Bottom are Left + Width and Top + Height, so Width and Height
            // act as the offset to the second point in board cells.
            _secondPoint = new Point(rect.Right, rect.Bottom);
        }

        /// <summary>
        /// Darws the item
        /// </summary>
        /// <param name="graphics">Graphics to draw on</param>
        /// <param name="rect">Rectangle to draw on</param>
        public override void Draw(Graphics graphics, Rectangle rect)
        {
            using (Pen p = new Pen(ForeColor, PenWidth))
            {
                // A line joins two intersections, so it ignores the box passed in.
                Point pt1 = Parent.RequestPoint(this.Position);
                Point pt2 = Parent.RequestPoint(_secondPoint);
                graphics.DrawLine(p, pt1, pt2);
            }
        }
    }
    
    /// <summary>
    /// Arrow marker
    /// </summary>
    public class GoArrowMarker : GoMarker
    {

        Point _secondPoint;
        /// <summary>
        /// The second point of the arrow
        /// </summary>
        public Point SecondPoint
        {
            get
            {
                return _secondPoint;
            }
            set
            {
                if (Parent != null)
                {
                    if (!Parent.IsPositionValid(this, value))
                    {
                        throw new GoGameException("Invalid Position");
                    }
                }
                _secondPoint = value;
            }
        }

        /// <summary>
        /// COnstructor
        /// </summary>
        public GoArrowMarker(Rectangle rect)
            : base(rect.Location)
        {
            _secondPoint = new Point(rect.Right, rect.Bottom);
        }

        /// <summary>
        /// Darws the item
        /// </summary>
        /// <param name="graphics">Graphics to draw on</param>
        /// <param name="rect">Rectangle to draw on</param>
        public override void Draw(Graphics graphics, Rectangle rect)
        {
            using (Pen p = new Pen(ForeColor, PenWidth))
            {
                GraphicsPath g = new GraphicsPath();
                // The two short strokes make an open V-shaped arrowhead at the end of the line.
                // Their size scales with the pen width.
                g.AddLine(new Point(0, 0), new Point(1, -3));
                g.AddLine(new Point(0, 0), new Point(-1, -3));
                CustomLineCap c = new CustomLineCap(null, g);
                p.CustomEndCap = c;

                Point pt1 = Parent.RequestPoint(this.Position);
                Point pt2 = Parent.RequestPoint(_secondPoint);
                graphics.DrawLine(p, pt1, pt2);
                c.Dispose();
                g.Dispose();
            }
        }
    }
}
