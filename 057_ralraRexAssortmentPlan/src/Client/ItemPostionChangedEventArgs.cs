/*
 * Immutable event data that carries an item's previous and new positions in a list, set once in
 * the constructor and read back through two get-only properties.
 */
namespace ralraRex.AssortmentPlan.Client
{
    using System;

    public class ItemPostionChangedEventArgs : EventArgs
    {
        private int oldIndex;
        private int newIndex;

        public ItemPostionChangedEventArgs(int oldIndex, int newIndex)
        {
            this.oldIndex = oldIndex;
            this.newIndex = newIndex;
        }

        public int OldIndex
        {
            get
            {
                return this.oldIndex;
            }
        }

        public int NewIndex
        {
            get
            {
                return this.newIndex;
            }
        }
    }
}
