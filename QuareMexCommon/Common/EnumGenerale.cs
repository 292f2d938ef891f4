/*
 * Shared helpers used across the library. ValueChanged<T> remembers whether its value was ever set
 * to something different. Utility converts between world units and screen pixels from the current
 * viewport and GameManager2D.Instance.Camera, so GameManager2D.SetInstance must have been called
 * before any of its screen methods run. parametersForCustomCycleNew carries the settings that
 * CustomCycleNew.Active consumes, and its constructors all chain into the last one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Support;

namespace QuareMex.Common
{
    #region Variabili Generali
    /// <summary>
    /// Because this is a struct, a copy carries its own flag: setting Value on a copy does not mark
    /// the original as changed.
    /// </summary>
    public struct ValueChanged<T>
    {
        T _value;
        bool OnFirstChanged;

        public T Value
        {
            get { return _value; }
            set
            {
                // The flag is sticky: setting a different value turns it on, and setting the same
                // value again does not turn it off; only ResetChange does.
                if (!EqualityComparer<T>.Default.Equals(_value, value))
                    OnFirstChanged = true;
                _value = value;
            }
        }
        public bool Changed
        {
            get { return OnFirstChanged; }
        }
        public void ResetChange()
        {
            OnFirstChanged = false;
        }
    }
    public partial class ListBuffer<T> : IDisposable
    {
        List<T> Normal;
        Queue<T> Buffer;

        /// <summary>
        /// Only drops the two collection references; the items themselves are left untouched.
        /// </summary>
        public void Dispose()
        {
            Normal = null;
            Buffer = null;
        }
    }
    public struct MyTupleStruct<x, y>
    {
        public x Item1;
    }
    /// <summary>
    /// A mutable pair: both items are public fields that can be reassigned after construction.
    /// </summary>
    public class MyTuple<x, y>
    {
        public x Item1;
        public y Item2;

        public MyTuple(x item1, y item2)
        {
            Item1 = item1;
            Item2 = item2;
        }
    }
    public class MyTuple<x,y,z>
    {
        public x Item1;
        public y Item2;
        public z Item3;

        public MyTuple(x item1, y item2, z item3)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
        }
    }
    public class MyTuple<x, y, z,w>
    {
        public x Item1;
    }

    public enum TypeLoop { No, NormalLoop, ContinusLoop, Single }

    //I canali dissolvenza
    public enum TypeDissolvenza
    {
        TuttiCanali,
        CanaleAlpha,
        CanaleRed,
        CanaleGreen,
        CanaleBlue,
        Out,
        No
    }

    public static class Utility
    {
       static float deltaFPSTime;
       static float fps;

        /// <summary>
        /// One shared instance, so RandomBetween and the wave manager draw from the same sequence.
        /// </summary>
        public static readonly Random Random = new Random();

        public static float RandomBetween(float min, float max)
        {
            // The result lies in [min, max): with min 2, max 5 and NextDouble 0.5 it returns 3.5.
            return min + (float)Random.NextDouble() * (max - min);
        }

        /// <summary>
        /// Each call allocates a new texture filled with one colour, and the caller owns it.
        /// </summary>
        public static Texture2D CreateRectangle(Color color, int width, int height)
        {
            Texture2D texture = new Texture2D(GameManager2D.Instance.GraphicsDeviceManager.GraphicsDevice, width, height);
            Color[] data = new Color[width * height];
            for (int i = 0; i < data.Length; i++)
                data[i] = color;
            texture.SetData(data);
            return texture;
        }

        public static int GetWidthScreen()
        {
            return GameManager2D.Instance.GraphicsDeviceManager.GraphicsDevice.Viewport.Width;
        }

        public static int GetHeightScreen()
        {
            return GameManager2D.Instance.GraphicsDeviceManager.GraphicsDevice.Viewport.Height;
        }

        /// <summary>
        /// Pixel dello schermo per unità del mondo, con lo zoom della camera.
        /// </summary>
        internal static float GetScalaScreen()
        {
            // Pixels per world unit: with a 720-pixel viewport, BaseScreenHeightInWorldCoordinates
            // 72 and zoom 1, the scale is 10.
            return GetHeightScreen() / GameManager2D.Instance.BaseScreenHeightInWorldCoordinates * GameManager2D.Instance.Camera.Zoom;
        }

        /// <summary>
        /// Dal mondo (y verso l'alto, origine al centro della camera) allo schermo (y verso il basso).
        /// </summary>
        public static Vector2 ToScreenCoordinates(Vector2 world)
        {
            // Offset from the camera, scaled, then centred on screen with Y flipped. For example,
            // camera (0,0), world (5,3), scale 10 and a 1280×720 viewport give (50,30), which
            // becomes screen (690,330).
            Vector2 fromCamera = (world - GameManager2D.Instance.Camera.position) * GetScalaScreen();
            return new Vector2(GetWidthScreen() / 2f + fromCamera.X, GetHeightScreen() / 2f - fromCamera.Y);
        }

        public static Vector2 ToScreenCoordinates(float x, float y)
        {
            return ToScreenCoordinates(new Vector2(x, y));
        }

        public static int ToScreenMeasure(float measure)
        {
            // Math.Round rounds halves to the nearest even number, so a scaled measure of 2.5
            // becomes 2.
            return (int)Math.Round(measure * GetScalaScreen());
        }

        public static float CurrentUpViewportWorld()
        {
            // Half the viewport height expressed in world units, added to the camera Y: 720 / 2 /
            // 10 = 36 units above the camera.
            return GameManager2D.Instance.Camera.position.Y + GetHeightScreen() / 2f / GetScalaScreen();
        }

        public static float CurrentBottomViewportWorld()
        {
            return GameManager2D.Instance.Camera.position.Y - GetHeightScreen() / 2f / GetScalaScreen();
        }

        public static float CurrentLeftViewportWorld()
        {
            return GameManager2D.Instance.Camera.position.X - GetWidthScreen() / 2f / GetScalaScreen();
        }

        public static float CurrentRightViewportWorld()
        {
            return GameManager2D.Instance.Camera.position.X + GetWidthScreen() / 2f / GetScalaScreen();
        }

        public static int GetTitleSafeArea_Width_Screen()
        {
            return GameManager2D.Instance.GraphicsDeviceManager.GraphicsDevice.Viewport.TitleSafeArea.Width;
        }

        public static float GetTitleSafeArea_MarginX_World()
        {
            // Half the unsafe width per side, in world units: a 1280-pixel viewport with a
            // 1152-pixel safe width at scale 10 gives 6.4.
            return (GetWidthScreen() - GetTitleSafeArea_Width_Screen()) / 2f / GetScalaScreen();
        }

        public static float GetTitleSafeArea_MarginY_World()
        {
            return (GetHeightScreen() - GameManager2D.Instance.GraphicsDeviceManager.GraphicsDevice.Viewport.TitleSafeArea.Height) / 2f / GetScalaScreen();
        }

        public static void ShowMessageOk(string title, string text, MessageBoxIcon icon)
        {
            // Asynchronous with no callback, so this returns at once without waiting for the
            // player to press OK.
            Guide.BeginShowMessage(title, text, new string[] { "OK" }, 0, icon, null, null);
        }

        /// <summary>
        /// La levetta destra è fuori dalla zona morta.
        /// </summary>
        public static bool CanShoot(Vector2 rightStick)
        {
            // The 0.2 threshold is strict: a stick at (0.1, 0.15) has length 0.18 and cannot
            // shoot.
            return rightStick.Length() > 0.2f;
        }

    }
    #endregion

    #region parametersForCustomCycle
    /// <summary>
    /// Every constructor ends in the last one; the scalar and Vector3 overloads spread their values
    /// into Vector4 components.
    /// </summary>
    public struct parametersForCustomCycleNew
    {
        public bool Active;
        public BehaviorCustomCycle Behavior;
        public int StepMillisecond;
        public int Millisecond;
        public int StepMillisecondReverse;
        public Vector4 StartValue;
        public Vector4 FinalValue;
        public Vector4 FinalValueReverse;

        /// <summary>
        /// Un valore fisso.
        /// </summary>
        public parametersForCustomCycleNew(Vector4 value)
            : this(true, BehaviorCustomCycle.WhenCompleted_Fix, value, value, value, 0, 0, 0)
        {
        }
        /// <summary>
        /// Copies the number into all four components, so the cycle holds that number on every
        /// channel.
        /// </summary>
        public parametersForCustomCycleNew(float value)
            : this(new Vector4(value))
        {
        }
        /// <summary>
        /// Sets the reverse target to startValue and the reverse time to 0, so once the hold ends
        /// the value jumps straight back to startValue.
        /// </summary>
        public parametersForCustomCycleNew(bool active, BehaviorCustomCycle behavior, float startValue, float finalValue, int stepMillisecond, int millisecond)
            : this(active, behavior, startValue, finalValue, startValue, stepMillisecond, millisecond, 0)
        {
        }
        /// <summary>
        /// Da startValue a finalValue in stepMillisecond, fermo per millisecond, di nuovo a startValue in stepMillisecondReverse.
        /// </summary>
        public parametersForCustomCycleNew(bool active, BehaviorCustomCycle behavior, float startValue, float finalValue, int stepMillisecond, int millisecond, int stepMillisecondReverse)
            : this(active, behavior, startValue, finalValue, startValue, stepMillisecond, millisecond, stepMillisecondReverse)
        {
        }
        /// <summary>
        /// Each scalar fills all four Vector4 components.
        /// </summary>
        public parametersForCustomCycleNew(bool active, BehaviorCustomCycle behavior, float startValue, float finalValue, float finalValueReverse, int stepMillisecond, int millisecond, int stepMillisecondReverse)
            : this(active, behavior, new Vector4(startValue), new Vector4(finalValue), new Vector4(finalValueReverse), stepMillisecond, millisecond, stepMillisecondReverse)
        {
        }
        /// <summary>
        /// Without an explicit reverse target, the cycle returns to startValue.
        /// </summary>
        public parametersForCustomCycleNew(bool active, BehaviorCustomCycle behavior, Vector4 startValue, Vector4 finalValue, int stepMillisecond, int millisecond, int stepMillisecondReverse)
            : this(active, behavior, startValue, finalValue, startValue, stepMillisecond, millisecond, stepMillisecondReverse)
        {
        }
        /// <summary>
        /// Senza finalValueReverse il ciclo torna a zero.
        /// </summary>
        public parametersForCustomCycleNew(bool active, BehaviorCustomCycle behavior, Vector3 startValue, Vector3 finalValue, Vector3? finalValueReverse, int stepMillisecond, int millisecond, int stepMillisecondReverse)
            : this(active, behavior, new Vector4(startValue, 0), new Vector4(finalValue, 0), new Vector4(finalValueReverse ?? Vector3.Zero, 0), stepMillisecond, millisecond, stepMillisecondReverse)
        {
        }
        public parametersForCustomCycleNew(bool active, BehaviorCustomCycle behavior, Vector4 startValue, Vector4 finalValue, Vector4? finalValueReverse, int stepMillisecond, int millisecond, int stepMillisecondReverse)
        {
            Active = active;
            Behavior = behavior;
            StartValue = startValue;
            FinalValue = finalValue;
            // A null reverse target means the last phase ramps to Vector4.Zero.
            FinalValueReverse = finalValueReverse ?? Vector4.Zero;
            StepMillisecond = stepMillisecond;
            Millisecond = millisecond;
            StepMillisecondReverse = stepMillisecondReverse;
        }
    }
    #endregion


    #region TypeAssign
    public enum TypeAssign { OverWrite, Increment, Decrement }
   
    #endregion

    public enum TypeIncrementNew{ None, Increment,  Decrement}
    public enum TypeIncrement { Increment, Decrement, Incremented, Asc, InOut }
    

}
