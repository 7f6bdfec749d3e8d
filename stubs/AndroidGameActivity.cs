// Stand-in for MonoGame's Android activity, Microsoft.Xna.Framework.AndroidGameActivity. On
// Android the engine hands the screen's touches and the Back key to the game; DesktopGL does
// neither, so from the moment the content view is set this stand-in is the device's touch screen
// and Back key as well: the left mouse button held over the window is one finger, fed to
// TouchPanel, and Escape is the Back button of an SDL virtual game controller.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Android.Views;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
        public override void SetContentView(View view)
        {
            base.SetContentView(view);
            var game = (Game)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            game.Components.Add(new Device(game, this));
        }

        /// <summary>Runs on the game's thread, which is the activity's UI thread.</summary>
        class Device : GameComponent
        {
            const int JoystickTypeGameController = 1;
            const int ButtonBack = 4;

            static readonly MethodInfo AddTouchEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static,
                new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });

            readonly AndroidGameActivity activity;
            readonly IntPtr controller;
            bool fingerDown;

            public Device(Game game, AndroidGameActivity activity) : base(game)
            {
                this.activity = activity;
                game.IsMouseVisible = true;
                controller = SDL_JoystickOpen(SDL_JoystickAttachVirtual(JoystickTypeGameController, 0, ButtonBack + 1, 0));
            }

            public override void Update(GameTime gameTime)
            {
                activity.RunPosted();

                var mouse = Mouse.GetState();
                bool held = mouse.LeftButton == ButtonState.Pressed
                    && new Rectangle(Point.Zero, Game.Window.ClientBounds.Size).Contains(mouse.Position);
                if (held || fingerDown)
                {
                    var state = !held ? TouchLocationState.Released : fingerDown ? TouchLocationState.Moved : TouchLocationState.Pressed;
                    AddTouchEvent.Invoke(null, new object[] { 0, state, mouse.Position.ToVector2() });
                }
                fingerDown = held;

                SDL_JoystickSetVirtualButton(controller, ButtonBack, (byte)(Keyboard.GetState().IsKeyDown(Keys.Escape) ? 1 : 0));
            }

            [DllImport("libSDL2-2.0.so.0")]
            static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

            [DllImport("libSDL2-2.0.so.0")]
            static extern IntPtr SDL_JoystickOpen(int deviceIndex);

            [DllImport("libSDL2-2.0.so.0")]
            static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        }
    }
}
