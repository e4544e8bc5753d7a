/*
 * Tracks the Go board position for the node selected in a GoTreeView by replaying the tree's move,
 * setup and info leaves into a grid of SideNum values. Each selection change runs
 * _goTreeView_SelectedVertNodeChanged. When the event marks a next step, it applies just the new
 * leaf; otherwise it rebuilds the board from VertNodes up to the selected leaf. Moves place a
 * numbered stone, remove captured opponent chains and then any of the mover's own chains left
 * without liberties, adding to BlackCaps and WhiteCaps. After each evaluation the board is diffed
 * against a snapshot taken before it, the differing points go into _changes, and PositionChanged,
 * InfoChanged and CurrentChanged are raised as needed.
 */
using System;
using System.Collections.Generic;

namespace Velrelin.GoGame
{
    public partial class GoGameState : System.ComponentModel.Component
    {
        #region Members

        /// <summary>
        /// Points whose side or number differs from the pre-evaluation snapshot, rebuilt from
        /// scratch by each EvaluateChanges call; each entry carries the point's new side and
        /// number.
        /// </summary>
        List<GoPosChangeOp> _changes = new List<GoPosChangeOp>();
        /// <summary>
        /// Info leaves met along the path to the current leaf, in path order; after a full replay
        /// the last entry is what _lastInfo is compared with.
        /// </summary>
        List<GoTreeInfo> _info = new List<GoTreeInfo>();
        /// <summary>
        /// InfoChanged is raised only while this is true; it is held false for the length of a full
        /// replay.
        /// </summary>
        bool _raiseOnInfoChanged = true;
        /// <summary>
        /// Side expected to move next: starts Black, flips on every move leaf whatever its type,
        /// and takes a setup leaf's NextSide when that is not None.
        /// </summary>
        GoItemSide _nextMoveSide = GoItemSide.Black;

        #endregion
        #region Methods

        public GoGameState()
        {
        }

        public GoGameState(GoTreeView goTreeView)
            : this()
        {
            this.GoTreeView = goTreeView;
        }

        /// <summary>
        /// Detaches the handler from the old view first so it no longer drives this state. Then it
        /// either drops all board state for a null view, or builds a fresh empty board and
        /// evaluates it for the new view's current node.
        /// </summary>
        void SetGoTreeView(GoTreeView goTreeView)
        {
            // Capture counts and the turn restart with each view change.
            BlackCaps = 0;
            WhiteCaps = 0;
            _nextMoveSide = GoItemSide.Black;
            if (_goTreeView != null)
                _goTreeView.SelectedVertNodeChanged -= new GoNodeEventHandler(_goTreeView_SelectedVertNodeChanged);
            _goTreeView = goTreeView;
            if (_goTreeView == null)
            {
                _position = null;
                _oldPosition = null;
                _current = null;
                _deadMatrix = null;
                // Set to true before ClearInfo so a previously reported info leaf is announced as
                // gone.
                _raiseOnInfoChanged = true;
                ClearInfo();
            }
            else
            {
                // The grid must exist before the handler call below clones and diffs it.
                InitPosition();
                _lastNumber = 0;
                // Scratch grid shared by both RemoveDeadStones overloads; each call rewrites it
                // fully before use, so its contents between calls carry no meaning.
                _deadMatrix = new byte[_boardSize, _boardSize];
                _raiseOnInfoChanged = true;
                ClearInfo();
                _goTreeView.SelectedVertNodeChanged += new GoNodeEventHandler(_goTreeView_SelectedVertNodeChanged);
                // Evaluates once right away, so the position, current leaf and events match the
                // node held by the view's ActiveControl when the view is attached.
                _goTreeView_SelectedVertNodeChanged(_goTreeView, new GoNodeEventArgs((GoTreeViewNode)_goTreeView.ActiveControl));
            }
        }

        /// <summary>
        /// Empties the info list and raises InfoChanged only when there was a last info leaf to
        /// forget, so repeated clears stay silent.
        /// </summary>
        void ClearInfo()
        {
            _info.Clear();
            if (_lastInfo != null)
            {
                _lastInfo = null;
                OnInfoChanged();
            }
        }

        /// <summary>
        /// Replaces any previous grid with a _boardSize by _boardSize one in which every point is
        /// empty and numbered 0, so the first diff after attaching compares against an empty board.
        /// </summary>
        void InitPosition()
        {
            _position = new SideNum[_boardSize, _boardSize];
            for (int i = 0; i < _boardSize; i++)
                for (int j = 0; j < _boardSize; j++)
                    _position[i, j] = new SideNum(GoItemSide.None, 0);
        }

