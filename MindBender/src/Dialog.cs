/*
 * Builds a two-dimensional table of scripted dialogue, with rows indexed by a level or challenge
 * value cast to int and ten columns per row. Initialize picks which table to build from its flag
 * and allocates the array into the shared static field. It then runs each per-level initializer in
 * turn. Each initializer creates DialogScript objects, appends DialogLine entries to them and
 * stores each finished script into a slot of that same static array. The initializers depend on
 * Initialize having allocated the array first, and the filled array is then returned to the
 * caller.
 */
using System;

namespace MindBender
{
    /// <summary>
    /// Holds the story dialogue as a table indexed by level and slot.
    /// </summary>
    public class Dialog
    {
        /// <summary>
        /// The first index is a level or challenge value cast to int; the second is one of 10 slots
        /// per level.
        /// </summary>
        private static DialogScript [,] dialog;

        /// <summary>
        /// Builds and returns a fresh table and replaces the static one each time it is called. The
        /// array is sized from the enum's count member, so every level value cast to int must be
        /// below that count.
        /// </summary>
        public static DialogScript [,] Initialize (bool isChallengeMode)
        {
       
            // The flag decides both the row count and which initializers run. The two branches
            // never mix, so one call yields either a challenge table or a story table, never both.
            if (isChallengeMode) {
                // All challenge initializers below add nothing, so every challenge slot stays
                // null. Callers must allow for null entries.
                dialog = new DialogScript [(int)ChallengeLevels.NUMBER_OF_CHALLENGE_LEVELS, 10];

                // Each challenge initializer is called in turn even though its body is empty. Any
                // lines later stored by one of them would have to index rows with ChallengeLevels
                // values, because this array is sized from that enum.
                InitializeChallenge1();
                InitializeChallenge2();
                InitializeChallenge3();
                InitializeChallenge4();
                InitializeChallenge5();
                InitializeChallenge6();

            } else {
                // Slots that a level does not fill stay null.
                dialog = new DialogScript [(int)Levels.NUMBER_OF_LEVELS, 10];
            
                // These initializers write into the static field rather than a local, so they must
                // run after the allocation just above. Each one touches only its own row, so their
                // order here does not change the resulting table.
                InitializeTutorial();
                InitializeLevel1();
                InitializeLevel2();
                InitializeLevel3();
                InitializeLevel4();
                InitializeLevel5();
                InitializeLevel6();
                InitializeLevel7();
                InitializeLevel8();
                InitializeLevel9();
                InitializeLevel10();
                InitializeLevel11();
                InitializeLevel12();
                InitializeLevel13();
                InitializeLevel14();
                InitializeLevel15();
                InitializeLevel16();
                InitializeLevel17();
                InitializeLevel18();
                InitializeLevel19();
                InitializeLevel20();
                InitializeLevel21();
                InitializeLevel22();
                InitializeLevel23();
                InitializeLevel24();
                InitializeLevel25();
            }

            // The returned reference is the same array held in the static field, so a caller that
            // changes its slots changes this class's table too. A later Initialize call points the
            // field at a new array and leaves the one returned earlier as it was.
            return dialog;
        }

        /// <summary>
        /// The tutorial uses every slot, 0 through 9, in the order its steps are meant to be shown.
        /// </summary>
        private static void InitializeTutorial ()
        {
            // Each story initializer follows the same pattern: build a script, append its lines,
            // store it in a slot, then start a new script before filling the next slot.
            DialogScript dialog_script = new DialogScript ();
            
            // The first DialogLine argument picks the speaker: E114 is Elly and L15A the other
            // voice.
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Welcome to Elly's Tutorial Level!"));
            // AddLine is called once per line in the order written here, so reordering these
            // statements changes the order in which the lines are appended to the script.
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Let's learn about the basic controls and gameplay!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Use the arrow keys to move."));

            // The slot index must stay within 0..9, since any other column index on this
            // ten-column array throws IndexOutOfRangeException.
            dialog [(int)Levels.TUTORIAL_LEVEL, 0] = dialog_script;
            
            // A new script object is made for each slot, because a stored script is held by
            // reference.
            dialog_script = new DialogScript ();
           
            // This text is plain data. Nothing in this table reads key bindings or Cursor's
            // psychic radius of 200, so changing those elsewhere leaves these lines as they are.
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Use the F key to exert a 'push' force."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Your psychic force will only affect nearby objects."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Try pushing the metal crate to the end of the tunnel."));

            dialog [(int)Levels.TUTORIAL_LEVEL, 1] = dialog_script;

            dialog_script = new DialogScript ();
           
            // The stall this line describes matches Cursor.Update. Once pp is clamped to exactly 0
            // and no stun is running, pp_stun is set to 180, and neither drain nor regeneration is
            // applied until it has counted back down to 0.
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Your psychic force consumes psychic energy, as indicated by the blue meter."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Your psychic energy regenerates over time, but will stop regenerating for a short while if you run out."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Use the D key to exert a 'pull' force."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Try pulling the metal crate out of the tunnel to clear a path."));

