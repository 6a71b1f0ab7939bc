/*
 * Keeps a fixed-capacity ring buffer. Insert writes after the current logical end, and once the
 * buffer is full it overwrites the oldest slot and moves the start forward, so logical position 0
 * always names the oldest kept element. Get reads by logical position. GetNext and IteratorTarget
 * share a cursor that walks forward from the start; nothing shown resets it, and it is not bounded
 * by Length.
 */
using System;

namespace MindBender
{
    public class CircularArray<Type>
    {
        Type[] circular_array;
        int max_length;
        int length;
        int index;
        int iterator;

        public CircularArray(int max_length)
        {
            this.max_length = max_length;
            this.length = 0;
            this.index = 0;

            // A max_length of 0 makes every later modulo divide by zero.
            this.circular_array = new Type[max_length];

            iterator = 0;
        }

        public void Insert(Type element)
        {
            // Example with max_length 3 holding a,b,c and index 0: inserting d writes slot (0+3)%3
            // = 0, replacing a, and index becomes 1, so Get(0) now returns b.
            int actual_index = (this.index + this.length) % max_length;

            this.circular_array[actual_index] = element;

            if (this.length < max_length)
            {
                length++;
            }
            else
            {
                this.index++;
            }
        }

        public Type Get(int index)
        {
            // Positions at or past Length are not rejected; the modulo wraps them onto other
            // slots.
            int actual_index = (this.index + index) % max_length;
            return this.circular_array[actual_index];
        }

        public Type GetNext()
        {
            int actual_index = (index + iterator) % max_length;

            iterator++;

            return circular_array[actual_index];

        }

        #region Properties

        public int Length { get { return length; } }
        public int MaxLength { get { return max_length; } }
        public int StartIndex { get { return index; } }

        
        /// <summary>
        /// Reads or replaces the slot under the shared cursor without advancing it, unlike GetNext.
        /// </summary>
        public Type IteratorTarget 
        { 
            get 
            { 
                int actual_index = (index + iterator) % max_length;

                return circular_array[actual_index]; 
            } 
            
            set
            {
                int actual_index = (index + iterator) % max_length;

                circular_array[actual_index] = value;
            }
        }

        #endregion
    }
}
