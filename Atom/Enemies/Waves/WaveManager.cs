/*
 * Scripts the wave sequence for area 1 and builds the objects it names. DefinitionWaves requests
 * containers with GetNewWave one after another and fills each with an enemy wave, a bonus wave or
 * both; these waves hold only Type references, with walls and bonuses as start objects and atoms
 * as definition objects, optionally with 1 to 100 ranges and trailing numbers. GetObj reverses
 * this, matching a Type's simple Name against a fixed list and returning a new instance, and
 * passes the stored AreaGame to every wall type. A type added to a wave but missing from GetObj
 * comes back as null.
 */
using System;
using QuareMex.Waves;
using QuareMex.Common;
using Atom.Enemies.Enemy;
using Atom.Models.ElectricLines;
using QuareMex.Component;

namespace Atom.Enemies.Waves
{
    /// <summary>
    /// Gestore delle Ondate degli Atom
    /// </summary>
    public class WaveManager : WaveManagerBase
    {
        /// <summary>
        /// Area in cui si stanno disegnando le Waves
        /// </summary>
        private AreaGame AreaGame;

        /// <summary>
        /// Costruttore
        /// </summary>
        public WaveManager(AreaGame areagame)
        {
            // Kept only so GetObj can hand it to the wall constructors; the atom and bonus types
            // are built without it.
            AreaGame = areagame;
        }

