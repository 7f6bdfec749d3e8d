/*
 * Converts between a layout 800 units wide and the real viewport. Device must be assigned before
 * any member is read, since each one reads its Viewport.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGameSample
{
    static public class ScreenManager
    {
        static public GraphicsDevice Device;

        static public Matrix InputScale { get { return Matrix.Invert(CreateScaleMatrix()); } }
        static public Vector2 InputTranslate
        {
            get
            {
                var vp = Device.Viewport;
                return new Vector2(vp.X, vp.Y);
            }
        }

        static public Matrix CreateScaleMatrix()
        {
            var vp = Device.Viewport;
            // Width alone scales both axes: a viewport 1600 wide gives a scale of 2.
            return Matrix.CreateScale(vp.Width / 800.0f, vp.Width / 800.0f, 1);
        }
    }
}
