/*
 * Builds and draws the playfield for an AreaGame. LoadContent sets up a three-layer sky panorama
 * and four wall rectangles on the playable edges, each given the Wall physics property. It also
 * fills eight border-line textures that form an inner and an outer frame. Update advances the
 * shared lights and electric shader effects only while the game is neither paused nor over. Draw
 * renders the panorama into render target 0, then draws that texture to the screen through the
 * lights effect.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using QuareMex;
using QuareMex.Component;
using QuareMex.Input;
using QuareMex.Input.GamePad;
using QuareMex.Model;
using QuareMex.PixelShader.Effects;
using QuareMex.Support;

using Atom.Common;

#endregion

namespace Atom.Components.ComponentGame
{
    public class Grid : GameComponentBaseNew
    {
        #region Fields

        public Panorama panorama;

        /// <summary>
        /// Indices 0 to 3 trace the playable edges (top, right, bottom, left); indices 4 to 7 trace
        /// the same edges pushed outward by add.
        /// </summary>
        public InfoTexture[] Bordi;

        private AreaGame AreaGame;

        #endregion

        #region Constructor And Dispose

        public Grid(Game game, AreaGame area)
            : base(game)
        {
            AreaGame = area;
        }

        protected override void LoadContent()
        {
            panorama = new Panorama();

            // The three sky layers differ only in texture and in the last Vector2 (0.9, 0.7 and
            // 0.5), and they are drawn in the order they are added to PanoramaItems.
            PanoramaItem sky01 = new PanoramaItem("TEX\\BACKGROUND2\\SKY01",
                          new Vector2(71f, 71f),
                          new Vector2(-170f, 90f),
                          6,
                          3,
                          new Vector2(0.9f, 0.9f),
                          false,
                          false);

            PanoramaItem sky02 = new PanoramaItem("TEX\\BACKGROUND2\\SKY02",
                          new Vector2(71f, 71f),
                          new Vector2(-170f, 90f),
                          6,
                          3,
                          new Vector2(0.7f, 0.7f),
                          false,
                          false);

            PanoramaItem sky03 = new PanoramaItem("TEX\\BACKGROUND2\\SKY03",
                          new Vector2(71f, 71f),
                          new Vector2(-170f, 90f),
                          6,
                          3,
                          new Vector2(0.5f, 0.5f),
                          false,
                          false);

            panorama.PanoramaItems.Add(sky01);
            panorama.PanoramaItems.Add(sky02);
            panorama.PanoramaItems.Add(sky03);

            // Horizontal walls span the area width and vertical walls span its height, each 1 unit
            // thick, placed on the playable edge positions.
            ModelBaseRectangleNew top = new ModelBaseRectangleNew(AreaGame.TopPlayable, AreaGame.Width, 1f, true, true);
            ModelBaseRectangleNew bottom = new ModelBaseRectangleNew(AreaGame.BottomPlayable, AreaGame.Width, 1f, true, true);
            ModelBaseRectangleNew right = new ModelBaseRectangleNew(AreaGame.RightPlayable, 1f, AreaGame.Height, true, true);
            ModelBaseRectangleNew left = new ModelBaseRectangleNew(AreaGame.LeftPlayable, 1f, AreaGame.Height, true, true);

            // PhysicsDefinition must already be a registered service; every wall body gets the
            // Wall property.
            PhysicsDefinition def = ServiceManager.Mng.GetService<PhysicsDefinition>();
            def.SetPhysicsProperty(top.Body, PhysicsDefinition.Wall);
            def.SetPhysicsProperty(bottom.Body, PhysicsDefinition.Wall);
            def.SetPhysicsProperty(right.Body, PhysicsDefinition.Wall);
            def.SetPhysicsProperty(left.Body, PhysicsDefinition.Wall);


            ListModels.Add(top);
            ListModels.Add(bottom);
            ListModels.Add(right);
            ListModels.Add(left);

            Bordi = new InfoTexture[8];

            // thickness is the line width, addRectEx lengthens the horizontal lines, and add is
            // the gap between the inner and outer frames.
            String borderlinetex = "tex\\Grid\\borderLine";
            float thickness = 0.5f;
            float addRectEx = 0.5f;
            float add = 1.5f;

            Bordi[0] = new InfoTexture(borderlinetex, null, null, AreaGame.GetPlayableWidth() + addRectEx, thickness, AreaGame.TopPlayable);//top
            Bordi[1] = new InfoTexture(borderlinetex, null, null, thickness, AreaGame.GetPlayableHeight(), AreaGame.RightPlayable);//Right
            Bordi[2] = new InfoTexture(borderlinetex, null, null, AreaGame.GetPlayableWidth() + addRectEx, thickness, AreaGame.BottomPlayable);//Down
            Bordi[3] = new InfoTexture(borderlinetex, null, null, thickness, AreaGame.GetPlayableHeight(), AreaGame.LeftPlayable);//Left

            // Example: with a playable width W the inner top line is W + 0.5 long, and this outer
            // top line is W + 1.5 * 2 + 0.5 = W + 3.5 long at TopPlayable.Y + 1.5. Its X is 0.
            Bordi[4] = new InfoTexture(borderlinetex, null, null, AreaGame.GetPlayableWidth() + add * 2 + addRectEx, thickness, new Vector2(0, AreaGame.TopPlayable.Y + add));//top
            Bordi[5] = new InfoTexture(borderlinetex, null, null, thickness, AreaGame.GetPlayableHeight() + add * 2, new Vector2(AreaGame.RightPlayable.X + add, 0));//Right
            // The outer bottom line moves the other way, to BottomPlayable.Y - 1.5, just as the
            // outer left line goes to LeftPlayable.X - 1.5.
            Bordi[6] = new InfoTexture(borderlinetex, null, null, AreaGame.GetPlayableWidth() + add * 2 + addRectEx, thickness, new Vector2(0, AreaGame.BottomPlayable.Y - add));//Down
            Bordi[7] = new InfoTexture(borderlinetex, null, null, thickness, AreaGame.GetPlayableHeight() + add * 2 , new Vector2(AreaGame.LeftPlayable.X - add, 0));//Left


            base.LoadContent();
        }

        #endregion

        #region Overridable Method

        public override void Update(GameTime gameTime)
        {
            // Both checks return before base.Update, so the effects freeze while paused or after
            // game over.
            if (GameManager2D.Instance.Pausa)
            {
                return;
            }

            if (GameManager2D.Instance.GameOver)
            {
                return;
            }

            QuareMex.PixelShader.Base.PixelShaderManagerBase pixelShaderManager = GameManager2D.Instance.PixelShaderManager;

            pixelShaderManager.LightsForAtom.Update(gameTime);

            pixelShaderManager.Electric.Update(gameTime);

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {

            // Render target 0 is selected with a transparent colour, then the device is cleared to
            // black inside the world batch before the panorama draws.
            GameManager2D.Instance.PixelShaderManager.SetRender(0, Color.Transparent);

            GameManager2D.Instance.BeginSpriteBatchWorld();

            GameManager2D.Instance.GraphicsDeviceManager.GraphicsDevice.Clear(Color.Black);

            panorama.Draw(gameTime);

            GameManager2D.Instance.EndSpriteBatch();

            // The texture just rendered is fetched after EndSpriteBatch and drawn to the screen
            // with the lights effect.
            Texture2D tex = GameManager2D.Instance.PixelShaderManager.GetRenderTex(0);

            GameManager2D.Instance.BeginSpriteBatchScreen_AndDraw(GameManager2D.Instance.PixelShaderManager.LightsForAtom.GetEffect(), tex);
        }
        #endregion
    }
}