        /// <summary>
        /// Resolves the selected node's leaf into _current and updates the board. PositionChanged
        /// is raised only when some point differs; CurrentChanged is raised on every selection.
        /// </summary>
        void _goTreeView_SelectedVertNodeChanged(object sender, GoNodeEventArgs e)
        {
            _current = GoTreeBranch.GetLeaf(((GoVertNode)e.Node).LeafPath);

            bool changed = EvaluatePosition(e);
            if (changed)
                OnPositionChanged();
            OnCurrentChanged();
        }

        /// <summary>
        /// Returns true when any point changed. The next-step path applies only the current leaf on
        /// top of the existing board, so it assumes the board already holds the position before
        /// that leaf; any other selection rebuilds from an empty board.
        /// </summary>
        bool EvaluatePosition(GoNodeEventArgs e)
        {
            // Array.Clone copies the SideNum struct values, so later edits to _position leave the
            // snapshot intact for EvaluateChanges to diff against.
            _oldPosition = (SideNum[,])_position.Clone();
            if (e.IsNextStep)
            {
                if (_current is GoTreeMove)
                    AddMoveStone((GoTreeMove)_current);
                else if (_current is GoTreeSetup)
                    AddSetupStones((GoTreeSetup)_current);
                else if (_current is GoTreeInfo)
                {
                    _info.Add((GoTreeInfo)_current);
                    // InfoChanged fires only when the newest info leaf actually differs from the
                    // last one reported.
                    if (_current != _lastInfo)
                    {
                        _lastInfo = (GoTreeInfo)_current;
                        OnInfoChanged();
                    }
                }
            }
            else
            {
                // Full replay: stones, info, captures and turn are reset, then each VertNodes
                // entry is applied in order, stopping after the one whose leaf is _current; if
                // none matches, every node is applied.
                _raiseOnInfoChanged = false;
                ClearPosition();
                _info.Clear();
                BlackCaps = 0;
                WhiteCaps = 0;
                _nextMoveSide = GoItemSide.Black;
                foreach (GoVertNode node in _goTreeView.VertNodes)
                {
                    GoTreeLeaf leaf = GoTreeBranch.GetLeaf(node.LeafPath);
                    if (leaf is GoTreeMove)
                        AddMoveStone((GoTreeMove)leaf);
                    else if (leaf is GoTreeSetup)
                        AddSetupStones((GoTreeSetup)leaf);
                    else if (leaf is GoTreeInfo)
                        _info.Add((GoTreeInfo)leaf);
                    // The break comes after applying, so the current leaf's own stones are
                    // included.
                    if (leaf == _current)
                        break;
                }
                // After the replay, InfoChanged is raised once if the newest info leaf on the path
                // differs from the one last reported, including a change to none.
                _raiseOnInfoChanged = true;
                if (_info.Count == 0)
                {
                    if (_lastInfo != null)
                    {
                        _lastInfo = null;
                        OnInfoChanged();
                    }
                }
                else if (_lastInfo != _info[_info.Count - 1])
                {
                    _lastInfo = _info[_info.Count - 1];
                    OnInfoChanged();
                }
            }

            return EvaluateChanges();
        }

        /// <summary>
        /// Compares each point with the snapshot by Side and Number. For example, a capture that
        /// turns (4,3) from White numbered 12 into an empty point yields one entry ((4,3), None,
        /// 12), because removal clears only Side.
        /// </summary>
        bool EvaluateChanges()
        {
            _changes.Clear();
            for (int i = 0; i < _boardSize; i++)
                for (int j = 0; j < _boardSize; j++)
                    if (_position[i, j].Side != _oldPosition[i, j].Side ||
                        _position[i, j].Number != _oldPosition[i, j].Number)
                        _changes.Add(new GoPosChangeOp(new System.Drawing.Point(i, j), _position[i, j].Side, _position[i, j].Number));
            return _changes.Count != 0;
        }

