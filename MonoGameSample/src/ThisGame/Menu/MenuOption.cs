/*
 * Holds one menu entry: a text label drawn in OptionFont at a fixed position, together with the
 * song list it stands for, which callers read through TheSong. Bounds gives the rectangle that the
 * drawn text covers.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace MonoGameSample.ThisGame.Menu
{
    class MenuOption
    {
        string Text;
        Vector2 position;

        List<string> thesong;
        public List<string> TheSong { get { return thesong; } }

        public MenuOption(string text, Vector2 position, List<string> TheSong)
        {
            Text = text;
            this.position = position;
            thesong = TheSong;
        }

        /// <summary>
        /// Computed on every read by measuring the text with OptionFont, so Graphics.Load must have
        /// run first.
        /// </summary>
        public Rectangle Bounds
        {
            get { return new Rectangle((int)position.X, (int)position.Y, (int)Graphics.OptionFont.MeasureString(Text).X, (int)Graphics.OptionFont.MeasureString(Text).Y); }
        }

        public void Draw(SpriteBatch sbatch)
        {
            sbatch.DrawString(Graphics.OptionFont, Text, position, Color.White);
        }
    }
}
