using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;

namespace QuareMex.Common
{
    #region Variabili Generali
    public struct ValueChanged<T>
    {
        T _value;
        bool OnFirstChanged;
    }
    public partial class ListBuffer<T> : IDisposable
    {
        List<T> Normal;
        Queue<T> Buffer;
    }
    public struct MyTupleStruct<x, y>
    {
        public x Item1;
    }
    public class MyTuple<x, y>
    {
        public x Item1;
    }
    public class MyTuple<x,y,z>
    {
        public x Item1;
    }
    public class MyTuple<x, y, z,w>
    {
        public x Item1;
    }

    public enum TypeLoop { No, NormalLoop, ContinusLoop }

    //I canali dissolvenza
    public enum TypeDissolvenza
    {
        TuttiCanali,
        CanaleAlpha,
        CanaleRed,
        CanaleGreen,
        CanaleBlue
    }

    public static class Utility
    {
       static float deltaFPSTime;
       static float fps;

    }
    #endregion

    #region parametersForCustomCycle
    public struct parametersForCustomCycleNew
    {
        public bool Active;
        public BehaviorCustomCycle Behavior;
        public int StepMillisecond;
        public int Millisecond;
        public int StepMillisecondReverse;
    }
    #endregion


    #region TypeAssign
    public enum TypeAssign { OverWrite, Increment, Decrement }
   
    #endregion

    public enum TypeIncrementNew{ None, Increment,  Decrement}
    public enum TypeIncrement { Increment, Decrement }
    

}