        /// <summary>
        /// The turn flips before the type check, so non-Normal moves still pass the turn but place
        /// no stone and take no number. Opponent chains touching a Normal move are removed before
        /// the mover's own chains are checked, so liberties opened by a capture count.
        /// </summary>
        void AddMoveStone(GoTreeMove move)
        {
            if (_nextMoveSide == GoItemSide.Black)
                _nextMoveSide = GoItemSide.White;
            else
                _nextMoveSide = GoItemSide.Black;
            if (move.MoveType != GoMoveType.Normal)
                return;
            _lastNumber++;
            _position[move.Position.X, move.Position.Y] = new SideNum(move.MoveSide, _lastNumber);
            GoItemSide otherSide =
                move.MoveSide == GoItemSide.Black ? GoItemSide.White : GoItemSide.Black;
            RemoveDeadStones(move, otherSide);
            RemoveDeadStones(move.MoveSide);
        }


        /* Dead matrix meaning
         * 0 = Empty
         * 1 = Other Dead
         * 2 = Other Alive
         * 3 = This killer 1
         * 4 = This killer 2
         * 5 = This killer 3
         * 6 = This killer 4
         * */
        void RemoveDeadStones(GoTreeMove move, GoItemSide side)
        {
            // Removes chains of side that touch the move and have no empty neighbour. Points are
            // classed as in the table above. Then each neighbour of the move (x-1, y-1, x+1, y+1)
            // that holds a stone of side gets its own label, 3 to 6 in that order.
            int i, j;
            for (i = 0; i < _boardSize; i++)
                for (j = 0; j < _boardSize; j++)
                    if (_position[i, j].Side == GoItemSide.None)
                        _deadMatrix[i, j] = 0;
                    else if (_position[i, j].Side == side)
                        _deadMatrix[i, j] = 1;
                    else
                        _deadMatrix[i, j] = 2;

            int x = move.Position.X;
            int y = move.Position.Y;

            if (x - 1 >= 0 && _deadMatrix[x - 1, y] == 1)
                _deadMatrix[x - 1, y] = 3;
            if (y - 1 >= 0 && _deadMatrix[x, y - 1] == 1)
                _deadMatrix[x, y - 1] = 4;
            if (x + 1 < _boardSize && _deadMatrix[x + 1, y] == 1)
                _deadMatrix[x + 1, y] = 5;
            if (y + 1 < _boardSize && _deadMatrix[x, y + 1] == 1)
                _deadMatrix[x, y + 1] = 6;

            // isDead[b - 3] stays true while the chain labelled b has found no empty neighbour;
            // labels that no point carries stay true but remove nothing.
            bool[] isDead = new bool[] { true, true, true, true };

            bool changed;
            int minX, minY, maxX, maxY;
            minX = minY = maxX = maxY = 0;
            // For each label, a flood fill spreads b over same-side stones (value 1) and lowers
            // higher labels it meets to b, so two neighbours of the move in one chain end up
            // sharing the lowest label. The scan window starts as the 3 by 3 square around the
            // move and grows by one point on each side per pass, clamped to the board, until a
            // pass changes nothing.
            for (byte b = 3; b <= 6; b++)
            {
                minX = x - 1; maxX = x + 1;
                minY = y - 1; maxY = y + 1;
                do
                {
                    changed = false;
                    if (minX < 0)
                        minX = 0;
                    if (minY < 0)
                        minY = 0;
                    if (maxX >= _boardSize)
                        maxX = _boardSize - 1;
                    if (maxY >= _boardSize)
                        maxY = _boardSize - 1;
                    for (i = minX; i <= maxX; i++)
                        for (j = minY; j <= maxY; j++)
                            if (_deadMatrix[i, j] == b)
                            {
                                if (i > 0)
                                {
                                    switch (_deadMatrix[i - 1, j])
                                    {
                                        // An empty neighbour is a liberty, so the chain labelled b
                                        // is alive.
                                        case 0:
                                            isDead[b - 3] = false;
                                            break;
                                        case 1:
                                            _deadMatrix[i - 1, j] = b;
                                            changed = true;
                                            break;
                                        // Values 2 to 6 land here; 2 is never above b, so the
                                        // other side's stones are left alone, while a higher label
                                        // means the same chain reached from another neighbour of
                                        // the move.
                                        default:
                                            if (_deadMatrix[i - 1, j] > b)
                                            {
                                                _deadMatrix[i - 1, j] = b;
                                                changed = true;
                                            }
                                            break;
                                    }
                                }
                                if (j > 0)
                                {
                                    switch (_deadMatrix[i, j - 1])
                                    {
                                        case 0:
                                            isDead[b - 3] = false;
                                            break;
                                        case 1:
                                            _deadMatrix[i, j - 1] = b;
                                            changed = true;
                                            break;
                                        default:
                                            if (_deadMatrix[i, j - 1] > b)
                                            {
                                                _deadMatrix[i, j - 1] = b;
                                                changed = true;
                                            }
                                            break;
                                    }
                                }
                                if (i < _boardSize - 1)
                                {
                                    switch (_deadMatrix[i + 1, j])
                                    {
                                        case 0:
                                            isDead[b - 3] = false;
                                            break;
                                        case 1:
                                            _deadMatrix[i + 1, j] = b;
                                            changed = true;
                                            break;
                                        default:
                                            if (_deadMatrix[i + 1, j] > b)
                                            {
                                                _deadMatrix[i + 1, j] = b;
                                                changed = true;
                                            }
                                            break;
                                    }
                                }
                                if (j < _boardSize - 1)
                                {
                                    switch (_deadMatrix[i, j + 1])
                                    {
                                        case 0:
                                            isDead[b - 3] = false;
                                            break;
                                        case 1:
                                            _deadMatrix[i, j + 1] = b;
                                            changed = true;
                                            break;
                                        default:
                                            if (_deadMatrix[i, j + 1] > b)
                                            {
                                                _deadMatrix[i, j + 1] = b;
                                                changed = true;
                                            }
                                            break;
                                    }
                                }
                            }
                    minX--; minY--; maxX++; maxY++;
                }
                while (changed);
            }

            // Example: Black plays (3,3) next to a lone White stone at (4,3) whose other
            // neighbours are Black; that stone gets label 5, its fill meets no 0, isDead[2] stays
            // true, and this sweep empties (4,3) and adds one to BlackCaps. Each removed stone
            // keeps its Number.
            minX = minY = 0;
            maxX = maxY = _boardSize - 1;
            byte currentValue;
            for (int g = minX; g <= maxX; g++)
                for (int h = minY; h <= maxY; h++)
                {
                    currentValue = _deadMatrix[g, h];
                    if (currentValue >= 3 && currentValue <= 6)
                        if (isDead[currentValue - 3])
                        {
                            _position[g, h].Side = GoItemSide.None;
                            if (side == GoItemSide.Black)
                                WhiteCaps++;
                            else
                                BlackCaps++;
                        }
                }
        }

