/*
 * Sets up the game window and hands all per-frame work to a ScreenManager component, which
 * receives Update and Draw through the base calls. LoadContent loads the shared Data assets before
 * it adds the background and main menu screens, so those screens can use the assets from their
 * first frame. A frame counter counts Update calls for other code to read.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Box2DX.Common;

namespace MindBender
{
    public class GameDriver : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;
        uint frame_count;

        public GameDriver()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
        }

        protected override void Initialize()
        {
            graphics.PreferredBackBufferWidth = Constants.MW_SCREEN_WIDTH;
            graphics.PreferredBackBufferHeight = Constants.MW_SCREEN_HEIGHT;
            graphics.IsFullScreen = true;
            graphics.ApplyChanges();

            frame_count = 0;
            base.Initialize();
        }

        protected override void LoadContent()
        {
            Data.Initialize(Content);
            screenManager.AddScreen(new BackgroundScreen());
            screenManager.AddScreen(new MainMenuScreen());
        }

        protected override void UnloadContent() { }

        protected override void Update(GameTime gameTime)
        {
            // The uint counter wraps back to zero after about 4.29 billion updates in the default
            // unchecked context.
            frame_count++;
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // Clearing before base.Draw gives the screens a black background to draw over.
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }

        public uint FrameCount { get { return frame_count; } }
    }
}
