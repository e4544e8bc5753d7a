using System;
using System.Collections.Generic;

namespace Velrelin.GoGame
{
    /// <summary>
    /// One cell that differs between the previous and the current position; Side and Number are the
    /// cell's new values, so a removed stone appears with Side None.
    /// </summary>
    public struct GoPosChangeOp
    {
        public System.Drawing.Point Position;
        public GoItemSide Side;
        public int Number;

        public GoPosChangeOp(System.Drawing.Point position, GoItemSide side, int number)
        {
            Position = position;
            Side = side;
            Number = number;
        }
    }

    /// <summary>
    /// Contents of one board cell: the stone's side, or None, and its move number, which is 0 for
    /// setup stones and for cells never played.
    /// </summary>
    public struct SideNum
    {
        public GoItemSide Side;
        public int Number;

        public SideNum(GoItemSide side, int number)
        {
            Side = side;
            Number = number;
        }
    }

    public partial class GoGameState : System.ComponentModel.Component
    {
        #region Members

        /// <summary>
        /// Arrays are indexed [x, y] with both bounds equal to the tree view's BoardSize at the
        /// time the tree view was assigned.
        /// </summary>
        GoTreeView _goTreeView;
        SideNum[,] _position;
        int _lastNumber;
        GoTreeLeaf _current;
        SideNum[,] _oldPosition;
        byte[,] _deadMatrix;
        GoTreeInfo _lastInfo;
        int _blackCaps;
        int _whiteCaps;

        /// <summary>
        /// Raised on every assignment to BlackCaps, including resets to zero and each single stone
        /// captured, not only when the value differs.
        /// </summary>
        public event EventHandler BlackCapsChanged;
        public event EventHandler WhiteCapsChanged;

        #endregion
        #region Properties

        public GoTreeView GoTreeView
        {
            get { return _goTreeView; }
            set { SetGoTreeView(value); }
        }

        public SideNum[,] Position
        {
            get { return _position; }
        }

        public int LastNumber
        {
            get { return _lastNumber; }
        }

        public GoTreeLeaf Current
        {
            get { return _current; }
        }

        int _boardSize
        {
            get { return _goTreeView.BoardSize; }
        }

        public List<GoPosChangeOp> Changes
        {
            get { return _changes; }
        }

        /// <summary>
        /// Returns null while no tree view is attached; otherwise the list comes fresh from the
        /// tree view on each read.
        /// </summary>
        public List<GoTreeLeafPath> Variations
        {
            get 
            {
                if (_goTreeView == null)
                    return null;
                else
                    return _goTreeView.Variations();
            }
        }

        public List<GoTreeInfo> Info
        {
            get { return _info; }
        }

        public int BlackCaps
        {
            get { return _blackCaps; }
            // Each captured stone goes through this setter, so a capture of n stones raises
            // BlackCapsChanged n times.
            private set
            {
                _blackCaps = value;
                OnBlackCapsChanged();
            }
        }

        public int WhiteCaps
        {
            get { return _whiteCaps; }
            private set
            {
                _whiteCaps = value;
                OnWhiteCapsChanged();
            }
        }

        public Velrelin.GoGame.GoItemSide NextMoveSide
        {
            get { return _nextMoveSide; }
        }
        #endregion
        #region Methods

        void OnBlackCapsChanged()
        {
            if (BlackCapsChanged != null)
                BlackCapsChanged(this, new EventArgs());
        }

        void OnWhiteCapsChanged()
        {
            if (WhiteCapsChanged != null)
                WhiteCapsChanged(this, new EventArgs());
        }
        #endregion
    }
}
