/*
 * Describes spawn waves. Each Wave holds object types with percentage ranges, a separate list of
 * start-of-wave types, and release counters. ArrangeObjPercentuali splits every range left at the
 * default 1–100 so that GetRandomDefinition, given a number from 1 to 100, can pick one
 * definition. A WaveContainer pairs an enemy wave and a bonus wave with two durations and forwards
 * resets to whichever of them is set.
 */
using System;
using System.Collections.Generic;

namespace QuareMex.Waves
{
    /// <summary>
    /// Empty type used as the TypeObj of placeholder definitions, so a draw can land on a range
    /// that names no real object type.
    /// </summary>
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
        /// <summary>
        /// Defaults to the full 1–100 range, which ArrangeObjPercentuali treats as still
        /// unassigned.
        /// </summary>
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
        public Wave(int obj)
        {
            Obj = obj;
            ListDef = new List<DefinitionObjPerc>();
            ListDefStartWave = new List<Type>();
            ResetWave();
        }
        public void AddDefinitionObj(Type type)
        {
            ListDef.Add(new DefinitionObjPerc(type));
        }
        public void AddDefinitionObj(Type type, int maxNumber)
        {
            ListDef.Add(new DefinitionObjPerc(type, maxNumber));
        }
        public void AddDefinitionObj(Type type, float percFrom, float percTo)
        {
            ListDef.Add(new DefinitionObjPerc(type, percFrom, percTo));
        }
        public void AddDefinitionObj(Type type, float percFrom, float percTo, int maxNumber)
        {
            ListDef.Add(new DefinitionObjPerc(type, percFrom, percTo, maxNumber));
        }
        public void AddDefinitionNullObj(float percFrom, float percTo)
        {
            ListDef.Add(new DefinitionObjPerc(typeof(ObjectNull), percFrom, percTo));
        }
        public void AddStartWaveObject(Type type)
        {
            ListDefStartWave.Add(type);
        }
        /// <summary>
        /// Divide 1-100 in parti uguali tra le definizioni che non hanno percentuali proprie (1-100).
        /// </summary>
        public void ArrangeObjPercentuali()
        {
            List<int> free = new List<int>();
            // Only ranges exactly equal to 1–100 count as free, so a definition given 1–100
            // explicitly is split too.
            for (int i = 0; i < ListDef.Count; i++)
                if (ListDef[i].PercFrom == 1 && ListDef[i].PercTo == 100)
                    free.Add(i);
            for (int n = 0; n < free.Count; n++)
            {
                // DefinitionObjPerc is a struct, so the list returns a copy that must be written
                // back after editing.
                DefinitionObjPerc def = ListDef[free[n]];
                // Integer division keeps the ranges contiguous and ends the last one at 100; with
                // 3 free definitions this gives 1–33, 34–66 and 67–100.
                def.PercFrom = n * 100 / free.Count + 1;
                def.PercTo = (n + 1) * 100 / free.Count;
                ListDef[free[n]] = def;
            }
        }
        /// <summary>
        /// La definizione sorteggiata: quella la cui percentuale contiene un numero da 1 a 100, o null.
        /// </summary>
        public DefinitionObjPerc? GetRandomDefinition(int perc)
        {
            // The first matching definition wins, so where ranges overlap the earlier one is
            // chosen; a number outside every range, such as 0 or 101, returns null.
            for (int i = 0; i < ListDef.Count; i++)
                if (ListDef[i].PercFrom <= perc && perc <= ListDef[i].PercTo)
                    return ListDef[i];
            return null;
        }
        public void AddDefinitionNullObj()
        {
            // A 0–0 range is never matched by a number from 1 to 100 and is not split by
            // ArrangeObjPercentuali.
            AddDefinitionNullObj(0, 0);
        }
        /// <summary>
        /// Clears only the regular release counter; the start-object counter and flag keep their
        /// values.
        /// </summary>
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
            // Either wave may be null; a reset skips a wave that is not set.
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
