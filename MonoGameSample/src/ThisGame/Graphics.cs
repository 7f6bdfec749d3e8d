/*
 * Loads every texture and font the piano and menu draw into static fields that other classes read
 * directly. PNG images are opened by path through TitleContainer and decoded with
 * Texture2D.FromStream, so they only need to exist as plain files. The three fonts go through the
 * ContentManager, so they must exist as built content under the root directory set in Game1. Load
 * must finish before MainPiano is constructed, because the key constructor reads texture widths
 * and heights.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using System.IO;

namespace MonoGameSample.ThisGame
{
    /// <summary>
    /// Every field stays null until Load runs, so drawing or building keys before then fails on a
    /// null texture.
    /// </summary>
    public static class Graphics
    {
        public static Texture2D Key;
        public static Texture2D BlackKey;
        public static Texture2D Key_pressed;
        public static Texture2D BlackKey_pressed;
        public static Texture2D sliderBar;
        public static Texture2D sliderBall;
        public static Texture2D key_overlay;
        public static Texture2D bottom_edge;

        public static SpriteFont KeyFont;
        public static SpriteFont BlackKeyFont;

        public static Texture2D BrainButton;

        public static Texture2D Background;
        public static Texture2D MenuBackground;
        public static SpriteFont OptionFont;

        public static Texture2D XButton;
        public static Texture2D RateButton;
        public static Texture2D AdFreeButton;

        /// <summary>
        /// Needs a live GraphicsDevice because each texture is created on it, which is why Game1
        /// calls it from LoadContent. Each stream is disposed as soon as its texture has been
        /// decoded.
        /// </summary>
        public static void Load(GraphicsDevice device, ContentManager Content)
        {
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/adfreebutton.png"))
            {
                AdFreeButton = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/background.png"))
            {
                Background = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/blackkey.png"))
            {
                BlackKey = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/blackkey_pressed.png"))
            {
                BlackKey_pressed = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/bottomedge.png"))
            {
                bottom_edge = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/brainbutton.png"))
            {
                BrainButton = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/key.png"))
            {
                Key = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/key_pressed.png"))
            {
                Key_pressed = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/MenuScreen.png"))
            {
                MenuBackground = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/rateButton.png"))
            {
                RateButton = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/slider.png"))
            {
                // The slider.png image becomes the draggable ball, while the bar gets no image of
                // its own.
                sliderBall = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/xButton.png"))
            {
                XButton = Texture2D.FromStream(device, titleStream);
            }
            using (Stream titleStream = TitleContainer.OpenStream("Content/Graphics/key_overlay.png"))
            {
                key_overlay = Texture2D.FromStream(device, titleStream);
            }

            // The bar reuses the black key texture, which Slider.Draw stretches to an 800 by 50
            // rectangle.
            sliderBar = BlackKey;

            // Font names are content asset names relative to Content.RootDirectory and are given
            // without a file extension.
            KeyFont = Content.Load<SpriteFont>("Fonts/KeyFont");
            BlackKeyFont = Content.Load<SpriteFont>("Fonts/BlackKeyFont");
            OptionFont = Content.Load<SpriteFont>("Fonts/OptionFont");
        }
    }
}
