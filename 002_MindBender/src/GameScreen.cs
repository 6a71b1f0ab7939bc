using System;
using Microsoft.Xna.Framework;

namespace MindBender
{
    /// <summary>
    /// A layer of the screen stack: a menu, the gameplay, a popup. It transitions on when added
    /// and off when it exits or a non-popup screen covers it.
    /// </summary>
    public abstract class GameScreen
    {
        #region Fields

        private ScreenManager screen_manager;
        private ScreenState screen_state = ScreenState.TransitionOn;
        private TimeSpan transition_on_time = TimeSpan.Zero;
        private TimeSpan transition_off_time = TimeSpan.Zero;
        // 1 is fully off, 0 fully on.
        private float transition_position = 1;
        private bool is_popup;
        private bool is_exiting;
        private bool other_screen_has_focus;

        #endregion

        #region Properties

        public ScreenManager ScreenManager
        {
            get { return screen_manager; }
            internal set { screen_manager = value; }
        }

        public ScreenState ScreenState
        {
            get { return screen_state; }
        }

        /// <summary>
        /// Set once ExitScreen has run: the screen transitions off and then removes itself.
        /// </summary>
        public bool IsExiting
        {
            get { return is_exiting; }
            internal set { is_exiting = value; }
        }

        public TimeSpan TransitionOnTime
        {
            get { return transition_on_time; }
            protected set { transition_on_time = value; }
        }

        public TimeSpan TransitionOffTime
        {
            get { return transition_off_time; }
            protected set { transition_off_time = value; }
        }

        public float TransitionPosition
        {
            get { return transition_position; }
        }

        /// <summary>
        /// 255 when fully on, 0 when fully off.
        /// </summary>
        public byte TransitionAlpha
        {
            get { return (byte)(255 - transition_position * 255); }
        }

        /// <summary>
        /// A popup does not make the screens below it transition off.
        /// </summary>
        public bool IsPopup
        {
            get { return is_popup; }
            protected set { is_popup = value; }
        }

        /// <summary>
        /// True while the screen has the focus and is on or coming on.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return !other_screen_has_focus &&
                       (screen_state == ScreenState.TransitionOn || screen_state == ScreenState.Active);
            }
        }

        #endregion

        #region Initialization

        public virtual void LoadContent()
        {
        }

        public virtual void UnloadContent()
        {
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Runs the transitions; called whether or not the screen has the focus.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            other_screen_has_focus = otherScreenHasFocus;

            if (is_exiting)
            {
                screen_state = ScreenState.TransitionOff;
                if (!UpdateTransition(gameTime, transition_off_time, 1))
                    ScreenManager.RemoveScreen(this);
            }
            else if (coveredByOtherScreen)
            {
                screen_state = UpdateTransition(gameTime, transition_off_time, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            }
            else
            {
                screen_state = UpdateTransition(gameTime, transition_on_time, -1) ? ScreenState.TransitionOn : ScreenState.Active;
            }
        }

        /// <summary>
        /// Moves the transition position toward its end; false once it is there.
        /// </summary>
        private bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float delta = (time == TimeSpan.Zero) ? 1 : (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
            transition_position += delta * direction;

            if ((direction < 0 && transition_position <= 0) || (direction > 0 && transition_position >= 1))
            {
                transition_position = MathHelper.Clamp(transition_position, 0, 1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the screen with the focus gets input.
        /// </summary>
        public virtual void HandleInput(InputState input)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Transitions the screen off and then removes it; with no transition-off time it goes at once.
        /// </summary>
        public void ExitScreen()
        {
            if (TransitionOffTime == TimeSpan.Zero)
                ScreenManager.RemoveScreen(this);
            else
                is_exiting = true;
        }

        #endregion
    }
}
