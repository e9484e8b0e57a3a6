/*
 * Supplies one set of air-calculation rules through the IAirCalculationMethod contract: a fixed
 * identity and a name chosen by language, a leakage variation factor picked from level count and
 * vent doors, a catalog of seal wall templates, a surface permeability factor, and lists of
 * property sections and consumer types to hide. Apart from the get-only HierarchySitesRule
 * property, every member returns a constant or computes its result from its arguments and the
 * IoC.LanguageIsEnglish flag. The sequence-valued members are iterators, so each enumeration
 * builds fresh objects and reads the current language, and no call order is required.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Mine-specific air calculation method: leakage factors, seal wall templates, surface
    /// permeability, and which props and consumer types are hidden.
    /// </summary>
    internal class DaldabexMethod : IAirCalculationMethod
    {
        /// <summary>
        /// Parsed once when the type is initialized. Being static, it lets other code refer to this
        /// method's identity without an instance, the same way this class refers to TmaxProps and
        /// the consumer types through their IdValue fields.
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("7c31b897-7557-42a8-af5a-a60c7e7a1ab3");

        public Guid Id => IdValue;

        /// <summary>
        /// Evaluated on every read and never cached, so the name follows a language switch made
        /// after the object was created.
        /// </summary>
        public string Name => IoC.LanguageIsEnglish ? "Daldabex, 2023" : "Каральвеем, 2023";

        public double OrderIndex => 1;

        /// <summary>
        /// A vent door overrides the level count and always gives 1.0. Otherwise 1 level gives
        /// 1.05, 2 levels 1.10, 3 or more 1.20. Zero or negative counts fall through to 1.0, e.g. 2
        /// levels with no door gives 1.10.
        /// </summary>
        public double VariationFactor(int levelCount, bool hasVentDoor)
        {
            // The door check must come first. If it were moved below the level checks, a door on a
            // 3-level site would return 1.20 instead of 1.0.
            if (hasVentDoor)
                return 1.0;
            else if (levelCount == 1)
                return 1.05;
            else if (levelCount == 2)
                return 1.10;
            else if (levelCount >= 3)
                return 1.20;
            // Reached only when there is no door and levelCount is 0 or negative, because every
            // positive count is caught above. For example, -1 levels with no door gives 1.0, the
            // same result as a door.
            return 1.0;
        }

        /// <summary>
        /// Always reports the Maximum option of AirCalculations, whatever the arguments or
        /// language.
        /// </summary>
        public AirCalculations EngineCalculation => AirCalculations.Maximum;

        /// <summary>
        /// An iterator, so each enumeration builds new template instances. Entries are grouped by
        /// wall type and material, and all share the same first coefficient. Within each group, the
        /// last value grows with area, and for the same area, wooden walls carry a larger value
        /// than masonry ones.
        /// </summary>
        public IEnumerable<SealWallTemplate> SealWallTemplates
        {
            // Yields 24 templates in a fixed order: 10 stoppings, then 6 single-leaf doors, then 8
            // double-leaf doors, with concrete-type walls before wooden ones in each group.
            // Nothing is stored, so any object kept from an earlier enumeration keeps the name
            // text of the language that was active then.
            get
            {
                // The display text is chosen by UI language at enumeration time, so the names
                // follow the current language setting.
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S=2 m2 - concrete, stone, brick, cinder block, concreted wall" : "S=2 м2 - бетонная, каменная, кирпичная, шлакоблочная, бетонированная перемычка", SealWallTypes.Stopping, 5.0985810648896415, 0.11666666666666667);
                // Among concrete-type stoppings the last value climbs by exactly 0.05 per row,
                // from 0.11667 at 2 m2 to 0.31667 at 15 m2, even though the area steps (2, 4, 7,
                // 10, 15) are uneven.
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S=4 m2 - concrete, stone, brick, cinder block, concreted wall" : "S=4 м2 - бетонная, каменная, кирпичная, шлакоблочная, бетонированная перемычка", SealWallTypes.Stopping, 5.0985810648896415, 0.16666666666666666);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S=7 m2 - concrete, stone, brick, cinder block, concreted wall" : "S=7 м2 - бетонная, каменная, кирпичная, шлакоблочная, бетонированная перемычка", SealWallTypes.Stopping, 5.0985810648896415, 0.21666666666666667);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S=10 m2 - concrete, stone, brick, cinder block, concreted wall" : "S=10 м2 - бетонная, каменная, кирпичная, шлакоблочная, бетонированная перемычка", SealWallTypes.Stopping, 5.0985810648896415, 0.26666666666666666);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S=15 m2 - concrete, stone, brick, cinder block, concreted wall" : "S=15 м2 - бетонная, каменная, кирпичная, шлакоблочная, бетонированная перемычка", SealWallTypes.Stopping, 5.0985810648896415, 0.31666666666666665);
                // Wooden stoppings rise by uneven steps: 0.18333, 0.25, 0.33333, 0.4 and 0.5.
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S=2 m2 - wooden wall" : "S=2 м2 - чураковая (деревянная) перемычка", SealWallTypes.Stopping, 5.0985810648896415, 0.18333333333333332);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S=4 m2 - wooden wall" : "S=4 м2 - чураковая (деревянная) перемычка", SealWallTypes.Stopping, 5.0985810648896415, 0.25);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S=7 m2 - wooden wall" : "S=7 м2 - чураковая (деревянная) перемычка", SealWallTypes.Stopping, 5.0985810648896415, 0.3333333333333333);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S=10 m2 - wooden wall" : "S=10 м2 - чураковая (деревянная) перемычка", SealWallTypes.Stopping, 5.0985810648896415, 0.4);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S=15 m2 - wooden wall" : "S=15 м2 - чураковая (деревянная) перемычка", SealWallTypes.Stopping, 5.0985810648896415, 0.5);
                // Door rows give the door's area rather than the wall's. A concrete row for a
                // larger door can equal a wooden row for a smaller one: 0.68333 appears for both
                // the 3.5 m2 concrete door and the 2.5 m2 wooden door, so the last value alone
                // does not identify a row.
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=1.5 m2 - single-leaf door inside concrete, stone, brick, cinder block, concreted wall" : "S_дверей=1.5 м2 - одностворчатая дверь внутри бетонной, каменной, кирпичной, шлакоблочной, бетонированной перемычки", SealWallTypes.SingleLeafDoor, 5.0985810648896415, 0.5666666666666667);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=2.5 m2 - single-leaf door inside concrete, stone, brick, cinder block, concreted wall" : "S_дверей=2.5 м2 - одностворчатая дверь внутри бетонной, каменной, кирпичной, шлакоблочной, бетонированной перемычки", SealWallTypes.SingleLeafDoor, 5.0985810648896415, 0.6166666666666667);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=3.5 m2 - single-leaf door inside concrete, stone, brick, cinder block, concreted wall" : "S_дверей=3.5 м2 - одностворчатая дверь внутри бетонной, каменной, кирпичной, шлакоблочной, бетонированной перемычки", SealWallTypes.SingleLeafDoor, 5.0985810648896415, 0.6833333333333333);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=1.5 m2 - single-leaf door inside wooden wall" : "S_дверей=1.5 м2 - одностворчатая дверь внутри чураковой (деревянной) перемычки", SealWallTypes.SingleLeafDoor, 5.0985810648896415, 0.6333333333333333);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=2.5 m2 - single-leaf door inside wooden wall" : "S_дверей=2.5 м2 - одностворчатая дверь внутри чураковой (деревянной) перемычки", SealWallTypes.SingleLeafDoor, 5.0985810648896415, 0.6833333333333333);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=3.5 m2 - single-leaf door inside wooden wall" : "S_дверей=3.5 м2 - одностворчатая дверь внутри чураковой (деревянной) перемычки", SealWallTypes.SingleLeafDoor, 5.0985810648896415, 0.75);
                // Double-leaf doors start at 2.5 m2. The 5.5 m2 concrete value 1.16667 equals the
                // 4.5 m2 wooden value, and the largest value in the catalog, 1.25, belongs to the
                // 5.5 m2 wooden door.
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=2.5 m2 - double-leaf door inside concrete, stone, brick, cinder block, concreted wall" : "S_дверей=2.5 м2 - двустворчатая дверь внутри бетонной, каменной, кирпичной, шлакоблочной, бетонированной перемычки", SealWallTypes.DoubleLeafDoor, 5.0985810648896415, 0.85);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=3.5 m2 - double-leaf door inside concrete, stone, brick, cinder block, concreted wall" : "S_дверей=3.5 м2 - двустворчатая дверь внутри бетонной, каменной, кирпичной, шлакоблочной, бетонированной перемычки", SealWallTypes.DoubleLeafDoor, 5.0985810648896415, 0.95);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=4.5 m2 - double-leaf door inside concrete, stone, brick, cinder block, concreted wall" : "S_дверей=4.5 м2 - двустворчатая дверь внутри бетонной, каменной, кирпичной, шлакоблочной, бетонированной перемычки", SealWallTypes.DoubleLeafDoor, 5.0985810648896415, 1.0833333333333333);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=5.5 m2 - double-leaf door inside concrete, stone, brick, cinder block, concreted wall" : "S_дверей=5.5 м2 - двустворчатая дверь внутри бетонной, каменной, кирпичной, шлакоблочной, бетонированной перемычки", SealWallTypes.DoubleLeafDoor, 5.0985810648896415, 1.1666666666666667);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=2.5 m2 - double-leaf door inside wooden wall" : "S_дверей=2.5 м2 - двустворчатая дверь внутри чураковой (деревянной) перемычки", SealWallTypes.DoubleLeafDoor, 5.0985810648896415, 0.9166666666666666);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=3.5 m2 - double-leaf door inside wooden wall" : "S_дверей=3.5 м2 - двустворчатая дверь внутри чураковой (деревянной) перемычки", SealWallTypes.DoubleLeafDoor, 5.0985810648896415, 1.0333333333333334);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=4.5 m2 - double-leaf door inside wooden wall" : "S_дверей=4.5 м2 - двустворчатая дверь внутри чураковой (деревянной) перемычки", SealWallTypes.DoubleLeafDoor, 5.0985810648896415, 1.1666666666666667);
                yield return new SealWallTemplate(IoC.LanguageIsEnglish ? "S_door=5.5 m2 - double-leaf door inside wooden wall" : "S_дверей=5.5 м2 - двустворчатая дверь внутри чураковой (деревянной) перемычки", SealWallTypes.DoubleLeafDoor, 5.0985810648896415, 1.25);
            }
        }

        /// <summary>
        /// Only a polyurethane surface on a plain stopping gets 1.5. Doors and all other surfaces
        /// return 1.
        /// </summary>
        public double SealSurfacePermeability(SealWallTypes wallType, SealWallSurfaces surface)
        {
            // Both conditions are required. A polyurethane single-leaf or double-leaf door returns
            // 1, and so does a stopping with any other surface.
            if (surface == SealWallSurfaces.Polyurethane && wallType == SealWallTypes.Stopping)
            {
                return 1.5;
            }
            else
            {
                // The integer literal is widened to the double 1.0 by the return type.
                return 1;
            }
        }

        /// <summary>
        /// Property sections hidden in the UI while this method is active.
        /// </summary>
        public IEnumerable<Guid> SupressedPropsSectionIds
        {
            get
            {
                // Exactly one section id is yielded, read from TmaxProps.IdValue each time the
                // sequence is enumerated.
                yield return TmaxProps.IdValue;
            }
        }

        /// <summary>
        /// Consumer types not offered under this method.
        /// </summary>
        public IEnumerable<Guid> SupressedConsumerTypeIds
        {
            get
            {
                // Four ids are yielded in this order, each read from its type's static IdValue at
                // enumeration time rather than captured once.
                yield return LoadingAndHauling.IdValue;
                yield return Drilling.IdValue;
                yield return Diffusion.IdValue;
                yield return Miner.IdValue;
            }
        }

        /// <summary>
        /// Constant false, independent of EngineCalculation and the language setting.
        /// </summary>
        public bool ShowEnginesExhaustPanel => false;

        public IReadOnlyCollection<HierarchySitesRuleModel> HierarchySitesRule { get; }
    }
}
