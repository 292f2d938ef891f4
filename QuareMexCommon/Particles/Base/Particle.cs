using Microsoft.Xna.Framework;
using QuareMex.Common;

namespace QuareMex.Particles.Base
{
    #region Particle
    public partial class Particle
    {
        #region Membri
        public Color Color;
        public object Tag;
        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Acceleration;
        float lifetime; //il tempo di vita di una particella
        float timeSinceStart; //il tempo che trascorre tra la nascita della particella , e il momento adesso
        float scale;//la scala della particella
        float rotation; //la rotazione della particella
        float rotationSpeed; //la velocità di rotazione della particella
        #endregion

        #region Proprietà
        public float Lifetime
        {
            get { return lifetime; }
            set { lifetime = value; }
        }
        public float TimeSinceStart
        {
            get { return timeSinceStart; }
            set { timeSinceStart = value; }
        }
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
        public float RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }
        //indica se la particella è attiva
        public bool Active
        {
            // A lifetime of 0 or less means the particle is never active, so it is never updated
            // or drawn. A freshly built Particle is inactive for this reason.
            get { return TimeSinceStart < Lifetime; }
        }
        #endregion

        #region Metodi
        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration, float lifetime, float scale, float rotationSpeed, Color color, object tag)
        {
            Position = position;
            Velocity = velocity;
            Acceleration = acceleration;
            Lifetime = lifetime;
            Scale = scale;
            RotationSpeed = rotationSpeed;
            // A random starting angle between 0 and 2π each time, so reused particles do not share
            // one orientation.
            Rotation = Utility.RandomBetween(0, MathHelper.TwoPi);
            Color = color;
            Tag = tag;
            // The age is reset so a reused particle becomes active again.
            TimeSinceStart = 0f;
        }
        public void Update(float dt)
        {
            //aggiorna velocità , direzione e velocità di rotazione
            Velocity += Acceleration * dt;
            // Velocity is updated first, so the position moves with the new velocity. With v = 0,
            // a = 10 and dt = 0.1, v becomes 1 and the position moves by 0.1.
            Position += Velocity * dt;
            Rotation += RotationSpeed * dt;
            //aggiorna il tempo trascorso
            TimeSinceStart += dt;
        }
        #endregion

    }
    public class Class1
    {
    }
    #endregion
}
