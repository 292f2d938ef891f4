/*
 * Drives a lights shader made of an ambient color cycle and a pool of LightNew instances whose
 * values are copied into the effect's "luce" array. Callers take a free light through the
 * ActiveLight* methods. These configure it as a point light or as a cone light built from a
 * polygon line, then start its color cycle. Update advances the ambient cycle and then runs the
 * base update, while the UpdateSub override uploads a light's fields only when their Changed flags
 * are set. Center and color are the exception and are sent on every call.
 */
using System;
using QuareMex.Common;
using QuareMex.PixelShader.Base;
using QuareMex.Primitive;
using QuareMex.Support;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuareMex.PixelShader.Effects
{
    public class LightNewManager : PixelShaderBaseNew<LightNew>
    {
        /// <summary>
        /// Ambient cycle; its current value is written to attenuationAmbientColor whenever it
        /// reports an update.
        /// </summary>
        public CustomCycleNew AmbientColor;

        public LightNewManager()
            : base(TypePixelShaderBase.ListInstance, "Effect\\LightsNew",true, 3, 10, 0)
        {
            var vp = GameManager2D.Instance.GraphicsDeviceManager.GraphicsDevice.Viewport;

            // Orthographic projection over the viewport with Y pointing down, so (0,0) maps to the
            // top-left. The half-pixel translation is applied first because XNA multiplies row
            // vectors from left to right.
            var projection = Matrix.CreateOrthographicOffCenter(0, vp.Width, vp.Height, 0, 0, 1);
            var offset = Matrix.CreateTranslation(-0.5f, -0.5f, 0);

            Effect.Parameters["MatrixTransform"].SetValue(offset * projection);

            this.AmbientColor = new CustomCycleNew();
            
        }

        /// <summary>
        /// Single-value overloads put the value in X and leave Y, Z and W at zero.
        /// </summary>
        public Boolean ActiveAmbientLightInfinite(Single finalValue)
        {
            return this.ActiveAmbientLightInfinite(new Vector4 { X = finalValue });
        }
        /// <summary>
        /// Starts from zero, with all three timings set to zero.
        /// </summary>
        public Boolean ActiveAmbientLightInfinite(Vector4 finalValue)
        {
            return this.ActiveAmbientLight(Vector4.Zero, finalValue, 0, 0, 0);
        }
        public Boolean ActiveAmbientLight(Single startValue, Single finalValue, Int32 stepMillisecond, Int32 millisecond, Int32 stepMillisecondReverse)
        {
            return this.ActiveAmbientLight(new Vector4() { X = startValue }, new Vector4() { X = finalValue }, stepMillisecond, millisecond, stepMillisecondReverse);
        }
        /// <summary>
        /// Will not restart a running ambient cycle. It returns false and leaves the cycle
        /// unchanged while it is active, and returns true once a new cycle is started.
        /// </summary>
        public Boolean ActiveAmbientLight(Vector4 startValue, Vector4 finalValue, Int32 stepMillisecond, Int32 millisecond, Int32 stepMillisecondReverse)
        {
            if (this.AmbientColor.IsActive.Value)
            {
                return false;
            }
            this.AmbientColor.Active(true, startValue, finalValue, stepMillisecond, millisecond, stepMillisecondReverse);
            return true;
        }

        /// <summary>
        /// Fixed variants pass zero timings and a zero final color. Point lights ignore the line,
        /// length, angle and origin arguments.
        /// </summary>
        public LightNew ActiveLightPointFix(Boolean active, Vector4 color, Single radius)
        {
            return this.ActiveLightGeneric(active, TypeLightNew.PointLight, 0, 0, 0, color, new Vector4(), radius, new Vector2(), new Vector2(), 0, 0, new Vector2());
        }
        public LightNew ActiveLightPoint(Boolean active, Int32 stepMillisecond, Int32 millisecond, Int32 stepMillisecondReverse, Vector4 startColor, Vector4 finalColor, Single radius)
        {
            return this.ActiveLightGeneric(active, TypeLightNew.PointLight, stepMillisecond, millisecond, stepMillisecondReverse, startColor,finalColor, radius, new Vector2(), new Vector2(), 0, 0, new Vector2());
        }
        public LightNew ActiveLightConoFix(Boolean active, Vector4 color, Single radius, Vector2 start, Vector2 end, float length, float degrees, Vector2 origin)
        {
            return this.ActiveLightGeneric(active, TypeLightNew.DirectionalPoint, 0, 0, 0, color,new Vector4(), radius, start, end, length, degrees, origin);
        }
        public LightNew ActiveLightCono(Boolean active, Int32 stepMillisecond, Int32 millisecond, Int32 stepMillisecondReverse, Vector4 startColor, Vector4 finalColor, Single radius, Vector2 start, Vector2 end, float length, float degrees, Vector2 origin)
        {
            return this.ActiveLightGeneric(active, TypeLightNew.DirectionalPoint, stepMillisecond, millisecond, stepMillisecondReverse, startColor, finalColor, radius, start, end, length, degrees, origin);
        }
        /// <summary>
        /// Returns null when the pool has no free instance, so callers must check the result. The
        /// radius is converted from world units to shader units before it is stored.
        /// </summary>
        private LightNew ActiveLightGeneric(Boolean active, TypeLightNew typeLight, Int32 stepMillisecond, Int32 millisecond, Int32 stepMillisecondReverse, Vector4 startColor, Vector4 finalColor, Single radius, Vector2 start, Vector2 end, float length, float degrees,Vector2 origin)
        {
            var newLight = this.GetFreeInstance();
            if (newLight != null)
            {
                newLight.Reset();
                newLight.Radius.Value = World2DExtend.GetMeasureFromWorldToPixelShader(radius);

                if (typeLight == TypeLightNew.DirectionalPoint)
                {
                    newLight.Tipo.Value = TypeLightNew.DirectionalPoint;
                    newLight.Cono.Value = true;
                    newLight.poly = new Polygon();
                    // A length of zero makes the cone line run from start to end. Otherwise the
                    // line starts at start with the given length, and degrees becomes the
                    // polygon's Z rotation.
                    if (length == 0)
                    {
                        newLight.poly.AddLineConvertForPixelShader(start, end);
                    }
                    else
                    {
                        newLight.poly.AddLineConvertForPixelShader(start, length);
                        newLight.poly.RotationZ = degrees;
                    }
                    // ApplyTransform runs only after the line, the rotation and the converted
                    // origin are all set.
                    newLight.poly.Origin = World2DExtend.GetPositionFromWorldToPixelShader(origin);
                    newLight.poly.ApplyTransform();
                }
                else
                {
                    newLight.Tipo.Value = TypeLightNew.PointLight;
                    newLight.Cono.Value = false;
                    // A reused instance can still hold the polygon of an earlier cone light, so
                    // point lights dispose it. UpdateSub then finds a null polygon and skips the
                    // line upload.
                    if (newLight.poly != null)
                    {
                        newLight.poly.Dispose();
                        newLight.poly = null;
                    }
                }
                // The light's color cycle starts only after the shape is set, with the active flag
                // and the timings passed through unchanged.
                newLight.GetFirst().Active(active, startColor, finalColor, stepMillisecond, millisecond, stepMillisecondReverse);
            }
            return newLight;
        }

        #region OVERRIDE

        /// <summary>
        /// The manager counts as active while the ambient cycle runs, whatever the base reports.
        /// </summary>
        public override bool IsActive()
        {
            if (this.AmbientColor.IsActive.Value)
            {
                return true;
            }
            return base.IsActive();
        }
        /// <summary>
        /// The ambient value is zeroed in the shader so that it no longer holds the last cycle
        /// value.
        /// </summary>
        public override void Disable()
        {
            this.AmbientColor.Disable();

            this.Effect.Parameters["attenuationAmbientColor"].SetValue(new Vector4());
            base.Disable();
        }

        /// <summary>
        /// Each pooled light gets a fresh color cycle added to its ListCustomCycle when it is
        /// initialized.
        /// </summary>
        protected override void InitializeItemEffect(Int32 index, LightNew item)
        {
            item.ListCustomCycle.Add(new CustomCycleNew());
        }
        /// <summary>
        /// The base update is stored in its own variable before the check, so it runs even when the
        /// ambient cycle already changed. The result is true if either of them reported a change.
        /// </summary>
        public override bool Update(GameTime gameTime)
        {
            var ambientLightUpdate = false;
            var pointLightShaderUpdate = false;

            if (this.AmbientColor.Update(gameTime))
            {
                ambientLightUpdate = true;
                this.Effect.Parameters["attenuationAmbientColor"].SetValue(this.AmbientColor.CurrentFinalValue);
            }

            pointLightShaderUpdate = base.Update(gameTime);
            if (ambientLightUpdate || pointLightShaderUpdate)
            {
                return true;
            }
            return false;
        }
        protected override void UpdateSub(GameTime gameTime, Int32 index, LightNew item)
        {
            if (item.GetFirst().IsActive.Changed)
            {
                // The aspect ratio is sent again together with the active flag, using the Y
                // component of VRatio.
                this.Effect.Parameters["luce"].Elements[index].StructureMembers["attivo"].SetValue(item.GetFirst().IsActive.Value? 1 : 0);
                this.Effect.Parameters["luce"].Elements[index].StructureMembers["AspectRatio"].SetValue(VRatio.Y);
            }
            if (item.Tipo.Changed)
            {
                this.Effect.Parameters["luce"].Elements[index].StructureMembers["tipo"].SetValue(Convert.ToInt32(item.Tipo.Value));
            }
            // Cone data is uploaded only for lights that have a polygon; point lights skip this
            // block.
            if (item.poly != null)
            {
                LineBase line = item.poly.PolyDest.ListLine[0];
                if (item.Cono.Changed)
                {
                    
                    this.Effect.Parameters["luce"].Elements[index].StructureMembers["cono"].SetValue(item.Cono.Value? 1 : 0);

                }
                // Line values are recomputed only when an endpoint changed. The change flags are
                // cleared afterwards, so an unchanged line is not sent again on the next call.
                if (line.Start.Changed || line.End.Changed)
                {
                    this.Effect.Parameters["luce"].Elements[index].StructureMembers["pointA"].SetValue(line.Start.Value);
                    this.Effect.Parameters["luce"].Elements[index].StructureMembers["pointB"].SetValue(line.End.Value);

                    // Length, direction and angle are measured after scaling by VRatio. Example
                    // with VRatio (2, 1), start (0, 0) and end (0.2, 0.3): the scaled difference
                    // is (0.4, 0.3), distLine is 0.5, normalizeLine is (0.8, 0.6) and
                    // dotNormalizeLine is 0. distLineOriginal comes from the line's own
                    // DistanceLine, without this scaling.
                    var distLine = (line.Start.Value - line.End.Value)*VRatio;
                    var normalizeLine = Vector2.Normalize((line.End.Value - line.Start.Value) * VRatio);
                    // The unscaled start point is dotted with the scaled direction.
                    var dotNormalizeLine = Vector2.Dot(line.Start.Value, normalizeLine);
                    var radianti = World2DExtend.GetRotationFromDistancePoints(line.End.Value*VRatio, line.Start.Value*VRatio);

                    this.Effect.Parameters["luce"].Elements[index].StructureMembers["distLineOriginal"].SetValue(line.DistanceLine());
                    this.Effect.Parameters["luce"].Elements[index].StructureMembers["distLine"].SetValue(distLine.Length());
                    this.Effect.Parameters["luce"].Elements[index].StructureMembers["normalizeLine"].SetValue(normalizeLine);
                    this.Effect.Parameters["luce"].Elements[index].StructureMembers["dotNormalizeLine"].SetValue(dotNormalizeLine);
                    this.Effect.Parameters["luce"].Elements[index].StructureMembers["radianti"].SetValue(radianti);

                    line.Start.ResetChange();
                    line.End.ResetChange();
                }

            }
            if (item.Radius.Changed)
            {
                this.Effect.Parameters["luce"].Elements[index].StructureMembers["Radius"]
                    .SetValue(item.Radius.Value);
            }

            // Unlike the other fields, center and color are sent on every call without a change
            // check.
            this.Effect.Parameters["luce"].Elements[index].StructureMembers["Center"].SetValue(item.Position.Value.GetPositionFromWorldToPixelShader());
            this.Effect.Parameters["luce"].Elements[index].StructureMembers["ColorLight"].SetValue(item.GetFirst().CurrentFinalValue);
        }

        #endregion
    }
}
