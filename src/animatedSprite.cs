using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Groupwork_window_ratio
{
    //a sprite sheet cut into rows x columns frames that are shown one after another, used for the water
    public class animatedSprite
    {
        Texture2D texture;
        int rows, columns;
        int currentFrame = 0;

        public animatedSprite(Texture2D texture, int rows, int columns)
        {
            this.texture = texture;
            this.rows = rows;
            this.columns = columns;
        }

        //moves on one frame each update and wraps round to the first frame after the last
        public void Update(GameTime gameTime)
        {
            currentFrame = (currentFrame + 1) % (rows * columns);
        }

        //draws the current frame at its own size with its top left corner at location
        public void Draw(SpriteBatch spriteBatch, Vector2 location)
        {
            int width = texture.Width / columns;
            int height = texture.Height / rows;
            Rectangle source = new Rectangle(width * (currentFrame % columns), height * (currentFrame / columns), width, height);
            Rectangle destination = new Rectangle((int)location.X, (int)location.Y, width, height);
            spriteBatch.Draw(texture, destination, source, Color.White);
        }
    }
}