        /// <summary>
        /// Funzione per la definizione delle ondate
        /// </summary>
        protected override void DefinitionWaves()
        {
            // Every container below is requested for area 1, and only the second GetNewWave
            // argument changes, from 5 up to 60. Moving a block changes when its container is
            // created relative to the others.
            int Area = 1;

            //////////////////////////////////////////
            //          Livello 1
            //////////////////////////////////////////

            // Livello 1 Molto Semplice
            WaveContainer L1pack1atom1 = GetNewWave(Area, 10);
            // The Wave is assigned before any Add call that reaches it through the same property.
            // This block has one atom type and no ranges, and like every single-type block here it
            // makes no ArrangeObjPercentuali call.
            L1pack1atom1.WaveEnemy = new Wave(3);
            L1pack1atom1.WaveEnemy.AddDefinitionObj(typeof(AtomNormal));

            // Livello 2 primo Power Up
            WaveContainer L2pack1atom1 = GetNewWave(Area, 5);
            // Bonus-only container: WaveEnemy is never assigned, and the power-up goes in as a
            // start object. Throughout this method AddStartWaveObject receives only wall and bonus
            // types, and AddDefinitionObj only atom types.
            L2pack1atom1.WaveBonus = new Wave(1);
            L2pack1atom1.WaveBonus.AddStartWaveObject(typeof(ElectricBonusPowerUp));

            // Livello 2 aumentano gli Atom
            WaveContainer L2pack2atom1 = GetNewWave(Area, 10);
            L2pack2atom1.WaveEnemy = new Wave(5);
            L2pack2atom1.WaveEnemy.AddDefinitionObj(typeof(AtomNormal));

            // Livello 3 aggiungiamo un rosso
            WaveContainer L3pack2atom1 = GetNewWave(Area, 20);
            // Both waves are assigned before any Add call. The bomb goes on the bonus wave, while
            // the fixed wall is a start object of the enemy wave, next to the single AtomAngry
            // definition.
            L3pack2atom1.WaveEnemy = new Wave(3);
            L3pack2atom1.WaveBonus = new Wave(1);
            L3pack2atom1.WaveBonus.AddStartWaveObject(typeof(ElectricBonusBomb));
            L3pack2atom1.WaveEnemy.AddStartWaveObject(typeof(ElectricWallFix));
            L3pack2atom1.WaveEnemy.AddDefinitionObj(typeof(AtomAngry));
            // Livello 4 aggiungiamo un po' di Random Variati
            WaveContainer L4pack1atom1 = GetNewWave(Area, 20);
            L4pack1atom1.WaveEnemy = new Wave(3);
            L4pack1atom1.WaveEnemy.AddStartWaveObject(typeof(ElectricWallFix));
            L4pack1atom1.WaveEnemy.AddDefinitionObj(typeof(AtomNormal));
            L4pack1atom1.WaveEnemy.AddDefinitionObj(typeof(AtomAngry));
            // Two types added without ranges, then ArrangeObjPercentuali as the last call; every
            // multi-type block here that gives no ranges ends this way.
            L4pack1atom1.WaveEnemy.ArrangeObjPercentuali();




            // Livello 4
            WaveContainer L4pack1atom2 = GetNewWave(Area, 20);
            L4pack1atom2.WaveEnemy = new Wave(5);
            L4pack1atom2.WaveBonus = new Wave(1);
            L4pack1atom2.WaveBonus.AddStartWaveObject(typeof(ElectricBonusPowerUp));
            L4pack1atom2.WaveEnemy.AddStartWaveObject(typeof(ElectricWallMobile));
            L4pack1atom2.WaveEnemy.AddDefinitionObj(typeof(AtomRandom));
            // The extra numeric argument, 2 here, appears in this method only on AtomCircle,
            // AtomCircleMom, AtomCircleExplosive and AtomCore entries.
            L4pack1atom2.WaveEnemy.AddDefinitionObj(typeof(AtomCircleExplosive), 2);
            L4pack1atom2.WaveEnemy.ArrangeObjPercentuali();

            //////////////////////////////////////////
            //          Livello 2
            //////////////////////////////////////////
            WaveContainer L5pack1Random = GetNewWave(Area, 20);
            L5pack1Random.WaveEnemy = new Wave(3);
            L5pack1Random.WaveEnemy.AddDefinitionObj(typeof(AtomNormal));
            L5pack1Random.WaveEnemy.AddDefinitionObj(typeof(AtomBi));
            L5pack1Random.WaveEnemy.ArrangeObjPercentuali();

            // Livello 5 Difficile aggiungiamo i Tri
            WaveContainer L5pack1Mix2 = GetNewWave(Area, 20);
            L5pack1Mix2.WaveEnemy = new Wave(3);
            L5pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomNormal));
            L5pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomTri));
            // AtomCircleMom gets the extra argument 1, while the other two entries have none;
            // ArrangeObjPercentuali again closes the block.
            L5pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomCircleMom), 1);
            L5pack1Mix2.WaveEnemy.ArrangeObjPercentuali();

            WaveContainer L5pack1Mix3 = GetNewWave(Area, 20);
            L5pack1Mix3.WaveEnemy = new Wave(4);
            L5pack1Mix3.WaveEnemy.AddDefinitionObj(typeof(AtomNormal));
            L5pack1Mix3.WaveEnemy.AddDefinitionObj(typeof(AtomCircle), 1);
            L5pack1Mix3.WaveEnemy.ArrangeObjPercentuali();


            WaveContainer L5pack1Mix4 = GetNewWave(Area, 20);
            L5pack1Mix4.WaveEnemy = new Wave(4);
            L5pack1Mix4.WaveBonus = new Wave(1);
            L5pack1Mix4.WaveBonus.AddStartWaveObject(typeof(ElectricBonusPowerUp));
            // The bonus wave takes both bonus types here, in the same two-call form the bonus
            // packs use.
            L5pack1Mix4.WaveBonus.AddStartWaveObject(typeof(ElectricBonusBomb));

            // The mobile wall belongs to the enemy wave, while its three atom types share one
            // ArrangeObjPercentuali call.
            L5pack1Mix4.WaveEnemy.AddStartWaveObject(typeof(ElectricWallMobile));
            L5pack1Mix4.WaveEnemy.AddDefinitionObj(typeof(AtomNormal));
            L5pack1Mix4.WaveEnemy.AddDefinitionObj(typeof(AtomAngry));
            L5pack1Mix4.WaveEnemy.AddDefinitionObj(typeof(AtomBi));
            L5pack1Mix4.WaveEnemy.ArrangeObjPercentuali();

            WaveContainer L5pack1Mix5 = GetNewWave(Area, 20);
            L5pack1Mix5.WaveEnemy = new Wave(4);
            L5pack1Mix5.WaveEnemy.AddDefinitionObj(typeof(AtomNormal));
            L5pack1Mix5.WaveEnemy.AddDefinitionObj(typeof(AtomTriLinked));
            L5pack1Mix5.WaveEnemy.ArrangeObjPercentuali();

            WaveContainer L5pack1Mix6 = GetNewWave(Area, 20);
            L5pack1Mix6.WaveEnemy = new Wave(5);
            L5pack1Mix6.WaveEnemy.AddDefinitionObj(typeof(AtomRandom));
            L5pack1Mix6.WaveEnemy.AddDefinitionObj(typeof(AtomCircleExplosive), 1);
            L5pack1Mix6.WaveEnemy.ArrangeObjPercentuali();

            // Difficlie aggiungiamo i core
            WaveContainer L5pack2Mix6 = GetNewWave(Area, 20);
            L5pack2Mix6.WaveEnemy = new Wave(3);
            L5pack2Mix6.WaveEnemy.AddStartWaveObject(typeof(ElectricWallMobile));
            L5pack2Mix6.WaveEnemy.AddDefinitionObj(typeof(AtomTri));
            L5pack2Mix6.WaveEnemy.AddDefinitionObj(typeof(AtomCircleExplosive), 1);
            L5pack2Mix6.WaveEnemy.ArrangeObjPercentuali();

            // Difficlie 
            WaveContainer L5pack2Mix1 = GetNewWave(Area, 40);
            L5pack2Mix1.WaveEnemy = new Wave(3);
            // The explicit ranges split 1 to 100 with no gap or overlap, widths 40, 20, 20, 10 and
            // 10, and every ranged block here covers 1 to 100 the same way, so moving one bound
            // also means moving its neighbour's. This block ends without ArrangeObjPercentuali.
            L5pack2Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomNormal), 1, 40);
            L5pack2Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomBi), 41, 60);
            L5pack2Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomTri), 61, 80);
            L5pack2Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCircleMom), 81, 90, 2);
            L5pack2Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCircleExplosive), 91, 100, 1);



            // Bonus Pack
            WaveContainer LXbonuspack = GetNewWave(Area, 10);
            // Bonus pack with a bonus wave of 2 holding the power-up and the bomb, and no enemy
            // wave.
            LXbonuspack.WaveBonus = new Wave(2);
            LXbonuspack.WaveBonus.AddStartWaveObject(typeof(ElectricBonusPowerUp));
            LXbonuspack.WaveBonus.AddStartWaveObject(typeof(ElectricBonusBomb));


            // Livello 6 Aggiungiamo Random a caso
            WaveContainer L6pack1Mix1 = GetNewWave(Area, 40);
            L6pack1Mix1.WaveEnemy = new Wave(6);
            // Two ranges, widths 70 and 30, with no ArrangeObjPercentuali call.
            L6pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomRandom), 1, 70);
            L6pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomAngry), 71, 100);

            // Livello 7 Aggiungiamo core
            WaveContainer L7pack2Mix6 = GetNewWave(Area, 20);
            L7pack2Mix6.WaveEnemy = new Wave(6);
            L7pack2Mix6.WaveEnemy.AddStartWaveObject(typeof(ElectricWallMobile));
            L7pack2Mix6.WaveEnemy.AddDefinitionObj(typeof(AtomAngry), 1, 60);
            // AtomCore takes 61 to 100 with extra argument 3, the largest passed to any core entry
            // here; every other core entry passes 1.
            L7pack2Mix6.WaveEnemy.AddDefinitionObj(typeof(AtomCore), 61, 100, 3);



            // Livello 7 Aumentiamo nuovi pezzi e diminuiamo angry fino a toglierli
            WaveContainer L7pack1Mix1 = GetNewWave(Area, 40);
            L7pack1Mix1.WaveEnemy = new Wave(5);
            // Five ranges of width 20 each; the last three entries carry extra arguments 1, 2 and
            // 1.
            L7pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomBi), 1, 20);
            L7pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomTri), 21, 40);
            L7pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCore), 41, 60, 1);
            L7pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCircleMom), 61, 80, 2);
            L7pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCircleExplosive), 81, 100, 1);


            // Bonus Pack
            WaveContainer LXbonuspack3 = GetNewWave(Area, 10);
            LXbonuspack3.WaveBonus = new Wave(2);
            LXbonuspack3.WaveBonus.AddStartWaveObject(typeof(ElectricBonusPowerUp));
            LXbonuspack3.WaveBonus.AddStartWaveObject(typeof(ElectricBonusBomb));



            // Livello 8 Aumentiamo nuovi pezzi e diminuiamo angry fino a toglierli
            WaveContainer L8pack1Mix2 = GetNewWave(Area, 30);
            L8pack1Mix2.WaveEnemy = new Wave(4);
            // A single type in the two-argument form with 4, the largest value passed that way in
            // this method.
            L8pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomCircleMom), 4);



            // Livello 8 Aumentiamo nuovi pezzi e diminuiamo angry fino a toglierli
            WaveContainer L8pack2Mix1 = GetNewWave(Area, 60);
            L8pack2Mix1.WaveEnemy = new Wave(4);
            // Two separate AddStartWaveObject calls with the same wall type, each adding its own
            // entry.
            L8pack2Mix1.WaveEnemy.AddStartWaveObject(typeof(ElectricWallMobile));
            L8pack2Mix1.WaveEnemy.AddStartWaveObject(typeof(ElectricWallMobile));
            // Five ranges of width 20, the same layout as L7pack1Mix1, with AtomAngry and AtomTri
            // in place of AtomBi and AtomTri.
            L8pack2Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomAngry), 1, 20);
            L8pack2Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomTri), 21, 40);
            L8pack2Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCore), 41, 60, 1);
            L8pack2Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCircleMom), 61, 80, 2);
            L8pack2Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCircleExplosive), 81, 100, 1);


            // Bonus Pack
            WaveContainer LXbonuspack2 = GetNewWave(Area, 10);
            LXbonuspack2.WaveBonus = new Wave(2);
            LXbonuspack2.WaveBonus.AddStartWaveObject(typeof(ElectricBonusPowerUp));
            LXbonuspack2.WaveBonus.AddStartWaveObject(typeof(ElectricBonusBomb));




            // Livello 10 finale Aumentiamo nuovi pezzi rimettiamo tutto insieme
            WaveContainer L10pack1Mix1 = GetNewWave(Area, 60);
            L10pack1Mix1.WaveEnemy = new Wave(5);
            // Ranges 60 and 40, followed by ArrangeObjPercentuali; every ranged block from here
            // down also ends with that call, unlike the ranged blocks above.
            L10pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomTriLinked), 1, 60);
            L10pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomRandom), 61, 100);
            L10pack1Mix1.WaveEnemy.ArrangeObjPercentuali();

            // Livello 11 finale Aumentiamo nuovi pezzi rimettiamo tutto insieme
            WaveContainer L11pack1Mix1 = GetNewWave(Area, 60);
            L11pack1Mix1.WaveEnemy = new Wave(6);
            // Four equal widths of 25, with extra argument 1 on both circle types.
            L11pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomNormal), 1, 25);
            L11pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomTriLinked), 26, 50);
            L11pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCircleMom), 51, 75, 1);
            L11pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCircleExplosive), 76, 100, 1);
            L11pack1Mix1.WaveEnemy.ArrangeObjPercentuali();

            // Bonus Pack
            WaveContainer LXbonuspack1 = GetNewWave(Area, 10);
            // Bonus wave created with argument 2, with the power-up added as its start object.
            LXbonuspack1.WaveBonus = new Wave(2);
            LXbonuspack1.WaveBonus.AddStartWaveObject(typeof(ElectricBonusPowerUp));



            // Livello 12 finale Aumentiamo nuovi pezzi rimettiamo tutto insieme
            WaveContainer L12pack1Mix1 = GetNewWave(Area, 40);
            // Its Wave argument of 8 is the largest in this method, with two types and no ranges.
            L12pack1Mix1.WaveEnemy = new Wave(8);
            L12pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomRandom));
            L12pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCircleExplosive), 1);
            L12pack1Mix1.WaveEnemy.ArrangeObjPercentuali();

            // Livello 13 finale Aumentiamo nuovi pezzi rimettiamo tutto insieme
            WaveContainer L13pack1Mix1 = GetNewWave(Area, 60);
            L13pack1Mix1.WaveEnemy = new Wave(3);
            L13pack1Mix1.WaveEnemy.AddStartWaveObject(typeof(ElectricWallMobile));
            // Seven ranges of widths 20, 20, 10, 10, 10, 10 and 20; the two blocks below split the
            // last 20 into 5 for AtomCircleMom and 15 for AtomCircleExplosive.
            L13pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomAngry), 1, 20);
            L13pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomBi), 21, 40);
            L13pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomTriLinked), 41, 50);
            L13pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCircle), 51, 60, 2);
            L13pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomRandom), 61, 70);
            L13pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCore), 71, 80, 1);
            L13pack1Mix1.WaveEnemy.AddDefinitionObj(typeof(AtomCircleExplosive), 81, 100, 2);
            L13pack1Mix1.WaveEnemy.ArrangeObjPercentuali();

            // Livello 13 finale Aumentiamo nuovi pezzi rimettiamo tutto insieme
            WaveContainer L13pack1Mix2 = GetNewWave(Area, 60);
            // Same walls, types and ranges as the next block, which differs only in its Wave
            // argument, 5 here and 7 there.
            L13pack1Mix2.WaveEnemy = new Wave(5);
            L13pack1Mix2.WaveEnemy.AddStartWaveObject(typeof(ElectricWallMobile));
            L13pack1Mix2.WaveEnemy.AddStartWaveObject(typeof(ElectricWallMobile));
            L13pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomAngry), 1, 20);
            L13pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomBi), 21, 40);
            L13pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomTriLinked), 41, 50);
            L13pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomCircle), 51, 60, 2);
            L13pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomRandom), 61, 70);
            L13pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomCore), 71, 80, 1);
            L13pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomCircleMom), 81, 85, 1);
            L13pack1Mix2.WaveEnemy.AddDefinitionObj(typeof(AtomCircleExplosive), 86, 100, 2);
            L13pack1Mix2.WaveEnemy.ArrangeObjPercentuali();


            // Livello 13 finale Aumentiamo nuovi pezzi rimettiamo tutto insieme
            WaveContainer L13pack1Mix3 = GetNewWave(Area, 60);
            L13pack1Mix3.WaveEnemy = new Wave(7);
            L13pack1Mix3.WaveEnemy.AddStartWaveObject(typeof(ElectricWallMobile));
            L13pack1Mix3.WaveEnemy.AddStartWaveObject(typeof(ElectricWallMobile));
            L13pack1Mix3.WaveEnemy.AddDefinitionObj(typeof(AtomAngry), 1, 20);
            L13pack1Mix3.WaveEnemy.AddDefinitionObj(typeof(AtomBi), 21, 40);
            L13pack1Mix3.WaveEnemy.AddDefinitionObj(typeof(AtomTriLinked), 41, 50);
            L13pack1Mix3.WaveEnemy.AddDefinitionObj(typeof(AtomCircle), 51, 60, 2);
            L13pack1Mix3.WaveEnemy.AddDefinitionObj(typeof(AtomRandom), 61, 70);
            L13pack1Mix3.WaveEnemy.AddDefinitionObj(typeof(AtomCore), 71, 80, 1);
            L13pack1Mix3.WaveEnemy.AddDefinitionObj(typeof(AtomCircleMom), 81, 85, 1);
            L13pack1Mix3.WaveEnemy.AddDefinitionObj(typeof(AtomCircleExplosive), 86, 100, 2);
            L13pack1Mix3.WaveEnemy.ArrangeObjPercentuali();
        }

        /// <summary>
        /// Interroga la classe base per la creazione degli atomi, e so tutti loro
        /// </summary>
        /// <param name="typeEnemy">Tipo dell'Atomo</param>
        /// <returns>Ritorna una nuova istanza casuale</returns>
        protected override object GetObj(Type typeEnemy)
        {
            // Potenziamendi
            if (typeEnemy.Name == "ElectricBonusPowerUp")
                return new ElectricBonusPowerUp();
            else if (typeEnemy.Name == "ElectricBonusBomb")
                return new ElectricBonusBomb();

            // Ostacoli
            else if (typeEnemy.Name == "ElectricWallFix")
                return new ElectricWallFix(AreaGame);
            else if (typeEnemy.Name == "ElectricWallFixHorizontal")
                return new ElectricWallFixHorizontal(AreaGame);
            else if (typeEnemy.Name == "ElectricWallFixVertical")
                return new ElectricWallFixVertical(AreaGame);
            else if (typeEnemy.Name == "ElectricWallMobile")
                return new ElectricWallMobile(AreaGame);
            else if (typeEnemy.Name == "ElectricWallMobileHorizontal")
                return new ElectricWallMobileHorizontal(AreaGame);
            else if (typeEnemy.Name == "ElectricWallMobileVertical")
                return new ElectricWallMobileVertical(AreaGame);


            // Atomi
            else if (typeEnemy.Name == "AtomNormal")
                return new AtomNormal();
            else if (typeEnemy.Name == "AtomAngry")
                return new AtomAngry();
            else if (typeEnemy.Name == "AtomRandom")
                return new AtomRandom();
            else if (typeEnemy.Name == "AtomLittleSuperSpeed")
                return new AtomLittleSuperSpeed();
            else if (typeEnemy.Name == "AtomBi")
                return new AtomBi();
            else if (typeEnemy.Name == "AtomTri")
                return new AtomTri();
            else if (typeEnemy.Name == "AtomTriLinked")
                return new AtomTriLinked();
            else if (typeEnemy.Name == "AtomCore")
                return new AtomCore();
            else if (typeEnemy.Name == "AtomCircle")
                return new AtomCircle();
            else if (typeEnemy.Name == "AtomCircleMom")
                return new AtomCircleMom();
            else if (typeEnemy.Name == "AtomCircleExplosive")
                return new AtomCircleExplosive();

            // Any type whose Name matches no branch, such as AtomRandomShow, yields null. Matching
            // uses only the simple Name, so each new type needs both a typeof entry in
            // DefinitionWaves and its own branch above.
            return null;
        }
    }
}
