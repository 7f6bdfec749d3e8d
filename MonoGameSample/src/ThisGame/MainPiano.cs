/*
 * Builds and runs a scrolling on-screen keyboard of 36 white and 25 black keys, each playing its
 * sound when touched, plus a slider that pans the keyboard. Game1 calls PlaySong while a note list
 * remains, which highlights each expected note and waits for the player to touch it. Once the list
 * is empty, Game1 calls Update for free play, and Draw runs every frame after either one. The
 * slider ball's x is turned into PianoOffset, which every key adds to its stored location when
 * drawing and hit-testing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MonoGameSample.ThisGame
{
    /// <summary>
    /// Owns the key lists, the slider and the song queue; PianoOffset is the only thing that
    /// scrolls the keyboard.
    /// </summary>
    public class MainPiano
    {
        Slider slider;

        List<PianoKey> Keys;
        List<PianoKey> BlackKeys;
        Vector2 PianoOffset = Vector2.Zero;

        /// <summary>
        /// Milliseconds since the last correctly hit song note; PlaySong does nothing with the keys
        /// until this passes 250.
        /// </summary>
        private float keyTimer = 0;

        /// <summary>
        /// Note names such as "C0" or "F#2", compared with PianoKey.KeyString, where element 0 is
        /// the note currently expected. SetSong stores the caller's list reference, so PlaySong's
        /// removals empty that same list.
        /// </summary>
        List<string> CurrentSong = new List<string>();

        /// <summary>
        /// A null list and an empty one both count as finished, which makes Game1 switch from
        /// PlaySong to Update.
        /// </summary>
        public bool SongComplete()
        {
            if (CurrentSong == null)
                return true;

            if (CurrentSong.Count <= 0)
                return true;

            return false;
        }

        public void SetSong(List<string> Song)
        {
            CurrentSong = Song;
        }

        public MainPiano()
        {
            Keys = new List<PianoKey>();
            int octave = 0;
            int keysInOctave = 0;
            // One white key per 100 pixels makes the keyboard 3600 pixels wide. Key b takes
            // Sounds.WhiteKeys[b], so that list needs at least 36 entries.
            for (int b = 0; b < 36; b++)
            {
                char letter = 'C';

                // Each letter comes from the previous key: letters up to F advance by one, so C
                // gives D and F gives G, while G wraps to A. This yields the repeating sequence C
                // D E F G A B.
                if (b > 0)
                {
                    char previousLetter = Keys[b - 1].KeyLetter[0];
                    if (previousLetter <= 'F')
                    {
                        previousLetter++;
                        letter = previousLetter;
                    }
                    else
                    {
                        letter = 'A';
                    }
                }

                // Because keysInOctave resets every seven keys, keys 0 to 6 are octave 0 and keys 7
                // to 13 are octave 1, and so on up to octave 5 at keys 35. The octave number changes
                // at C, not at A.
                if (keysInOctave >= 7)
                {
                    octave++;
                    keysInOctave = 0;
                }

                // Every white key rests at y 150 with x = b * 100. For example, key 9 is E in
                // octave 1 at x 900. Passing true marks the key as white.
                Keys.Add(new PianoKey(new Vector2(b * 100, 150), Graphics.Key, Graphics.Key_pressed, Sounds.WhiteKeys[b], true, letter.ToString(), octave));
                keysInOctave++;
            }

            BlackKeys = new List<PianoKey>();

            // Black keys sit 70 pixels into a white key so they straddle the gap to the next one.
            // Each 700 pixel octave has five, after C, D, F, G and A, and none after E or B. This
            // constructor leaves the key's white flag false.
            BlackKeys.Add(new PianoKey(new Vector2(70, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[0], "C#",0));
            BlackKeys.Add(new PianoKey(new Vector2(170, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[1], "D#",0));
            BlackKeys.Add(new PianoKey(new Vector2(370, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[2], "F#",0));
            BlackKeys.Add(new PianoKey(new Vector2(470, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[3], "G#",0));
            BlackKeys.Add(new PianoKey(new Vector2(570, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[4], "A#",0));

            // The same pattern repeats 700 pixels further for each octave through octave 4. The
            // top white key, C5, has no black key after it, giving 25 in all to match
            // Sounds.BlackKeys.
            BlackKeys.Add(new PianoKey(new Vector2(770, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[5], "C#",1));
            BlackKeys.Add(new PianoKey(new Vector2(870, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[6], "D#",1));
            BlackKeys.Add(new PianoKey(new Vector2(1070, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[7], "F#",1));
            BlackKeys.Add(new PianoKey(new Vector2(1170, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[8], "G#",1));
            BlackKeys.Add(new PianoKey(new Vector2(1270, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[9], "A#",1));

            BlackKeys.Add(new PianoKey(new Vector2(1470, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[10], "C#",2));
            BlackKeys.Add(new PianoKey(new Vector2(1570, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[11], "D#",2));
            BlackKeys.Add(new PianoKey(new Vector2(1770, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[12], "F#",2));
            BlackKeys.Add(new PianoKey(new Vector2(1870, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[13], "G#",2));
            BlackKeys.Add(new PianoKey(new Vector2(1970, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[14], "A#",2));

            BlackKeys.Add(new PianoKey(new Vector2(2170, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[15], "C#",3));
            BlackKeys.Add(new PianoKey(new Vector2(2270, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[16], "D#",3));
            BlackKeys.Add(new PianoKey(new Vector2(2470, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[17], "F#",3));
            BlackKeys.Add(new PianoKey(new Vector2(2570, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[18], "G#",3));
            BlackKeys.Add(new PianoKey(new Vector2(2670, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[19], "A#",3));

            BlackKeys.Add(new PianoKey(new Vector2(2870, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[20], "C#",4));
            BlackKeys.Add(new PianoKey(new Vector2(2970, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[21], "D#",4));
            BlackKeys.Add(new PianoKey(new Vector2(3170, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[22], "F#",4));
            BlackKeys.Add(new PianoKey(new Vector2(3270, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[23], "G#",4));
            BlackKeys.Add(new PianoKey(new Vector2(3370, 150), Graphics.BlackKey, Graphics.BlackKey_pressed, Sounds.BlackKeys[24], "A#",4));

            slider = new Slider();
        }
        /// <summary>
        /// In free play the slider is polled first, so the offset computed next reflects this
        /// frame's drag. Black keys are tested before white keys, and each key reads the touch
        /// panel state itself.
        /// </summary>
        public void Update(GameTime gametime)
        {
            slider.CheckForInput();
            // The 3.75 factor maps the slider's 0 to 745 range onto about 0 to 2794 pixels of
            // scroll, close to the 2800 that brings the last white key to the right edge of an 800
            // pixel view. For example, a ball at x 200 gives an offset of -750, so the key stored
            // at x 800 is drawn at x 50.
            PianoOffset.X = -slider.sliderBallLocation.X * 3.75f;

            
            foreach (PianoKey PK in BlackKeys)
            {
                PK.CheckForInput(gametime, TouchPanel.GetState());
                PK.Update(gametime);

            }

            foreach (PianoKey PK in Keys)
            {
                PK.CheckForInput(gametime, TouchPanel.GetState());
                PK.Update(gametime);
            }

        }

        /// <summary>
        /// The offset is recomputed here, but the slider is not polled for touch, so during a song
        /// the view moves only through the 5 pixel nudges below. Keys are neither highlighted nor
        /// tested until more than 250 ms have passed since the last correct note. After that, black
        /// keys are scanned and then white keys, with the same steps for each.
        /// </summary>
        public void PlaySong(GameTime gametime)
        {
            PianoOffset.X = -slider.sliderBallLocation.X * 3.75f;
            keyTimer += (float)gametime.ElapsedGameTime.TotalMilliseconds;
            if (CurrentSong.Count > 0)
            {
                if (keyTimer > 250)
                {
                    foreach (PianoKey PK in BlackKeys)
                    {

                        // The queue can empty partway through the loop when the last note is hit,
                        // so it is checked again before element 0 is read.
                        if (CurrentSong.Count <= 0)
                        {
                            return;
                        }


                        // The expected key is highlighted. If it is drawn left of x 0 or right of
                        // x 700, the slider ball moves 5 pixels per frame toward it, and the new
                        // offset takes effect on the next call.
                        if (CurrentSong[0] == PK.KeyString)
                        {
                            PK.Highlighted = true;
                            if (PK.Position(PianoOffset).X < 0)
                                slider.sliderBallLocation.X -= 5;
                            if (PK.Position(PianoOffset).X > 700)
                                slider.sliderBallLocation.X += 5;
                        }

                        PK.CheckForInput(gametime, TouchPanel.GetState());
                        PK.Update(gametime);
                        // Only a touch on the expected key advances the song. Touching any other
                        // key still plays its sound through Update but changes nothing else.
                        if (PK.Touched)
                        {
                            if (CurrentSong[0] == PK.KeyString)
                            {

                                // A hit removes the note, clears the highlight and restarts the
                                // 250 ms wait. The break leaves only the black key scan, so the
                                // white key scan below still runs in the same frame and may
                                // highlight the next note.
                                CurrentSong.RemoveAt(0);
                                PK.Highlighted = false;
                                keyTimer = 0;

                                if (CurrentSong.Count <= 0)
                                    return;

                                break;
                            }
                        }
                    }

                    foreach (PianoKey PK in Keys)
                    {
                        if (CurrentSong.Count <= 0)
                        {
                            return;
                        }

                        if (CurrentSong[0] == PK.KeyString)
                        {
                            PK.Highlighted = true;
                            if (PK.Position(PianoOffset).X < 0)
                                slider.sliderBallLocation.X -= 5;
                            if (PK.Position(PianoOffset).X > 700)
                                slider.sliderBallLocation.X += 5;
                        }


                        PK.CheckForInput(gametime, TouchPanel.GetState());
                        PK.Update(gametime);

                        if (PK.Touched)
                        {
                            if (CurrentSong[0] == PK.KeyString)
                            {

                                CurrentSong.RemoveAt(0);
                                PK.Highlighted = false;
                                keyTimer = 0;
                                // Returning leaves the song empty, so SongComplete turns true and
                                // Game1 calls Update from the next frame on.
                                if (CurrentSong.Count <= 0)
                                    return;

                                break;
                            }
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Draw order sets the layering: the dark strip first, then white keys and their overlays.
        /// Black keys come next so they cover the white keys they straddle, and the slider is drawn
        /// last.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            // The black key texture tinted black fills an 800 by 50 band at y 150, the same band
            // where the keys' tops begin.
            spriteBatch.Draw(Graphics.BlackKey, new Rectangle(0, 150, 800, 50), Color.Black);
            foreach (PianoKey PK in Keys)
            {
                PK.Draw(spriteBatch, PianoOffset);
            }
            foreach (PianoKey PK in Keys)
            {
                PK.Draw_Key_Overlay(spriteBatch, PianoOffset);
            }
            foreach (PianoKey PK in BlackKeys)
            {
                PK.Draw(spriteBatch, PianoOffset);
            }
            slider.Draw(spriteBatch);
        }
    }


    /// <summary>
    /// A key's stored location is in keyboard space, and the scroll offset is added only when
    /// drawing. Pressing a key lowers it 5 pixels and starts its sound once, and releasing it
    /// restores both.
    /// </summary>
    public class PianoKey
    {
        Vector2 Location;
        SoundEffect Sound;
        Texture2D Key;
        Texture2D KeyPressed;

        /// <summary>
        /// Hit area in screen space. The constructor fills it without an offset, and Draw replaces
        /// it each frame with the offset applied, so touch tests use where the key was last drawn.
        /// </summary>
        Rectangle Bounds;

        bool highlighted;
        public bool Highlighted
        {
            get { return highlighted; }
            set { highlighted = value; }
        }

        public Rectangle KeyBounds { get { return Bounds; } }
        bool isTouched;
        public bool Touched { get { return isTouched; } }

        bool isWhite;
        /// <summary>
        /// Set once the sound has started for the current press and cleared by ResetKey, so holding
        /// a key does not repeat the sound.
        /// </summary>
        bool hasPlayed;

        string keyLetter;
        public string KeyLetter { get { return keyLetter; } }

        int octave;
        public int Octave { get { return octave; } }

        /// <summary>
        /// Note name matched against song entries; for example, letter "F#" with octave 2 gives
        /// "F#2".
        /// </summary>
        public string KeyString
        {
            get
            {
                return keyLetter + octave.ToString();
            }
        }

        public PianoKey(Vector2 Location, Texture2D Key, Texture2D KeyPressed, SoundEffect Sound, bool isWhite, string keyLetter, int octave)
        {
            this.Location = Location;
            this.Sound = Sound;
            this.Key = Key;
            this.KeyPressed = KeyPressed;
            this.isWhite = isWhite;
            this.keyLetter = keyLetter;
            this.octave = octave;
            Bounds = new Rectangle((int)Location.X, (int)Location.Y, Key.Width, Key.Height);
        }

        /// <summary>
        /// This constructor never assigns isWhite, so it stays false and Draw treats the key as
        /// black.
        /// </summary>
        public PianoKey(Vector2 Location, Texture2D Key, Texture2D KeyPressed, SoundEffect Sound, string keyLetter, int octave)
        {
            this.Location = Location;
            this.Sound = Sound;
            this.Key = Key;
            this.KeyPressed = KeyPressed;
            this.keyLetter = keyLetter;
            this.octave = octave;
            Bounds = new Rectangle((int)Location.X, (int)Location.Y, Key.Width, Key.Height);
        }


        /// <summary>
        /// A touch inside Bounds marks the key pressed and returns at once. A touch outside, or no
        /// touch at all, releases the key and lets its sound play again on the next press.
        /// </summary>
        public void CheckForInput(GameTime gametime, TouchCollection TC)
        {
            if (TC.Count <= 0)
            {
                ResetKey();
            }
            
            for (int i = 0; i < TC.Count; i++)
            {
                // The same translate-then-scale step used by Game1 and Slider turns a raw touch
                // position into the coordinates Bounds is stored in.
                Vector2 touch = Vector2.Transform(TC[0].Position - ScreenManager.InputTranslate, ScreenManager.InputScale);
                
                if (this.Bounds.Contains((int)touch.X, (int)touch.Y))
                {
                    isTouched = true;
                    // A pressed key is shown 5 pixels below its resting y of 150.
                    Location.Y = 155;
                    return;
                }
                else
                {
                    ResetKey();
                }
            }
        }

        void ResetKey()
        {
            Location.Y = 150;
            isTouched = false;
            hasPlayed = false;
        }

        /// <summary>
        /// Plays the sound at most once per press. If Play throws, hasPlayed is still set so the
        /// sound is not retried every frame.
        /// </summary>
        public void Update(GameTime gametime)
        {
            if (isTouched && !hasPlayed)
            {
                try
                {
                    Sound.Play();
                    hasPlayed = true;
                }
                catch 
                {
                    hasPlayed = true;
                }
            }
        }

        public bool Intersects(Rectangle Bounds)
        {
            if (this.Bounds.Intersects(Bounds))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Screen position for a given scroll offset; PlaySong uses it to tell whether the expected
        /// key is inside the view.
        /// </summary>
        public Vector2 Position(Vector2 offset)
        {
            return this.Location + offset;
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 offset)
        {
            Vector2 Location = offset + this.Location;

            Color color = Color.White;
            if (highlighted)
                color = Color.LimeGreen;
            
            // A white key's hit area starts one black-key texture height below its top, so its top
            // band does not register on the white key. A black key's hit area is its whole
            // texture.
            if(isWhite)
                Bounds = new Rectangle((int)Location.X, (int)Location.Y + Graphics.BlackKey.Height, Key.Width, Key.Height - Graphics.BlackKey.Height);
            else
                Bounds = new Rectangle((int)Location.X, (int)Location.Y, Key.Width, Key.Height);

            // The bottom edge is placed from the fixed top of 150 rather than the key's current y,
            // so it does not drop with a pressed key.
            if (isWhite)
                spriteBatch.Draw(Graphics.bottom_edge, new Vector2(Location.X, 150+ Key.Bounds.Height - 25), Color.White);

            if (!isTouched)
            {
                spriteBatch.Draw(Key, Location, color);
            }
            else
            {
                spriteBatch.Draw(KeyPressed, Location, color);
            }

            if (isWhite)
            {
                // White keys are labelled with letter and octave, such as "A2". Black keys show
                // only their letter, drawn in the key's tint, so a highlighted black key gets
                // green text.
                spriteBatch.DrawString(Graphics.KeyFont, keyLetter + octave.ToString(), new Vector2(Location.X + 20, Location.Y + 160), Color.Black);
            }
            else
            {
                spriteBatch.DrawString(Graphics.BlackKeyFont, keyLetter, new Vector2(Location.X + 10, Location.Y + 60), color);
            }
        }

        public void Draw_Key_Overlay(SpriteBatch spriteBatch, Vector2 offset)
        {
            Vector2 Location = offset + this.Location;

            // The overlay is hidden while the key is pressed and, like the bottom edge, is drawn
            // at y 150 whatever the key's press state.
            if(!isTouched)
                spriteBatch.Draw(Graphics.key_overlay, new Vector2(Location.X, 150), Color.White);
        }
    }


    /// <summary>
    /// Horizontal bar above the keyboard whose ball x MainPiano reads to scroll the keys. Only the
    /// first touch can move it, and only its x ever changes.
    /// </summary>
    public class Slider
    {
        readonly Rectangle Bounds;
        public Vector2 sliderBallLocation;

        public Slider()
        {
            // Bounds Set To Be OverLaps with Bounds of The Slider Bar Sprite
            Bounds = new Rectangle(0, 100, 745, 50);

            //Initialize The Positional Location of The Slider Ball to Bounds Location
            sliderBallLocation = new Vector2(Bounds.X, Bounds.Y);

            // Enables tap, double tap and horizontal drag gestures on the touch panel, though
            // CheckForInput reads raw touch state instead of gestures.
            Microsoft.Xna.Framework.Input.Touch.TouchPanel.EnabledGestures = GestureType.Tap | GestureType.DoubleTap | GestureType.HorizontalDrag;
        }

        /// <summary>
        /// The ball jumps to the touch's x whenever the first touch falls inside Bounds. Because
        /// Rectangle.Contains excludes the right edge, x stays between 0 and just under 745.
        /// </summary>
        public void CheckForInput()
        {
            TouchCollection TC = TouchPanel.GetState();

            if (TC.Count > 0)
            {
                // Handle Screen Scale
                Vector2 location = Vector2.Transform(TC[0].Position - ScreenManager.InputTranslate, ScreenManager.InputScale);

                // Check To See if The Touch is Inside The Slider Bounds
                if (Bounds.Contains(location))
                {
                    sliderBallLocation.X = location.X;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The bar is drawn 800 wide although Bounds is only 745, and the ball is drawn with
            // its top-left corner at sliderBallLocation.
            spriteBatch.Draw(Graphics.sliderBar, new Rectangle(0, 100, 800, 50), Color.White);
            spriteBatch.Draw(Graphics.sliderBall, sliderBallLocation, Color.White);
        }
    }



}
