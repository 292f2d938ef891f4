using System;
using System.Collections.Generic;

namespace QuareMex.Waves
{
    public class ObjectNull
    {
        public ObjectNull()
        {
        }
    }
    public struct DefinitionObjPerc
    {
        public Type TypeObj;
        public float PercFrom;
        public float PercTo;
        public int MaxNumber;
        public DefinitionObjPerc(Type objType)
            : this(objType, 1, 100)
        {
        }
        public DefinitionObjPerc(Type objType, int maxNumber)
            : this(objType, 1, 100, maxNumber)
        {
        }
        public DefinitionObjPerc(Type objType, float percFrom, float percTo)
            : this(objType, percFrom, percTo, 0)
        {
        }
        public DefinitionObjPerc(Type objType, float percFrom, float percTo, int maxNumber)
        {
            TypeObj = objType;
            PercFrom = percFrom;
            PercTo = percTo;
            MaxNumber = maxNumber;
        }
    }
    public partial class Wave
    {
        public List<Type> ListDefStartWave;
        public List<DefinitionObjPerc> ListDef;
        public int Obj;
        public int ObjRelease;
        public bool CanReleaseObj;
        public bool CanReleaseStartObj;
        public int StartObjRelease;
        public void AddDefinitionNullObj()
        {
            AddDefinitionNullObj(0, 0);
        }
        public void ResetSubWave()
        {
            ObjRelease = 0;
            CanReleaseObj = true;
        }
        public void ResetWave()
        {
            CanReleaseObj = true;
            ObjRelease = 0;
            CanReleaseStartObj = true;
            StartObjRelease = 0;
        }
    }

    public class WaveContainer
    {
        public int DurataSubWave;
        public int DurataWave;
        public Wave WaveEnemy;
        public Wave WaveBonus;
        public WaveContainer(int durataSubWave, int durataWave)
        {
            DurataSubWave = durataSubWave;
            DurataWave = durataWave;
        }
        public void ResetWaveEnemy()
        {
            if (WaveEnemy != null) WaveEnemy.ResetWave();
        }
        public void ResetSubWaveEnemy()
        {
            if (WaveEnemy != null) WaveEnemy.ResetSubWave();
        }
        public void ResetWaveBonus()
        {
            if (WaveBonus != null) WaveBonus.ResetWave();
        }
        public void ResetSubWaveBonus()
        {
            if (WaveBonus != null) WaveBonus.ResetSubWave();
        }
    }
}
