/*
 * Holds a set of board positions that a GoBoard fills as one shaded area, together with the brush
 * settings for that fill. Attaching goes through the Board setter, which asks the old board to
 * drop the selection and the new one to add it; those board methods call SetBoard back, so the
 * stored board changes only alongside the board's own list. Every edit to the points or the style
 * asks the attached board to repaint, and does nothing extra when no board is attached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Velrelin.GoGame
{
    public class GoBoardSelection : List<Point>
    {
        GoBoard _board;
        public GoBoard Board
        {
            get
            {
                return _board;
            }
            // Setting the same board again removes and re-adds the selection, moving it to the end
            // of that board's list so it is filled after, and over, the others.
            set
            {
                GoBoard old = _board;
                if (old != null)
                {
                    old.RemoveSelection(this);
                }
                if (value != null)
                {
                    value.AddSelection(this);
                }
            }
        }
        /// <summary>
        /// Only stores the reference; GoBoard calls this from its add and remove methods, and
        /// calling it directly leaves the board's list unchanged.
        /// </summary>
        internal void SetBoard(GoBoard board)
        {
            _board = board;
        }



        private Color _backColor = Color.DimGray;
        private Color _foreColor = Color.Green;
        private System.Drawing.Drawing2D.HatchStyle _hatchStyle = System.Drawing.Drawing2D.HatchStyle.ZigZag;
        /// <summary>
        /// When true the board fills with BackColor alone; ForeColor and HatchStyle take effect
        /// only when this is false, as the hatch pattern's colours.
        /// </summary>
        private bool _solid = true;

        public Color BackColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                _backColor = value;
                if(_board != null)
                {
                    _board.Invalidate();
                }
            }
        }
        public Color ForeColor
        {
            get
            {
                return _foreColor;
            }
            set
            {
                _foreColor = value;
                if (_board != null)
                {
                    _board.Invalidate();
                }
            }
        }
        public System.Drawing.Drawing2D.HatchStyle HatchStyle
        {
            get
            {
                return _hatchStyle;
            }
            set
            {
                _hatchStyle = value;
                if (_board != null)
                {
                    _board.Invalidate();
                }
            }
        }
        public bool IsSolid
        {
            get
            {
                return _solid;
            }
            set
            {
                _solid = value;
                if (_board != null)
                {
                    _board.Invalidate();
                }
            }
        }

        /// <summary>
        /// Sets all four values and repaints once instead of once per property.
        /// </summary>
        public void SetBrushStyle(bool solid, System.Drawing.Drawing2D.HatchStyle hatchStyle, Color backColor, Color foreColor)
        {
            _solid = solid;
            _hatchStyle = hatchStyle;
            _backColor = backColor;
            _foreColor = foreColor;

            if (_board != null)
            {
                _board.Invalidate();
            }
        }

        /// <summary>
        /// Points are grid positions, not pixels; the board leaves positions outside the grid
        /// unfilled. These methods hide the List members, so calls made through a List&lt;Point&gt;
        /// reference skip the repaint, as do members not redeclared here, such as Clear or the
        /// indexer.
        /// </summary>
        public new void Add(Point point)
        {
            base.Add(point);
            if (_board != null)
            {
                _board.Invalidate();
            }
        }
        public new void AddRange(IEnumerable<Point> points)
        {
            base.AddRange(points);
            if (_board != null)
            {
                _board.Invalidate();
            }
        }

        public new void Insert(int index, Point point)
        {
            base.Insert(index, point);
            if (_board != null)
            {
                _board.Invalidate();
            }
        }
        public new void InsertRange(int index, IEnumerable<Point> points)
        {
            base.InsertRange(index, points);
            if (_board != null)
            {
                _board.Invalidate();
            }
        }

        /// <summary>
        /// Repaints only when a point was actually removed.
        /// </summary>
        public new bool Remove(Point point)
        {
            bool b = base.Remove(point);
            if (_board != null)
            {
                if (b)
                {
                    _board.Invalidate();
                }
            }
            return b;
        }
        /// <summary>
        /// Repaints only when at least one point matched.
        /// </summary>
        public new int RemoveAll(Predicate<Point> match)
        {
            int i = base.RemoveAll(match);
            if (_board != null)
            {
                if (i != 0)
                {
                    _board.Invalidate();
                }
            }
            return i;
        }
        public new void RemoveAt(int index)
        {
            base.RemoveAt(index);
            if (_board != null)
            {
                _board.Invalidate();
            }
        }
        public new void RemoveRange(int index, int count)
        {
            base.RemoveRange(index, count);
            if (_board != null)
            {
                _board.Invalidate();
            }
        }
    }
}
