/*
 * Holds the board and capture state of GoGameState and exposes it through read-only properties.
 * The capture counts can be set only inside the class, and every assignment raises the matching
 * event. Board size and variations come from the attached GoTreeView.
 */
using System;
using System.Collections.Generic;

namespace Velrelin.GoGame
{
    public partial class GoGameState : System.ComponentModel.Component
    {
        #region Members

        GoTreeView _goTreeView;
        /// <summary>
        /// Position returns this array itself, so callers share and can change the same cells.
        /// </summary>
        SideNum[,] _position;
        int _lastNumber;
        GoTreeLeaf _current;
        SideNum[,] _oldPosition;
        byte[,] _deadMatrix;
        GoTreeInfo _lastInfo;
        int _blackCaps;
        int _whiteCaps;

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

        /// <summary>
        /// Reads through _goTreeView without a null test, so a view must be attached before this is
        /// used.
        /// </summary>
        int _boardSize
        {
            get { return _goTreeView.BoardSize; }
        }

        public List<GoPosChangeOp> Changes
        {
            get { return _changes; }
        }

        public List<GoTreeLeafPath> Variations
        {
            get 
            {
                // Returns null rather than an empty list when no view is attached.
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
            // Every assignment raises BlackCapsChanged, even one that leaves the count the same.
            private set
            {
                _blackCaps = value;
                OnBlackCapsChanged();
            }
        }

        public int WhiteCaps
        {
            get { return _whiteCaps; }
            // Every assignment raises WhiteCapsChanged, even one that leaves the count the same.
            private set
            {
                _whiteCaps = value;
                OnWhiteCapsChanged();
            }
        }

        public GoItemSide NextMoveSide
        {
            get { return _nextMoveSide; }
        }
        #endregion
        #region Methods

        void OnBlackCapsChanged()
        {
            // The delegate is null while nothing is subscribed, so the test skips raising the
            // event.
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