        /// <summary>
        /// Finds chains of side with no path to an empty point anywhere on the board. Empty points
        /// start as 1 (alive), side's stones as 2 (undecided) and other stones as 3 (walls); each
        /// pass turns any 2 next to a 1 into 1.
        /// </summary>
        void RemoveDeadStones(GoItemSide side)
        {
            int i, j;
            for (i = 0; i < _boardSize; i++)
                for (j = 0; j < _boardSize; j++)
                    if (_position[i, j].Side == GoItemSide.None)
                        _deadMatrix[i, j] = 1;
                    else if (_position[i, j].Side == side)
                        _deadMatrix[i, j] = 2;
                    else
                        _deadMatrix[i, j] = 3;

            bool changed;
            int minX, minY, maxX, maxY;
            minX = minY = 0;
            maxX = maxY = _boardSize - 1;
            // The first pass scans the whole board. Later passes scan only the bounding box of
            // points newly marked alive in the previous pass, since any 2 next to an older 1 was
            // already converted. The loop ends on the first pass with no change.
            do
            {
                int nextMinX = _boardSize, nextMinY = _boardSize;
                int nextMaxX = 0, nextMaxY = 0;
                changed = false;
                for (i = minX; i <= maxX; i++)
                    for (j = minY; j <= maxY; j++)
                        if (_deadMatrix[i, j] == 1)
                        {
                            // add alives:
                            if (i > 0)
                                if (_deadMatrix[i - 1, j] == 2)
                                {
                                    _deadMatrix[i - 1, j] = 1;
                                    changed = true;
                                    if (nextMinX > i - 1)
                                        nextMinX = i - 1;
                                    if (nextMinY > j)
                                        nextMinY = j;
                                    if (nextMaxX < i - 1)
                                        nextMaxX = i - 1;
                                    if (nextMaxY < j)
                                        nextMaxY = j;
                                }
                            if (i < _boardSize - 1)
                                if (_deadMatrix[i + 1, j] == 2)
                                {
                                    _deadMatrix[i + 1, j] = 1;
                                    changed = true;
                                    if (nextMinX > i + 1)
                                        nextMinX = i + 1;
                                    if (nextMinY > j)
                                        nextMinY = j;
                                    if (nextMaxX < i + 1)
                                        nextMaxX = i + 1;
                                    if (nextMaxY < j)
                                        nextMaxY = j;
                                }
                            if (j > 0)
                                if (_deadMatrix[i, j - 1] == 2)
                                {
                                    _deadMatrix[i, j - 1] = 1;
                                    changed = true;
                                    if (nextMinX > i)
                                        nextMinX = i;
                                    if (nextMinY > j - 1)
                                        nextMinY = j - 1;
                                    if (nextMaxX < i)
                                        nextMaxX = i;
                                    if (nextMaxY < j - 1)
                                        nextMaxY = j - 1;
                                }
                            if (j < _boardSize - 1)
                                if (_deadMatrix[i, j + 1] == 2)
                                {
                                    _deadMatrix[i, j + 1] = 1;
                                    changed = true;
                                    if (nextMinX > i)
                                        nextMinX = i;
                                    if (nextMinY > j + 1)
                                        nextMinY = j + 1;
                                    if (nextMaxX < i)
                                        nextMaxX = i;
                                    if (nextMaxY < j + 1)
                                        nextMaxY = j + 1;
                                }
                        }
                minX = nextMinX;
                maxX = nextMaxX;
                minY = nextMinY;
                maxY = nextMaxY;
            }
            while (changed);
            // Stones still at 2 are removed and counted once each, in WhiteCaps when side is Black
            // and otherwise in BlackCaps. For example, a Black stone whose four neighbours are
            // uncaptured White stones stays 2 and is removed.
            for (i = 0; i < _boardSize; i++)
                for (j = 0; j < _boardSize; j++)
                    if (_deadMatrix[i, j] == 2)
                    {
                        _position[i, j].Side = GoItemSide.None;
                        if (side == GoItemSide.Black)
                            WhiteCaps++;
                        else
                            BlackCaps++;
                    }
        }

