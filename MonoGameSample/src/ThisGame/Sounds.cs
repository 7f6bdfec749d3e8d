/*
 * Loads the key sounds into two static lists at startup: files 1 to 36 for white keys and b1 to
 * b25 for black keys. File n lands at index n-1, which is the index MainPiano uses.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using System.IO;

namespace MonoGameSample.ThisGame
{
    public static class Sounds
    {
        public static void Load(GraphicsDevice device, ContentManager Content)
        {
            // Load appends without clearing either list, so the first loaded set always stays at
            // indices 0 to 35 and 0 to 24.
            for (int i = 1; i <= 36; i++)
            {
                using (Stream titleStream = TitleContainer.OpenStream("Content/Sounds/" + i.ToString() + ".wav"))
                {
                    WhiteKeys.Add(SoundEffect.FromStream(titleStream));
                }
            }
            for (int i = 1; i <= 25; i++)
            {
                using (Stream titleStream = TitleContainer.OpenStream("Content/Sounds/b/b" + i.ToString() + ".wav"))
                {
                    BlackKeys.Add(SoundEffect.FromStream(titleStream));
                }
            }
        }

        public static List<SoundEffect> WhiteKeys = new List<SoundEffect>();
        public static List<SoundEffect> BlackKeys = new List<SoundEffect>();
    }
}
