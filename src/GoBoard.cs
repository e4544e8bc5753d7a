using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Velrelin.GoGame
{
    /// <summary>
    /// The board control
    /// </summary>
    public class GoBoard : Panel
    {
        private BoardSize _boardSize = BoardSize.Nineteen;
        private float _indentFactor = 1.5f;
        private bool _showCoordinates = true;

        private int _delta;
        private int _indent;

        private IGoRequestPositionValidator _positionValidator;

        private List<GoItem> _items = new List<GoItem>();

        /// <summary>
        /// The item's collection
        /// </summary>
        public List<GoItem> Items
        {
            get
            {
                return _items;
            }
        }

        /// <summary>
        /// Adds an item to the collection
        /// </summary>
        /// <param name="item">The item to add</param>
        public void AddItem(GoItem item)
        {
            // The item is added before Parent is set, so a position set afterwards is checked
            // against this board.
            _items.Add(item);
            item.Parent = this;
            Invalidate();
        }

        /// <summary>
        /// Adds a collection of items
        /// </summary>
        /// <param name="items">The collection to add</param>
        public void AddItemRange(GoItem[] items)
        {
            _items.AddRange(items);
            foreach (GoItem i in items)
            {
                // All items get this board as parent, but nothing here moves them out of a board
                // they already belonged to.
                i.Parent = this;
            }
            Invalidate();
        }

        /// <summary>
        /// Removes a specified item from the collection
        /// </summary>
        /// <param name="item">The item to removed</param>
        public void RemoveItem(GoItem item)
        {
            _items.Remove(item);
            // Detaching the item means later position changes are no longer checked against this
            // board.
            item.Parent = null;
            Invalidate();
        }

        /// <summary>
        /// Removes all items from the collection
        /// </summary>
        public void RemoveAllItems()
        {
            // Parent is left as it was on each removed item, so those items still invalidate this
            // board and are still checked against it.
            _items.Clear();
            Invalidate();
        }



        List<GoBoardSelection> _selections = new List<GoBoardSelection>();

        /// <summary>
        /// The boards' selection area collection
        /// </summary>
        public List<GoBoardSelection> Selections
        {
            get
            {
                return _selections;
            }
        }

        /// <summary>
        /// Adds a selection to the collection
        /// </summary>
        /// <param name="sel">The selection to add</param>
        public void AddSelection(GoBoardSelection sel)
        {
            _selections.Add(sel);
            // SetBoard is used here, not the Board property, because that property's setter calls
            // back into AddSelection.
            sel.SetBoard(this);
            Invalidate();
        }

        /// <summary>
        /// Removes the last selection
        /// </summary>
        /// <returns>The last selection</returns>
        public GoBoardSelection RemoveSelection()
        {
            // An empty collection returns null instead of throwing.
            if (_selections.Count == 0)
            {
                return null;
            }
            GoBoardSelection sel = _selections[_selections.Count - 1];
            // Like the single-item removal, this clears the back reference so the selection stops
            // invalidating this board.
            sel.SetBoard(null);
            _selections.RemoveAt(_selections.Count - 1);
            Invalidate();
            return sel;
        }

        /// <summary>
        /// Removes a specified selection from the collection
        /// </summary>
        /// <param name="sel">The selection to remove</param>
        /// <returns>true if the selection is in the collection, otherwise false</returns>
        public bool RemoveSelection(GoBoardSelection sel)
        {
            bool b = _selections.Remove(sel);
            if (b)
            {
                sel.SetBoard(null);
                Invalidate();
            }
            return b;
        }

        /// <summary>
        /// Removes all the selection from the collection
        /// </summary>
        public void RemoveAllSelections()
        {
            // The removed selections keep their board reference and still invalidate this board
            // when they are edited.
            _selections.Clear();
            Invalidate();
        }



        [System.ComponentModel.Category("Board Design")]
        [System.ComponentModel.Description("Interception Count")]
        public BoardSize BoardSize
        {
            get
            {
                return _boardSize;
            }
            set
            {
                _boardSize = value;
                // A new board size changes the spacing, so the layout is recomputed at once
                // instead of waiting for a resize.
                GoBoard_SizeChanged(this, null);
            }
        }


        [System.ComponentModel.Category("Board Design")]
        public float IndentFactor
        {
            get
            {
                return _indentFactor;
            }
            set
            {
                // The margin is held at half a cell or more so the edge labels keep some room.
                if (value < 0.5f)
                {
                    _indentFactor = 0.5f;
                }
                else
                {
                    _indentFactor = value;
                }

                GoBoard_SizeChanged(this, null);
            }
        }

        [System.ComponentModel.Category("Board Design")]
        public bool ShowCoordinates
        {
            get
            {
                return _showCoordinates;
            }
            set
            {
                _showCoordinates = value;
                GoBoard_SizeChanged(this, null);
            }
        }

        /// <summary>
        /// Creates a go board control with a default board size.
        /// DoubleBuffered set to true.
        /// </summary>
        public GoBoard()
        {
            InitializeComponent();

            DoubleBuffered = true;

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Initializes the component
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GoBoard
            // 
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GoBoard_Paint);
            this.SizeChanged += new System.EventHandler(this.GoBoard_SizeChanged);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Method invoked to handle changes in the visual aspect of the board
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GoBoard_SizeChanged(object sender, EventArgs e)
        {
            int min;
            if (Width <= Height) 
            {
                min = Width;
            }
            else 
            {
                min = Height;
            }//effective size

            // Worked example: a 400 px square on a 19 board with factor 1.5 gives (400 - 19) / (18
            // + 3) = 18 px of gap between lines. The line count is subtracted first because each
            // line is itself 1 px wide.
            _delta = (int)((min - (int)_boardSize) / ((int)_boardSize - 1 + 2f * _indentFactor));
            // With the numbers above, the margin is 27 px.
            _indent = (int)(_indentFactor * _delta);
            // The control snaps to the size the grid really needs: 2*27 + 19*19 - 18 = 397 px in
            // the example, so it shrinks slightly and becomes square.
            int size = 2 * _indent + (int)_boardSize * (1 + _delta) - _delta;

            // The handler is detached while the size is set, so setting the size does not call
            // this handler again.
            SizeChanged -= GoBoard_SizeChanged;
            this.Size = new Size(size, size);
            SizeChanged += GoBoard_SizeChanged;

            //resize all items
            foreach (Control c in Controls)
            {
                // Child controls are hidden and moved to the corner while the board repaints, then
                // shown again.
                c.Hide();
                c.Location = new Point(0, 0);
            }
            Refresh();
            foreach (Control c in Controls)
            {
                c.Show();
            }


        }

        /// <summary>
        /// Paint method -- creates the board lines and points
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GoBoard_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Selections are painted first so that grid lines, star points and stones are drawn on
            // top of them.
            PaintSelections(g);

            //lines
            int position = _indent;
            // Grid lines are placed every _delta + 1 px so each 1 px line plus its gap forms one
            // cell.
            using (Pen pen = new Pen(ForeColor))
            {
                for (int i = 0; i < (int)_boardSize; i++)
                {

                    //line from left to right
                    g.DrawLine(pen, _indent, position, Width - 1 - _indent, position);
                    //line from up to down
                    g.DrawLine(pen, position, _indent, position, Width - 1 - _indent);
                    position += _delta + 1;
                }
            }

            PaintHandicapPoints(g);

            if (_showCoordinates)
                PaintCoordinates(g);


            //items
            {
                Bitmap b, w;
                // The stone bitmaps are built once for each paint and shared by every stone,
                // rather than rebuilt per stone.
                GoStone.InitStoneBitmaps(this, out b, out w);
                foreach (GoItem i in _items)
                {
                    if (i is GoStone)
                    {
                        ((GoStone)i).Paint(g, b, w);
                    }
                    else
                    {
                        i.Paint(g);
                    }
                }

                // The bitmaps are made again on the next paint.
                if (b != null)
                {
                    b.Dispose();
                    w.Dispose();
                }
            }
        }

        private void PaintSelections(Graphics g)
        {
            RectangleF[] rects;
            int i;
            float x, y, rad;
            Brush brush;
            foreach (GoBoardSelection sel in _selections)
            {


                rects = new RectangleF[sel.Count];
                for (i = 0; i < sel.Count; i++)
                {
                    // Points outside the board leave an empty rectangle in the array, so nothing
                    // is drawn for them.
                    if (sel[i].X >= 0 && sel[i].X <= (int)_boardSize - 1 && sel[i].Y >= 0 && sel[i].Y <= (int)_boardSize - 1)
                    {
                        x = _indent + sel[i].X * (1 + _delta);
                        y = _indent + sel[i].Y * (1 + _delta);

                        rad = (_delta + 1) / 2f;
                        if (rad < 0) 
                        {
                            rad = 0; 
                        }

                        // The fill covers the whole cell around the intersection and is 1 px wider
                        // than the gap, so neighbouring cells meet with no seam.
                        rects[i] = new RectangleF(x - rad, y - rad, _delta + 2, _delta + 2);
                    }
                }

                if (sel.IsSolid)
                {
                    brush = new SolidBrush(sel.BackColor);
                }
                else
                {
                    brush = new System.Drawing.Drawing2D.HatchBrush(sel.HatchStyle, sel.ForeColor, sel.BackColor);
                }
                using (brush)
                {
                    g.FillRectangles(brush, rects);
                }
            }

        }


        private void PaintCoordinates(Graphics g)
        {
            // The label height is half a gap; when the gap is under 2 px the labels are skipped
            // completely.
            int squareSize = _delta / 2;
            if (squareSize == 0) 
            {
                return; 
            }

            SizeF size = g.MeasureString("A", Font);
            // The board font is scaled so that one capital letter is as tall as the label height.
            float scale = squareSize / size.Height;

            using (Font f = new Font(Font.FontFamily, scale * Font.SizeInPoints))
            {

                int position = _indent;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                using (Brush brush = new SolidBrush(ForeColor))
                {
                    for (int i = 0; i < (int)_boardSize; i++)
                    {

                        // Column letters skip 'I', so column 8 is labelled 'J'.
                        char c = (char)(65 + i);
                        if (c >= 'I')
                        {
                            c++;
                        }
                        string s = c.ToString();

                        size = g.MeasureString(s, f);
                        float x = position - size.Width / 2;
                        float y = _indent / 2 - _delta / 4;
                        g.DrawString(s, f, brush, new PointF(x, y));

                        y = Height - _indent / 2 - _delta / 4;
                        g.DrawString(s, f, brush, new PointF(x, y));

                        // Rows are numbered from the bottom, so the top row shows the board size.
                        s = ((int)_boardSize - i).ToString();
                        size = g.MeasureString(s, f);

                        y = position - size.Height / 2;
                        x = _indent / 2 - size.Width / 2;
                        g.DrawString(s, f, brush, new PointF(x, y));

                        x = Width - _indent / 2 - size.Width / 2;
                        g.DrawString(s, f, brush, new PointF(x, y));

                        position += _delta + 1;
                    }
                }
            }
        }

        private void PaintHandicapPoints(Graphics g)
        {
            // Star points start at the given 0-based line and repeat every step lines. The loop
            // stops before the last line, so 19 gives 3, 9 and 15.
            int first = 0;  //off by 1 for spcae before first line
            int step = 0;
            switch (_boardSize)
            {
                case BoardSize.Nine:
                    first = 2;
                    step = 4;
                    break;
                case BoardSize.Thirteen:
                    first = 3;
                    step = 3;
                    break;
                case BoardSize.Nineteen:
                    first = 3;
                    step = 6;
                    break;
            }

            Brush b = new SolidBrush(ForeColor);

            try
            {
                //include edge handicap points
                for (int x = first; x < (int)_boardSize - 1; x += step)
                {
                    for (int y = first; y < (int)_boardSize - 1; y += step)
                    {
                        int x0 = _indent + x * (1 + _delta);
                        int y0 = _indent + y * (1 + _delta);
                        g.FillEllipse(b, x0 - 3, y0 - 3, 6, 6);
                    }
                }

                //for small boards -- include a handicap point in the middle
                if (_boardSize == BoardSize.Nine)
                {
                    int x0 = _indent + 4 * (1 + _delta);
                    int y0 = _indent + 4 * (1 + _delta);
                    g.FillEllipse(b, x0 - 3, y0 - 3, 6, 6);
                }
            }
            finally
            {
                if (b != null)
                {
                    b.Dispose();
                }
            }
        }

        /// <summary>
        /// IGoRequestPositionValidator instance this board will call to know what positions are valid
        /// </summary>
        public IGoRequestPositionValidator PositionValidator
        {
            get
            {
                return _positionValidator;
            }
            set
            {
                // The validator can be set only once; any later assignment throws, even an
                // assignment of null.
                if (_positionValidator == null)
                {
                    _positionValidator = value;
                }
                else
                {
                    throw new GoGameException("Can't change position validator");
                }
            }
        }

        /// <summary>
        /// GoItems call this method before pinting
        /// Method returns a rectangle for the sender by its position
        /// </summary>
        /// <param name="sender">A GoItem request the rect</param>
        /// <param name="position">The Position of the item</param>
        /// <returns>A rectangle to use for the item painting area</returns>
        public Rectangle RequestRect(GoItem sender, Point position)
        {
            int x0 = _indent + position.X * (1 + _delta);
            int y0 = _indent + position.Y * (1 + _delta);
            // The square is as wide as the gap, rounded down to an even number of pixels.
            int rad = _delta / 2;
            if (rad < 0)
            {
                rad = 0;
            }
            return new Rectangle(x0 - rad, y0 - rad, 2 * rad, 2 * rad);
        }

        /// <summary>
        /// This is the same stone-sized square as RequestRect, but placed at the origin, for
        /// drawing the stone bitmaps.
        /// </summary>
        public Rectangle RequestBaseRect()
        {
            int rad = _delta / 2;
            if (rad < 0)
            {
                rad = 0;
            }
            return new Rectangle(0, 0, 2 * rad, 2 * rad);
        }

        /// <summary>
        /// GoItems call this method before pinting
        /// Method returns a point for the sender by its position
        /// </summary>
        /// <param name="position">The Position of the item</param>
        /// <returns>a point to use for the item painting area start</returns>
        public Point RequestPoint(Point position)
        {
            int x0 = _indent + position.X * (1 + _delta);
            int y0 = _indent + position.Y * (1 + _delta);
            return new Point(x0, y0);
        }

        /// <summary>
        /// GoItems call this method before pinting
        /// Method returns wether a position is valid to the sender
        /// </summary>
        /// <param name="sender">A GoItem request the result</param>
        /// <param name="position">The requested position</param>
        /// <returns>true if the position is valid, otherwise false</returns>
        public bool IsPositionValid(GoItem sender, Point position)
        {
            // The range check comes before the validator, so the validator only ever sees on-board
            // points.
            if (position.X < 0 || position.X > (int)_boardSize - 1 || position.Y < 0 || position.Y > (int)_boardSize - 1)
            {
                return false;
            }

            if (_positionValidator != null)
            {
                if (!_positionValidator.IsPositionValid(sender, this, position))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the coordinate of a point
        /// </summary>
        /// <param name="position">A point that represents a "removed" coordinate</param>
        /// <returns>A text represantation of the coordinate</returns>
        public StringPoint GetCoordinates(Point position)
        {
            return GetCoordinates(position, (int)_boardSize);
        }

        /// <summary>
        /// Gets the coordinate of a point
        /// </summary>
        /// <param name="position">A point that represents a "removed" coordinate</param>
        /// <returns>A text represantation of the coordinate</returns>
        public static StringPoint GetCoordinates(Point position, int boardSize)
        {
            // The static form lets callers convert a point without a board control, given the
            // size.
            if (position.X < 0 || position.X >  boardSize - 1 || position.Y < 0 || position.Y > boardSize - 1)
            {
                return null;
            }
            else
            {
                // The letters skip 'I' here as they do in the painted labels, so the text always
                // matches the edge labels.
                char ch = (char)(65 + position.X);
                if (ch >= 'I')
                {
                    ch++;
                }

                string x = ch.ToString();
                string y = (boardSize - position.Y).ToString();

                return new StringPoint(x, y);
            }
        }

        /// <summary>
        /// Gets the "removed" point of a point on the boards
        /// </summary>
        /// <param name="point">The point on the board</param>
        /// <returns>The "removed" point of the board</returns>
        public Point GetPosition(Point point)
        {
            // Adding half a cell before dividing rounds a click to the nearest intersection.
            // Points to the left of or above the margin can still truncate to 0. The result is not
            // range-checked.
            return new Point()
            {
                X = (int)((point.X - _indent + (_delta + 1) / 2f) / (_delta + 1)),
                Y = (int)((point.Y - _indent + (_delta + 1) / 2f) / (_delta + 1)),
            };
        }

        /// <summary>
        /// Gets the "removed" point of a text coordinate
        /// </summary>
        /// <param name="crd">The text coordinate on the board</param>
        /// <returns>The "removed" point of the coordinate</returns>
        public Point GetPosition(string crd)
        {
            if (crd.Length < 2)
            {
                return new Point(-1, -1);
            }
            crd = crd.ToUpper();
            // 'I' is never used as a column letter, so it is rejected outright.
            if (crd[0] == 'I')
            {
                return new Point(-1, -1);
            }

            int x;
            if (crd[0] < 'I')
            {
                x = crd[0] - 65;
            }
            else
            {
                // Letters after 'I' are shifted down by one, the reverse of the skip used when the
                // labels are drawn.
                x = crd[0] - 65 - 1;
            }

            try
            {
                // Number parse failures are caught below and returned as (-1, -1), like every
                // other bad input.
                int y = (int)_boardSize - int.Parse(crd.Substring(1));
                if (x < 0 || x > (int)_boardSize - 1 || y < 0 || y > (int)_boardSize - 1)
                {
                    return new Point(-1, -1);
                }
                return new Point(x, y);
            }
            catch
            {
                return new Point(-1, -1);
            }


        }

    }

    public class GoGameException : ApplicationException
    {
        public GoGameException(string message) : base(message) { }
    }
    public class StringPoint
    {
        string _x;
        string _y;

        public string X
        {
            get
            {
                return _x;
            }
        }
        public string Y
        {
            get
            {
                return _y;
            }
        }

        public StringPoint(string x, string y)
        {
            _x = x;
            _y = y;
        }
    }
}
