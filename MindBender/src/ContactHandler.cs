/*
 * Records each new physics contact reported to this listener as a ContactMemory in a first-in,
 * first-out queue that other code reads through ContactMemories. Persisting and ending contacts go
 * to the base listener and are not recorded.
 */
using System.Collections.Generic;
using Box2DX.Dynamics;
using Box2DX.Collision;

namespace MindBender {
    public class ContactHandler : ContactListener
    {
        private Queue<ContactMemory> contact_memories;

        public ContactHandler ()
        {
            contact_memories = new Queue<ContactMemory> ();
        }

        /// <summary>
        /// Each new contact becomes one queue entry, in the order contacts are reported.
        /// </summary>
        public override void Add(ContactPoint point) {
            contact_memories.Enqueue( new ContactMemory (point) );
        }

        public override void Persist(ContactPoint point) {

            base.Persist (point);
        }

        public override void Remove(ContactPoint point) {
            base.Remove (point);

            }

        public Queue<ContactMemory> ContactMemories {
            get {
                return contact_memories;
            }
        }


    } // End ContactHandler class
} // End MindBender namespace
