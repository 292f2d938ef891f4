/*
 * Drives point lights on a shared lighting effect. Each light instance has four animated cycles
 * (colour, radius, attenuation, scala) plus fixed radiosity and intensity. ActiveLightPoint takes
 * a free instance from the pool and starts its cycles. During the base Update, UpdateSub copies
 * each active light's current values into its element of the shader's luce array.
 */
using Microsoft.Xna.Framework;
using QuareMex.Common;
using QuareMex.PixelShader.Base;

namespace QuareMex.PixelShader.Effects
{
    #region LightManagerAtom
    /// <summary>
    /// Le luci puntiformi di Atom: ogni luce ha quattro cicli, colore, raggio, attenuazione e scala.
    /// </summary>
    public class LightManagerAtom : LightNewManager
    {
        public LightNew ActiveLightPoint(parametersForCustomCycleNew color, parametersForCustomCycleNew radius, parametersForCustomCycleNew attenuation, parametersForCustomCycleNew scala)
        {
            // Uses position zero, with radiosity and intensity both 0.
            return ActiveLightPoint(Vector2.Zero, color, radius, attenuation, scala, 0, 0);
        }

        public LightNew ActiveLightPoint(Vector2 position, parametersForCustomCycleNew color, parametersForCustomCycleNew radius, parametersForCustomCycleNew attenuation, parametersForCustomCycleNew scala, int radiosity, int intensity)
        {
            // The pool may grow up to its maximum. A null result means all lights are in use, and
            // the caller must handle that.
            LightNew light = GetFreeInstance();
            if (light == null)
                return null;

            // Reset disables the old cycles and clears the first-update flag, so no values from a
            // previous use carry over.
            light.Reset();
            light.Tipo.Value = TypeLightNew.PointLight;
            light.SetPosition(position);
            light.Radiosity.Value = radiosity;
            light.Intensity.Value = intensity;
            // The cycle indices are fixed: 0 colour, 1 radius, 2 attenuation, 3 scala. UpdateSub
            // reads them by the same indices.
            light.ListCustomCycle[0].Active(color);
            light.ListCustomCycle[1].Active(radius);
            light.ListCustomCycle[2].Active(attenuation);
            light.ListCustomCycle[3].Active(scala);
            return light;
        }

        public void Reset()
        {
            Disable();
        }

        protected override void InitializeItemEffect(int index, LightNew item)
        {
            // The base method is not called, so each light gets exactly four cycles instead of
            // two. GetFirst and GetSecond would return colour and radius.
            for (int i = 0; i < 4; i++)
                item.ListCustomCycle.Add(new CustomCycleNew());
        }

        protected override void UpdateSub(GameTime gameTime, int index, LightNew item)
        {
            // Only X of the radius cycle is used. It is converted from world units to a fraction
            // of screen width for the shader.
            item.Radius.Value = World2DExtend.GetMeasureFromWorldToPixelShader(item.ListCustomCycle[1].CurrentFinalValue.X);
            base.UpdateSub(gameTime, index, item);
            // Each instance writes into the luce element at its own index in ListInstance, all
            // within one shared Effect.
            var luce = this.Effect.Parameters["luce"].Elements[index].StructureMembers;
            luce["Attenuation"].SetValue(item.ListCustomCycle[2].CurrentFinalValue.X);
            luce["Scala"].SetValue(item.ListCustomCycle[3].CurrentFinalValue.X);
            luce["Radiosity"].SetValue(item.Radiosity.Value);
            luce["Intensity"].SetValue(item.Intensity.Value);
        }
    }
    #endregion

    #region Lights
    public class Lights : PixelShaderBase
    {
        public Lights()
            : base(@"Effect\Lights", true)
        {
        }
    }
    #endregion

    #region SmoothMagnify
    public class SmoothMagnifyManager : PixelShaderBaseNew<SmoothMagnify>
    {
        public SmoothMagnifyManager()
            : base(TypePixelShaderBase.ListInstance, @"Effect\SmoothMagnifyManager", true, 1, 1, 0)
        {
        }
    }

    public class SmoothMagnify : InstanceBase
    {
    }
    #endregion
}
