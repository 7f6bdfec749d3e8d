using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace MonoGameSample
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        MonoGameSample.ThisGame.MainPiano thePiano;
        MonoGameSample.ThisGame.Menu.SongMenu songMenu;

        /// <summary>
        /// Bounds are in the layout coordinate space, the same space touches are mapped into with
        /// InputTranslate and InputScale.
        /// </summary>
        Rectangle SongMenuBounds = new Rectangle(680, 0, 120, 100);
        Rectangle RateButtonBounds = new Rectangle(700, 380, 100, 100);
        Rectangle AdFreeButtonBounds = new Rectangle(0, 380, 100, 100);


        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load content.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            ScreenManager.Device = GraphicsDevice;

            ThisGame.Sounds.Load(GraphicsDevice, Content);
            ThisGame.Graphics.Load(GraphicsDevice, Content);

            thePiano = new ThisGame.MainPiano();

            base.LoadContent();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            base.UnloadContent();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            ScreenManager.Device = GraphicsDevice;

            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                Exit();

            // While the song menu is open, the piano gets no update and menu touches never reach
            // the keys.
            if (songMenu == null)
            {
                // A song still in progress is driven by PlaySong, which handles key input itself;
                // free play with Update only starts once the song list is empty.
                if (!thePiano.SongComplete())
                {
                    thePiano.PlaySong(gameTime);
                }
                else
                {
                    thePiano.Update(gameTime);
                }

                TouchCollection TC = TouchPanel.GetState();
                for (int i = 0; i < TC.Count; i++)
                {
                    // Every finger on the screen is tested against the menu button.
                    Vector2 location = Vector2.Transform(TC[i].Position - ScreenManager.InputTranslate, ScreenManager.InputScale);
                    if (SongMenuBounds.Contains(location))
                    {
                        songMenu = new ThisGame.Menu.SongMenu();
                    }
                }
            }
            else
            {
                songMenu.Update(gameTime);
                // Closing the menu reloads the songs and builds a fresh piano, so key states,
                // highlights and the slider position all start over.
                if (songMenu.Kill)
                {
                    ThisGame.Learn.Songs.LoadSongs();
                    thePiano = new ThisGame.MainPiano();
                    // SetSong keeps the list it is given and PlaySong removes notes from it, so
                    // CurrentSong is consumed as the player presses keys.
                    thePiano.SetSong(ThisGame.Learn.Songs.CurrentSong);
                    songMenu = null;
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The red clear shows only where the background texture does not cover the screen.
            GraphicsDevice.Clear(Color.Red);

            // Immediate mode draws each sprite in call order, so later draws (black keys, slider,
            // menu) appear on top of earlier ones. The scale matrix maps the fixed layout
            // coordinates to the real screen.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null, ScreenManager.CreateScaleMatrix());

            spriteBatch.Draw(ThisGame.Graphics.Background, Vector2.Zero, Color.White);

            thePiano.Draw(spriteBatch);

            spriteBatch.Draw(ThisGame.Graphics.BrainButton, SongMenuBounds.Location.ToVector2(), Color.White);

            if (songMenu != null)
                songMenu.Draw(spriteBatch);

            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