        /// <summary>
        /// Applied in the order empties, blacks, whites, so a point listed more than once ends with
        /// the later entry. Placed stones get Number 0, and emptied points keep their Number. No
        /// captures are checked, and the turn changes only when NextSide is not None.
        /// </summary>
        void AddSetupStones(GoTreeSetup setup)
        {
            if (setup.Empties != null)
                foreach (System.Drawing.Point p in setup.Empties)
                    _position[p.X, p.Y].Side = GoItemSide.None;
            if (setup.Blacks != null)
                foreach (System.Drawing.Point p in setup.Blacks)
                {
                    _position[p.X, p.Y].Side = GoItemSide.Black;
                    _position[p.X, p.Y].Number = 0;
                }
            if (setup.Whites != null)
                foreach (System.Drawing.Point p in setup.Whites)
                {
                    _position[p.X, p.Y].Side = GoItemSide.White;
                    _position[p.X, p.Y].Number = 0;
                }
            if (setup.NextSide != GoItemSide.None)
                _nextMoveSide = setup.NextSide;
        }

        /// <summary>
        /// Resets only Side, so each point's Number stays until a stone is placed there again; move
        /// numbering restarts at 1 on the next Normal move.
        /// </summary>
        void ClearPosition()
        {

            for (int i = 0; i < _boardSize; i++)
                for (int j = 0; j < _boardSize; j++)
                    _position[i, j].Side = GoItemSide.None;
            _lastNumber = 0;
        }

        #region Events and its Raisers

        /// <summary>
        /// Raised after every selection change, whether or not the board changed.
        /// </summary>
        public event EventHandler CurrentChanged;
        void OnCurrentChanged()
        {
            if (CurrentChanged != null)
                CurrentChanged(this, new EventArgs());
        }
        
        /// <summary>
        /// Raised after a selection change only when _changes is non-empty.
        /// </summary>
        public event EventHandler PositionChanged;
        void OnPositionChanged()
        {
            if (PositionChanged != null)
                PositionChanged(this, new EventArgs());
        }

        public event EventHandler InfoChanged;
        /// <summary>
        /// Stays silent while _raiseOnInfoChanged is false, even with subscribers.
        /// </summary>
        void OnInfoChanged()
        {
            if (InfoChanged != null && _raiseOnInfoChanged)
                InfoChanged(this, new EventArgs());
        }

        #endregion
        #endregion
    }
}
