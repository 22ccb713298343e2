/*
 * Resolves references as the base properties do, then sets the parent def's thing class to
 * Building_AdvancedDoorDE, so this custom drawing is used.
 */
using DoorsExpanded;
using Verse;

namespace AdvancedDoorsDE
{
    public class CompProperties_DoorExpandedFuckHardcodingThings : CompProperties_DoorExpanded
    {
        public override void ResolveReferences(ThingDef parentDef)
        {
            base.ResolveReferences(parentDef);

            parentDef.thingClass = typeof(Building_AdvancedDoorDE);
        }
    }

}
