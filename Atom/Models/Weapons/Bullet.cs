using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex;
using QuareMex.Common;
using QuareMex.Component;
using QuareMex.Model;
using QuareMex.Support;

namespace Atom.Models.Weapons
{
    /// <summary>
    /// Rappresenta un proiettile
    /// </summary>
    public class Bullet : ModelBaseCircleNew
    {
        #region --Variabili--
        /// <summary>
        /// Riferimento al player
        /// </summary>
        public Player Player;
        /// <summary>
        /// Posizione iniziale del proiettile a seguito della pressione di un pulsante
        /// </summary>
        private Vector2 startPosition;

        /// <summary>
        /// Direzione dello sparo ricavata in angolo di rotazione del player
        /// </summary>
        private Vector2 Direction;

        /// <summary>
        /// Classe per la disegnazione della scia del proiettile
        /// </summary>
        private InfoTexture itexProiettileScia;

        /// <summary>
        /// Classe per la disegnazione del proiettile senza la scia
        /// </summary>
        private InfoTexture itexProiettileAlone;

        /// <summary>
        /// Classe per la disegnazione del proiettile
        /// </summary>
        private InfoTexture itexProiettile;

        /// <summary>
        /// controllo per assegnare o meno il disegno della scia
        /// </summary>
        private bool calcolaScia = true;
        #endregion

        #region --Proprieta--
        /// <summary>
        /// Aumento di danno da eseguire sul target
        /// </summary>
        public float Power { get; private set; }

        /// <summary>
        /// Stato del proiettile
        /// </summary>
        public bool IsDead { get; private set; }

        #endregion

        #region --Constructor--
        /// <summary>
        /// Costruttore per la gestione del proiettile
        /// </summary>
        /// <param name="player">player che richiede lo sparo</param>
        /// <param name="pos">posizione del player</param>
        /// <param name="radious">raggio del proiettile</param>
        /// <param name="direction">direzione del proiettile</param>
        /// <param name="power">Aumento di danno da eseguire sul target</param>
        public Bullet(Player player, Vector2 pos, float radius, Vector2 direction, float power)
            : base(pos, radius)
        {
            Player = player;

            ServiceManager.Mng.GetService<Atom.Common.PhysicsDefinition>().SetPhysicsProperty(Body, this);

            // The trail sprite is drawn with Body.Rotation, so it must follow the firing
            // direction.
            Body.Rotation = World2DExtend.GetRotationFromVector2(direction);
            Direction = direction;
            // The trail length in Draw is measured from this point.
            startPosition = pos;
            Power = power;

            // Both Draw branches use only this texture: stretched while the trail grows, full size
            // afterwards.
            itexProiettileScia = new InfoTexture(@"TEX\PLAYER\bullet2", null,
                new Vector2(225, 7), 15f, 1.25f);
        }

        #endregion

        #region --Metodi--

        /// <summary>
        /// Spawns impact particles along the given normal and removes the body from the physics
        /// world. The IsDead guard means repeated calls neither remove the body twice nor spawn
        /// more particles.
        /// </summary>
        public void ImpattoBullet(Vector2 normal)
        {
            if (IsDead)
                return;

            GameManager2D.Instance.GetParticleManager<Atom.Particle.ParticleManager>().ImpattoBullet.AddParticles(Body.Position, normal);

            GameManager2D.Instance.PhysicsManager.World.RemoveBody(Body);
            // Weapon.Update drops dead bullets from its list, and Update and Draw return early
            // from now on.
            IsDead = true;
 
        }

        #endregion

        #region --Update--
        public override void Update(GameTime gameTime)
        {
            if (IsDead)
                return;

            // Velocity is set only while it is zero, so on the first Update and again if the body
            // ever stops. A unit Direction gives a speed of 200.
            if (Body.LinearVelocity == Vector2.Zero)
            {
                Body.LinearVelocity = Direction * 200f;
            }

            base.Update(gameTime);
        }

        #endregion

        #region --Draw--

        /// <summary>
        /// Disegna il proiettile
        /// </summary>
        /// <param name="gameTime">GameTime</param>
        public override void Draw(GameTime gameTime)
        {
            if (IsDead)
                return;

            // The trail stretches with the distance travelled until it reaches the texture's
            // WorldMeasure.X. Then calcolaScia turns false for good.
            if (calcolaScia)
            {
                float ipoX = Vector2.Distance(startPosition, Body.Position);

                if (ipoX < itexProiettileScia.WorldMeasure.X)
                {
                    itexProiettileScia.Draw(gameTime, Body.Position, Body.Rotation, ipoX, itexProiettileScia.WorldMeasure.Y, 0f);
                }
                else
                    calcolaScia = false;

            }

            // This is a separate if, not an else, so that the frame where the trail stops growing
            // still draws the full sprite.
            if (!calcolaScia)
            {
                itexProiettileScia.Draw(gameTime, Body.Position, Body.Rotation);
            }
        }

        #endregion 

        #region --Dispose--

        public override void Dispose()
        {
            Player = null;
            base.Dispose();
        }

        #endregion
    }
}