            dialog [(int)Levels.TUTORIAL_LEVEL, 2] = dialog_script;

            dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Do you see that red button?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Press it to open the gate."));

            // Slots are filled in ascending order here, but nothing in this class relies on that.
            // Each assignment is independent, and only the index decides where a script lands.
            dialog [(int)Levels.TUTORIAL_LEVEL, 3] = dialog_script;

            dialog_script = new DialogScript ();

            
            // In Cursor.Collide, touching a Button calls its Press method directly. This line
            // speaks of crates and other objects pressing buttons as well.
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Buttons can also be pressed with crates and other objects."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Try pressing the button on the other side of this wall."));


            dialog [(int)Levels.TUTORIAL_LEVEL, 4] = dialog_script;

            dialog_script = new DialogScript ();            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "You can break a wooden crate by pulling it towards you and throwing it against the wall with sufficient force."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Wooden crates may drop health packs or poison packs when they break. Use them wisely."));

            dialog [(int)Levels.TUTORIAL_LEVEL, 5] = dialog_script;

            dialog_script = new DialogScript ();
          
            // In Cursor, changes made through the Hp setter are clamped into 0..max_hp. For
            // example, with max_hp at 40, setting 55 stores 40 and setting -3 stores 0.
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "As you may have noticed, health packs increase your health and poison packs decrease your health, as indicated by the green meter."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Before you press the button on the right, first try pushing the crates at the enemies."));

            dialog [(int)Levels.TUTORIAL_LEVEL, 6] = dialog_script;

            dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Wooden crates are light, so they can be thrown at a fast speed. They will be the primary tools you use to kill enemies in this game."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Try killing this enemy guard."));

            dialog [(int)Levels.TUTORIAL_LEVEL, 7] = dialog_script;

            dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Metal crates are heavy, so they cannot be thrown at a fast speed. With the powers you have right now, it is not possible to kill enemies with metal crates."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "However, metal crates are indestructable and are useful as shields or obstacles to trap enemies."));

            dialog [(int)Levels.TUTORIAL_LEVEL, 8] = dialog_script;

            dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Well done! You have completed the tutorial level! Tons of exciting puzzles and challenges await you!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Press the button to advance to the first level!"));

            // The tutorial row fills every column from 0 through 9, so unlike the other rows it
            // has no null slots.
            dialog [(int)Levels.TUTORIAL_LEVEL, 9] = dialog_script;

        }

        /// <summary>
        /// Slot 0 holds the dialogue shown at the start of each level.
        /// </summary>
        private static void InitializeLevel1 ()
        {
            // Unlike the tutorial, most story rows fill only slot 0 and leave columns 1 through 9
            // null.
            DialogScript dialog_script = new DialogScript ();
            
            // Strings are stored verbatim, including the runs of periods and spaces. Nothing in
            // this class trims or formats them.
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "................... .......wake up.....  ......Elllyyyyy..... .....hellooooooooo......."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "...uhhh what's going on?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Yay! You're finally awake, sis. Are you feeling alright?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Huh? I don't see anyone. How are you speaking to me?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Don't worry about that. You need to get out of here before the guards realize you are awake! Use your psychic powers to break out of your cell."));

            // If (int)Levels.LEVEL_1 is not below the row count, this assignment throws
            // IndexOutOfRangeException and the rest of Initialize does not run.
            dialog [(int)Levels.LEVEL_1, 0] = dialog_script;
        }

        /// <summary>
        /// Fills only slot 0 of its row, with five lines that alternate between the two speakers.
        /// </summary>
        private static void InitializeLevel2 ()
        {
            DialogScript dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "So you can speak to me telepathically?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Yup, I have psychic powers too. We were purchased by Next-Gen Labs as test subjects for their Psychic Experimentation Division."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "What?!? And wait... did you say you were my sister?!?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "I'll explain later! For now, just find a way out!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Sneak pass these guards, but watch out for their peripheral vision."));

            dialog [(int)Levels.LEVEL_2, 0] = dialog_script;
        }

        private static void InitializeLevel3 ()
        {
            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "I can't seem to remember anything about my past.  Do you know who I am?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Really, you can't remember? They must have tampered with your memories when they gave you psychic powers."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "But enough of that. Hurry up and escape - time is running out!"));

            dialog [(int)Levels.LEVEL_3, 0] = dialog_script;
        }

        /// <summary>
        /// Fills two slots, 0 and 1, using two separate script objects; slots 2 through 9 of this
        /// row remain null.
        /// </summary>
        private static void InitializeLevel4 ()
        {
            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "So who exactly are you?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Oh, I'm your little sister, Lisa!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "I'm being held captive somewhere deep within this facility. So I need you to come rescue me!"));

            dialog [(int)Levels.LEVEL_4, 0] = dialog_script;

            // Without this reassignment, the next line would be appended to the script already
            // stored in slot 0, because that slot holds a reference to the same object.
            dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Hmm, I wonder if there is anything useful in those crates to help you get rid of those nasty guards."));

            dialog [(int)Levels.LEVEL_4, 1] = dialog_script;
        }

        private static void InitializeLevel5 ()
        {
            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Umm... so how exactly do I rescue you? I don't even know where to go, and these guards are really giving me a hard time!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "That's alright, you're doing great! I can feel you getting closer."));


            dialog [(int)Levels.LEVEL_5, 0] = dialog_script;
        }

        /// <summary>
        /// Boss levels also fill slot 9, holding the lines shown after the boss is beaten; slots 1
        /// through 8 stay empty.
        /// </summary>
        private static void InitializeLevel6 ()
        {
            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Oh no! That must be Rolo! He is another P.E.D. test subject, just like us."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "He'll use his vortex ability to pull you in and tear you apart!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "You must defeat him before you can continue. Be careful!"));

            dialog [(int)Levels.LEVEL_6, 0] = dialog_script;

            // The capacity increase this text mentions matches how Cursor sets both max_hp and
            // max_pp from its association argument: at association -2 each is 0, and at 3 each
            // reaches 100.
            dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "You just gained the vortex ability by absorbing Rolo's soul! Your health and psychic capacities have also increased!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "O.K. Let's keep going."));

            dialog [(int)Levels.LEVEL_6, 9] = dialog_script;
        }

        /// <summary>
        /// Only slot 0 is filled. The single script carries both speakers, since each line names
        /// its own speaker and one script can mix them.
        /// </summary>
        private static void InitializeLevel7 ()
        {
            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Let me teach you how to use your new vortex ability."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Press the V key to spawn a vortex that will pull objects towards its center."));
            // The slower regeneration described here matches Cursor.Update. With a vortex active,
            // 0.2 is drained before 0.4 is regenerated, so pp rises at half its usual rate per
            // frame.
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Your psychic regeneration is a lot slower while the vortex is in use. Press the V key again to remove it."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Okay, but what's that racket I hear?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Oh yeah, I forgot to tell you about the facility's security system."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Those are cannons. You can redirect the cannonballs with your psychic powers."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Fascinating..."));

            dialog [(int)Levels.LEVEL_7, 0] = dialog_script;
            
        }

        private static void InitializeLevel8 ()
        {
            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "With the right timing, you can orbit the cannonballs around your vertex."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "It takes a little practice to get the hang of."));

            dialog [(int)Levels.LEVEL_8, 0] = dialog_script;
        }
        
        /// <summary>
        /// Four lines go into slot 0. Nothing in this class limits how many lines a script may
        /// hold.
        /// </summary>
        private static void InitializeLevel9 ()
        {
            DialogScript dialog_script = new DialogScript ();
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "So where are they keeping you locked up?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "I'm not quite sure... it's awfully dark in here..."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "But I can feel you getting closer."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Okay, I'll keep on going then. Hmm... something's odd about this room."));
            
            dialog [(int)Levels.LEVEL_9, 0] = dialog_script;
        }

        /// <summary>
        /// The local script goes out of scope when the method returns, so the store at the end is
        /// the only thing that keeps these lines reachable.
        /// </summary>
        private static void InitializeLevel10 ()
        {
            DialogScript dialog_script = new DialogScript ();            

            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "So what happened to our parents?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Mommy and Daddy died a long time ago.  We were sold here by our evil uncle Ben."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "I see..."));

            dialog [(int)Levels.LEVEL_10, 0] = dialog_script;
        }

        private static void InitializeLevel11 ()
        {
            DialogScript dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Those scientists are the ones conducting the experiments on us."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "They'll probably run away if they see you. Be careful, though, they might alert the guards."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Gotcha."));

            dialog [(int)Levels.LEVEL_11, 0] = dialog_script;
        }

        /// <summary>
        /// This boss row fills slot 0 and slot 9, like the earlier boss row, and leaves the slots
        /// between them null.
        /// </summary>
        private static void InitializeLevel12 ()
        {

            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Oh no! That must be Aeon! He's Rolo's older brother, and even stronger!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "He can fire crates at you with his shockwave ability."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Try to hit him with the cannonballs. Just make sure he doesn't throw them back at you!"));

            dialog [(int)Levels.LEVEL_12, 0] = dialog_script;

            // A fresh script is needed before the slot 9 lines. Appending them to the earlier
            // object would also put them in slot 0, which holds that same reference.
            dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "You just gained the shockwave ability by absorbing Aeon's soul! Your health and psychic capacities have increased as well."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Ready? Let's keep going."));

            dialog [(int)Levels.LEVEL_12, 9] = dialog_script;
        }

        private static void InitializeLevel13 ()
        {
            DialogScript dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Let me teach you how to use your new shockwave ability."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Press spacebar to send an outward burst of psychic energy."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Be careful, using shockwave will drain all your psychic power."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Okay, but what are those rusty barrels?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Oh, those are explosives. You can detonate them with a shockwave."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Cool!"));

            dialog [(int)Levels.LEVEL_13, 0] = dialog_script;
        }

        private static void InitializeLevel14 ()
        {
            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Lisa, where in the world are you? I don't feel like I'm getting any closer."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "You're almost here - I'm sure of it."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "If you say so..."));

            dialog [(int)Levels.LEVEL_14, 0] = dialog_script;
        }

        private static void InitializeLevel15 ()
        {
            DialogScript dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Oh! Those must be the Next-Gen elite guards! They are much faster and stronger than the normal guards."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Be careful not to let them out!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "I'll try my best, but I have no idea which button to press."));

            // If NUMBER_OF_LEVELS is not above (int)Levels.LEVEL_15, this store throws, and the
            // initializers after this one are never reached.
            dialog [(int)Levels.LEVEL_15, 0] = dialog_script;
        }

        private static void InitializeLevel16 ()
        {
            DialogScript dialog_script = new DialogScript ();
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Just wondering, are you able to read the minds of the guards?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "No, my telepathy only works on other psychic minds."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Well, they seem kinda stupid, just standing there waiting to be blown up."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Word."));

            dialog [(int)Levels.LEVEL_16, 0] = dialog_script;
        }

        /// <summary>
        /// A one-line script is valid here: the row still gets a non-null slot 0 and nine null
        /// slots.
        /// </summary>
        private static void InitializeLevel17 ()
        {
            DialogScript dialog_script = new DialogScript ();
          
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Hmmm... there seem to be more scientists in this level. I must be nearing another experimental area."));

            dialog [(int)Levels.LEVEL_17, 0] = dialog_script;
        }

        /// <summary>
        /// This is another boss row using only slots 0 and 9. The two stored scripts are separate
        /// objects, so a caller that edits one leaves the other unchanged.
        /// </summary>
        private static void InitializeLevel18 ()
        {
            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Oh no! That's Bios! He's a cyborg with incredible powers."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "He can fire balls of psychic energy, really quickly!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "You'll really have to fight your way through this one."));

            dialog [(int)Levels.LEVEL_18, 0] = dialog_script;

            dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "You gained the energy ball ability by absorbing Bios's soul! Your health and psychic capcities have increased also!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "O.K. It's not too much farther.  Let's go."));

            dialog [(int)Levels.LEVEL_18, 9] = dialog_script;
        }

        private static void InitializeLevel19 ()
        {
            DialogScript dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Let me teach you how to use your new energy ball ability."));
            // The ability is toggled by Cursor.ToggleBall, which shares one 20-frame toggle delay
            // with ToggleVortex. For example, a ball request 12 frames after a vortex toggle finds
            // toggle_delay at 8 and does nothing.
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Press the E key to generate a ball of psychic energy, and then manipulate it with your other forces."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Your psychic regeneration is a lot slower while the energy ball is in use. Press the E key again to remove it."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "One more thing, be careful of lasers! They'll kill you instantly."));

            dialog [(int)Levels.LEVEL_19, 0] = dialog_script;
        }

        private static void InitializeLevel20 ()
        {
            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Lisa, am I there yet?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "You're very close! I can feel you just a few rooms away!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Okay, I'll try to get there quickly."));

            dialog [(int)Levels.LEVEL_20, 0] = dialog_script;
        }

        private static void InitializeLevel21 ()
        {
            DialogScript dialog_script = new DialogScript ();
            
            // The shortest kind of script in the story table: a single line stored straight into
            // slot 0.
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Hmm... what could these numbers mean?"));
            dialog [(int)Levels.LEVEL_21, 0] = dialog_script;
        }

        private static void InitializeLevel22 ()
        {
            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Lisa, I'm too exhausted... I don't think I can reach you in time."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "No, you must not give up! Would you rather have your little sister die?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Never! I must save you!"));

            dialog [(int)Levels.LEVEL_22, 0] = dialog_script;
        }

        private static void InitializeLevel23 ()
        {
            DialogScript dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "You're almost here!"));

            dialog [(int)Levels.LEVEL_23, 0] = dialog_script;
        }

        private static void InitializeLevel24 ()
        {
            DialogScript dialog_script = new DialogScript ();
           
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Hurry Elly! I'm in the next room."));

            dialog [(int)Levels.LEVEL_24, 0] = dialog_script;
        }

        /// <summary>
        /// The final story row fills slot 0 and slot 9 like the boss rows. The speaker is set per
        /// line even when one voice speaks several lines in a row.
        /// </summary>
        private static void InitializeLevel25 ()
        {
            DialogScript dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "I knew you would come to save me!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Now that you are at your full potential, I have you right where I want you..."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "MUAHAHAHAHAHA"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "What?!? Who are you? What have you done to my sister?! Give her back to me!"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Do not worry about her. I have little use for this body any longer."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "You, on the other hand, have demonstrated your potential to become a very powerful host."));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Now surrender your body to me!!!"));
            
            dialog [(int)Levels.LEVEL_25, 0] = dialog_script;
            
            // Reassigning the local does not affect slot 0, which still holds the seven-line
            // script stored above.
            dialog_script = new DialogScript ();
            
            dialog_script.AddLine (new DialogLine (DialogLine.Char.E114, "Are you okay Lisa?"));
            dialog_script.AddLine (new DialogLine (DialogLine.Char.L15A, "Yeah, thanks Elly. Let's get out of here."));

            dialog [(int)Levels.LEVEL_25, 9] = dialog_script;
        }

        /// <summary>
        /// No dialogue for this challenge, so its row stays all null.
        /// </summary>
        private static void InitializeChallenge1 ()
        {
          

        }

        /// <summary>
        /// The remaining challenge initializers are empty as well. Each is called once by
        /// Initialize in challenge mode and leaves its row of ten slots null.
        /// </summary>
        private static void InitializeChallenge2 ()
        {
            
        }

        private static void InitializeChallenge3 ()
        {
            
        }

        private static void InitializeChallenge4 ()
        {
           
        }

        private static void InitializeChallenge5 ()
        {
            
        }
        
        private static void InitializeChallenge6 ()
        {
            
        }
    
    } // End Dialog class
}
