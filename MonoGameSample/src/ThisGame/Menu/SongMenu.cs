/*
 * Shows a fading-in menu of three songs and a close button, all placed in 800-wide layout
 * coordinates. Each Update converts touches into those coordinates. Touching a song stores its
 * note list in Songs.CurrentSong, and touching either a song or the X sets the flag exposed
 * through Kill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using MonoGameSample.ThisGame.Learn;

namespace MonoGameSample.ThisGame.Menu
{
    public class SongMenu
    {
        Rectangle xButtonBounds = new Rectangle( 624, 81, 68, 68 );
        float TransitionAlpha;

        bool kill;
        public bool Kill { get { return kill; } }

        List<MenuOption> Options;

        public List<string> SelectedSong;

        public SongMenu()
        {
            Options = new List<MenuOption>();

            String MenuText1 = "Itsy Bitsy Spider";
            // Centers the label on x = 400: a label 200 wide starts at 300.
            Options.Add(new MenuOption(MenuText1, new Vector2(400 - Graphics.OptionFont.MeasureString(MenuText1).X / 2, 150), Songs.ItsyBitsySpider));

            String MenuText2 = "Row Your Boat";
            Options.Add(new MenuOption(MenuText2, new Vector2(400 - Graphics.OptionFont.MeasureString(MenuText2).X / 2, 200), Songs.RowYourBoat));

            String MenuText3 = "Twinkle Little Star";
            Options.Add(new MenuOption(MenuText3,new Vector2(400 - Graphics.OptionFont.MeasureString(MenuText3).X / 2, 250), Songs.Twinkle));
        }

        public void Update(GameTime gametime)
        {
            // Rises by one per Update, so full opacity takes 255 updates; Draw divides by 255 to
            // get a multiplier from 0 to 1.
            if (TransitionAlpha < 255) TransitionAlpha++;

            TouchCollection TC = TouchPanel.GetState();
            for(int i=0; i<TC.Count; ++i)
            {
                // Removes the viewport offset, then undoes the width scaling, so the bounds below
                // are compared in layout units.
                var scaledPos = Vector2.Transform( TC[i].Position - ScreenManager.InputTranslate, ScreenManager.InputScale );

                if (xButtonBounds.Contains(scaledPos)) kill = true;

                foreach(MenuOption option in Options)
                {                    
                    if (option.Bounds.Contains(scaledPos))
                    {
                        // If several touches hit different options in one frame, the last one
                        // checked wins.
                        Songs.CurrentSong = option.TheSong;
                        
                        kill = true;
                    }
                }                
            }
        }

        public void Draw(SpriteBatch sbatch)
        {
            sbatch.Draw(Graphics.MenuBackground, Vector2.Zero, Color.White * (TransitionAlpha / 255));
            sbatch.Draw(Graphics.XButton, xButtonBounds, Color.White * (TransitionAlpha / 255));

            foreach (MenuOption option in Options)
                option.Draw(sbatch);
        }
    }
}
