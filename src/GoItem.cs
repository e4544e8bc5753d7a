using System;
using System.Drawing;

namespace Velrelin.GoGame
{
    /// <summary>
    /// Represents an item on the board (a stone or a mark)
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class GoItem
    {
        private GoItemSide _itemSide = GoItemSide.Black;
        private GoItemType _itemType;
        private GoBoard _parent;
        private Point _position = new Point(-1, -1);
        private Size _size = new Size(10, 10);
        private Font _font;

        /// <summary>
        /// Size of the item, used for painting
        /// </summary>
        public Size Size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }

        /// <summary>
        /// Item's side
        /// </summary>
        public GoItemSide ItemSide
        {
            get
            {
                return _itemSide;
            }
            set
            {
                _itemSide = value;
                if (Parent != null)
                {
                    // Only an attached item can trigger a repaint.
                    _parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Item's type
        /// </summary>
        public GoItemType ItemType
        {
            get
            {
                return _itemType;
            }
            set
            {
                _itemType = value;
                if (Parent != null)
                {
                    _parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Item's board
        /// </summary>
        public GoBoard Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        /// <summary>
        /// Item's position
        /// </summary>
        public Point Position
        {
            get
            {
                return _position;
            }
            set
            {
                if (_parent != null)
                {
                    if (!_parent.IsPositionValid(this, value))
                    {
                        // Setting a position on an attached item runs the board's range check and
                        // the board's validator; a detached item stores any value, including the
                        // default (-1, -1).
                        throw new GoGameException("Invalid Position");
                    }
                }
                _position = value;
            }
        }

        /// <summary>
        /// Item's position as coordinate
        /// </summary>
        public StringPoint Coordinates
        {
            get
            {
                // A detached item has no board size to convert against, so it has no coordinates.
                if (_parent == null)
                {
                    return null;
                }
                return _parent.GetCoordinates(_position);
            }
        }

        /// <summary>
        /// Item's position as coordinate as sting representation
        /// </summary>
        public string CoordinateText
        {
            get
            {
                if (_parent == null)
                {
                    return null;
                }
                StringPoint strPos = _parent.GetCoordinates(_position);
                if (strPos == null)
                {
                    return null;
                }
                // Joins the letter and the number, so column 0 on the top row of a 19 board reads
                // "A19".
                return strPos.X + strPos.Y;
            }
        }

        /// <summary>
        /// Nullable Font for item's displaying
        /// </summary>
        public Font Font
        {
            get
            {
                // A font set on the item wins; otherwise the board's font is used, so a detached
                // item with no font of its own returns null.
                if (_font != null)
                {
                    return _font;
                }
                else
                {
                    if (Parent != null)
                    {
                        return Parent.Font;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            set
            {
                _font = value;
            }
        }
        
        /// <summary>
        /// Original empty consructor
        /// Sets Position = (-1, -1)
        /// Sets Size = (10, 10)
        /// </summary>
        public GoItem()
        {
        }

        /// <summary>
        /// Creates a go item with the specified position
        /// </summary>
        /// <param name="position">The specified position</param>
        public GoItem(Point position)
            : this()
        {
            // Assigns the field directly, skipping the board check, since a new item has no parent
            // yet.
            _position = position;
        }

        /// <summary>
        /// Method draws the item on the graphics
        /// Must be implmented by derived classes
        /// </summary>
        /// <param name="g">The graphics to draw on</param>
        public virtual void Paint(Graphics g)
        {
        }

    }
}
