/*
 * Carries one integer association value with an event, fixed at construction and read-only
 * afterwards.
 */
using System;

namespace MindBender
{
    public class DialogEventArgs : EventArgs
    {
        private int association;

        public DialogEventArgs(int association)
        {
            this.association = association;
        }

        public int Association
        {
            get { return association; }
        }
    }
}
