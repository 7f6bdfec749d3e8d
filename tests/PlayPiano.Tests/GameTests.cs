/*
 * Runs Game1 directly, frame by frame on the test thread, feeding touches into TouchPanel and
 * reading private state by reflection, to check content loading, input scaling, free play, panning
 * with the slider, the song menu and guided play. Touch points are in the 800 by 480 layout; at
 * start a screen x of 50 falls on C0 and 150 on D0, as guided play shows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using MonoGameSample;
using MonoGameSample.ThisGame;
using MonoGameSample.ThisGame.Learn;
using Xunit;
using static PlayPiano.Tests.Harness;

namespace PlayPiano.Tests
{
    public class GameTests
    {
        /// <summary>The colour at a layout point of the game's next picture, drawn into a texture.</summary>
        static Color Pixel(Game1 game, int x, int y)
        {
            // An 800 by 480 target makes pixel coordinates layout points whatever the window's
            // size; Draw is protected, hence reflection.
            using var target = new RenderTarget2D(game.GraphicsDevice, 800, 480);
            game.GraphicsDevice.SetRenderTarget(target);
            typeof(Game1).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, new object[] { new GameTime() });
            // The target is unbound before its data is read, and drawing returns to the back
            // buffer.
            game.GraphicsDevice.SetRenderTarget(null);
            return At(target, x, y);
        }

        static Color At(Texture2D texture, int x, int y)
        {
            var pixel = new Color[1];
            texture.GetData(0, new Rectangle(x, y, 1, 1), pixel, 0, 1);
            return pixel[0];
        }

        [Fact]
        public void FirstFrameLoadsContentAndBuildsThePiano()
        {
            using var game = StartGame();

            // After one frame every public static field of Graphics holds loaded content.
            Assert.All(typeof(Graphics).GetFields(), field => Assert.NotNull(field.GetValue(null)));
            // Five octaves plus a closing C give 36 white keys; five octaves of five sharps give
            // 25 black ones.
            Assert.Equal(36, Sounds.WhiteKeys.Count);
            Assert.Equal(25, Sounds.BlackKeys.Count);
            // Letter i % 7 and octave i / 7: index 2 is "E0", index 35 is "C5".
            var labels = Enumerable.Range(0, 36).Select(i => "CDEFGAB"[i % 7].ToString() + i / 7);
            Assert.Equal(labels, WhiteKeys(game).Select(key => key.KeyString));
            Assert.Equal(Enumerable.Range(0, 5).SelectMany(octave => new[] { "C#", "D#", "F#", "G#", "A#" }.Select(sharp => sharp + octave)),
                BlackKeys(game).Select(key => key.KeyString));
        }

        [Fact]
        public void TouchesMapBackIntoTheLayoutByTheWindowsWidth()
        {
            using var game = StartGame();
            // A viewport twice the layout's size must give scale 2, and screen x 1600 must map
            // back to layout x 800.
            game.GraphicsDevice.Viewport = new Viewport(0, 0, 1600, 960);

            Assert.Equal(2, ScreenManager.CreateScaleMatrix().M11);
            Assert.Equal(2, ScreenManager.CreateScaleMatrix().M22);
            Assert.Equal(800, Vector2.Transform(new Vector2(1600, 0) - ScreenManager.InputTranslate, ScreenManager.InputScale).X);
        }

        [Fact]
        public void FreePlayPressesTheTouchedKeyAndPlaysItsSoundOncePerPress()
        {
            using var game = StartGame();
            // Index 2 is E0, which x 250 hits.
            var e0 = WhiteKeys(game)[2];

            Touch(game, TouchLocationState.Pressed, 250, 400);
            Assert.True(e0.Touched);
            // A pressed key drops from y 150 to 155 and rises again on release.
            Assert.Equal(155, e0.Position(Vector2.Zero).Y);
            var played = Playing(Sounds.WhiteKeys[2]);
            Assert.Single(played);

            Touch(game, TouchLocationState.Moved, 250, 400);
            // A Moved touch adds no playing instance: one sound per press.
            Assert.Empty(Playing(Sounds.WhiteKeys[2]).Except(played));

            Touch(game, TouchLocationState.Released, 250, 400);
            Assert.False(e0.Touched);
            Assert.Equal(150, e0.Position(Vector2.Zero).Y);

            // A press's sound goes back to the pool once it ends, and the next press plays it again.
            Thread.Sleep(300);
            // The frame after the sound ends lets the pool take its instance back, so the next
            // press reuses the same one.
            Frames(game);
            Touch(game, TouchLocationState.Pressed, 250, 400);
            Assert.Equal(played, Playing(Sounds.WhiteKeys[2]));
            Touch(game, TouchLocationState.Released, 250, 400);

            // The upper part of the keyboard belongs to the black keys; the background above the slider to none.
            Touch(game, TouchLocationState.Pressed, 100, 200);
            // At y 200 the touch between C0 and D0 goes to C#0 alone.
            Assert.Equal(new[] { "C#0" }, WhiteKeys(game).Concat(BlackKeys(game)).Where(key => key.Touched).Select(key => key.KeyString));
            Touch(game, TouchLocationState.Released, 100, 200);
            Touch(game, TouchLocationState.Pressed, 300, 50);
            Assert.DoesNotContain(WhiteKeys(game).Concat(BlackKeys(game)), key => key.Touched);
        }

        [Fact]
        public void TheSliderPansTheKeyboard()
        {
            using var game = StartGame();

            // Tapping the slider at x 400 pans the keyboard 1500 to the left.
            Tap(game, 400, 125);
            Assert.Equal(400, Slider(game).sliderBallLocation.X);
            Assert.Equal(-1500, ((Vector2)Field(Piano(game), "PianoOffset")).X);

            Touch(game, TouchLocationState.Pressed, 50, 400);
            // x 50, which hits C0 unpanned, now hits D2.
            Assert.Equal("D2", WhiteKeys(game).Single(key => key.Touched).KeyString);
        }

        [Fact]
        public void TheSongMenuClosesWithXOrStartsTheTouchedSong()
        {
            using var game = StartGame();

            // This tap opens the song menu; the one at 650, 110 closes it with no song chosen.
            Tap(game, 690, 50);
            Assert.NotNull(Field(game, "songMenu"));
            // The menu fades in over 255 updates.
            Assert.NotEqual(At(Graphics.MenuBackground, 400, 400), Pixel(game, 400, 400));
            Frames(game, 255);
            // After 255 frames the menu is fully opaque.
            Assert.Equal(At(Graphics.MenuBackground, 400, 400), Pixel(game, 400, 400));
            Tap(game, 650, 110);
            Assert.Null(Field(game, "songMenu"));
            Assert.True(Piano(game).SongComplete());

            // A second finger opens the menu while the first rests on a key.
            Touch(game, TouchLocationState.Pressed, 250, 400);
            // Finger 1 opens the menu while finger 0 is still down.
            Touch(game, TouchLocationState.Pressed, 750, 50, finger: 1);
            Assert.NotNull(Field(game, "songMenu"));
            Touch(game, TouchLocationState.Released, 250, 400);
            Touch(game, TouchLocationState.Released, 750, 50, finger: 1);
            Tap(game, 400, 215);
            Assert.Null(Field(game, "songMenu"));
            Assert.Equal(27, ((List<string>)Field(Piano(game), "CurrentSong")).Count);
            // The piano holds the very list in Songs.CurrentSong, so taking notes shrinks that
            // shared list.
            Assert.Same(Songs.CurrentSong, Field(Piano(game), "CurrentSong"));
        }

        [Fact]
        public void GuidedPlayLightsScrollsToAndTakesEachNoteInTurn()
        {
            using var game = StartGame();
            var song = new List<string> { "C0", "C0", "C3" };
            // The piano removes each note it takes from this list, which is how the test sees
            // progress.
            Piano(game).SetSong(song);
            var keys = WhiteKeys(game);

            Frames(game, 20);
            Assert.True(keys[0].Highlighted);
            // D0 is not the lit note, so nothing is taken.
            Tap(game, 150, 400);
            Assert.Equal(3, song.Count);
            Tap(game, 50, 400);
            // Of two quick taps on C0 only the first takes a note; the second C0 is taken once 20
            // more frames have passed.
            Tap(game, 50, 400);
            Assert.Equal(2, song.Count);
            Frames(game, 20);
            Tap(game, 50, 400);
            Assert.Equal(new[] { "C3" }, song);

            var offset = () => (Vector2)Field(Piano(game), "PianoOffset");
            // Keys[21] is C3; up to 300 frames let the piano scroll it into view left of x 700.
            for (int frame = 0; frame < 300 && keys[21].Position(offset()).X > 700; frame++)
                Frames(game);
            Assert.True(keys[21].Highlighted);
            Tap(game, keys[21].Position(offset()).X + 50, 400);
            Assert.True(Piano(game).SongComplete());

            // After the song, the slider still pans by touch.
            Tap(game, 100, 125);
            Assert.Equal(100, Slider(game).sliderBallLocation.X);
        }
    }
}
