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

        private ScreenManager screenManager;
        private ScreenState screenState = ScreenState.TransitionOn;
        private TimeSpan transitionOnTime = TimeSpan.Zero;
        private TimeSpan transitionOffTime = TimeSpan.Zero;
        // 1 is fully off, 0 fully on.
        private float transitionPosition = 1;
        private bool isPopup;
        private bool isExiting;
        private bool otherScreenHasFocus;

        #endregion

        #region Properties

        public ScreenManager ScreenManager
        {
            get { return screenManager; }
            internal set { screenManager = value; }
        }

        public ScreenState ScreenState
        {
            get { return screenState; }
        }

        /// <summary>
        /// Set once ExitScreen has run: the screen transitions off and then removes itself.
        /// </summary>
        public bool IsExiting
        {
            get { return isExiting; }
            internal set { isExiting = value; }
        }

        public TimeSpan TransitionOnTime
        {
            get { return transitionOnTime; }
            protected set { transitionOnTime = value; }
        }

        public TimeSpan TransitionOffTime
        {
            get { return transitionOffTime; }
            protected set { transitionOffTime = value; }
        }

        public float TransitionPosition
        {
            get { return transitionPosition; }
        }

        /// <summary>
        /// 255 when fully on, 0 when fully off.
        /// </summary>
        public byte TransitionAlpha
        {
            get { return (byte)(255 - transitionPosition * 255); }
        }

        /// <summary>
        /// A popup does not make the screens below it transition off.
        /// </summary>
        public bool IsPopup
        {
            get { return isPopup; }
            protected set { isPopup = value; }
        }

        /// <summary>
        /// True while the screen has the focus and is on or coming on.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return !otherScreenHasFocus &&
                       (screenState == ScreenState.TransitionOn || screenState == ScreenState.Active);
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
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (isExiting)
            {
                screenState = ScreenState.TransitionOff;
                if (!UpdateTransition(gameTime, transitionOffTime, 1))
                    ScreenManager.RemoveScreen(this);
            }
            else if (coveredByOtherScreen)
            {
                screenState = UpdateTransition(gameTime, transitionOffTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            }
            else
            {
                screenState = UpdateTransition(gameTime, transitionOnTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;
            }
        }

        /// <summary>
        /// Moves the transition position toward its end; false once it is there.
        /// </summary>
        private bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float delta = (time == TimeSpan.Zero) ? 1 : (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
            transitionPosition += delta * direction;

            if ((direction < 0 && transitionPosition <= 0) || (direction > 0 && transitionPosition >= 1))
            {
                transitionPosition = MathHelper.Clamp(transitionPosition, 0, 1);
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
                isExiting = true;
        }

        #endregion
    }
}
