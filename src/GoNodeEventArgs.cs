using System;

namespace Velrelin.GoGame
{
    /// <summary>
    /// Go node event arguments.
    /// </summary>
    public class GoNodeEventArgs : EventArgs
    {
        private GoTreeViewNode _node;
        private bool _isNextStep;
        private bool _isPrevStep;

        /// <summary>
        /// The node the caused the event.
        /// </summary>
        public GoTreeViewNode Node
        {
            get
            {
                return _node;
            }
        }

        /// <summary>
        /// For pass event: did it produce a next step.
        /// For scroll event: does the main variation node show the last move.
        /// </summary>
        public bool IsNextStep
        {
            get
            {
                return _isNextStep;
            }
        }

        /// <summary>
        /// For scroll event: does the main variation node show the first move.
        /// </summary>
        public bool IsPrevStep
        {
            get
            {
                return _isPrevStep;
            }
        }

        /// <summary>
        /// Double click event constructor.
        /// </summary>
        public GoNodeEventArgs(GoTreeViewNode node)
        {
            // Only the node is set, so for a double click IsNextStep and IsPrevStep both stay
            // false.
            _node = node;
        }

        /// <summary>
        /// Single click (pass) event constructor.
        /// </summary>
        public GoNodeEventArgs(GoTreeViewNode node, bool isPrevStep, bool isNextStep)
        {
            // The parameters arrive as previous then next, while the fields are stored next then
            // previous; callers must pass them in the parameter order.
            _node = node;
            _isNextStep = isNextStep;
            _isPrevStep = isPrevStep;
        }
    }
}
