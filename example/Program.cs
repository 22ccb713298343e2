// Does the game's part for both doors. Arguments: [ticks since open] [rotation 0-3]
using System;
using AdvancedDoorsDE;
using AdvancedDoorsSOS;
using DoorsExpanded;
using RimWorld;
using Verse;

// Builds two door defs, places each at (10, 5) on an empty map and prints its class name followed
// by the lines the stub renderer prints while it draws. Ticks default to 20 and rotation to 0, and
// Rot4 keeps the rotation modulo 4.
int ticks = args.Length > 0 ? int.Parse(args[0]) : 20;
Rot4 rotation = new Rot4(args.Length > 1 ? int.Parse(args[1]) : 0);

void ResolveMakePlaceAndDraw(ThingDef def)
{
    foreach (CompProperties comp in def.comps)
    {
        // This must run before CreateInstance, because the first def has no thingClass until its
        // comp sets one.
        comp.ResolveReferences(def);
    }
    Console.WriteLine(def.thingClass.Name);
    Thing thing = (Thing)Activator.CreateInstance(def.thingClass);
    thing.def = def;
    thing.Position = new IntVec3 { x = 10, z = 5 };
    thing.Rotation = rotation;
    thing.Map = new Map();
    (thing as Building_DoorExpanded)?.ticksSinceOpen = ticks;
    (thing as Building_Door)?.ticksSinceOpen = ticks;
    // Only one of the two ticks assignments above takes effect, because the other cast gives null.
    thing.Draw();
}

ThingDef doorDef = new ThingDef { graphicData = new GraphicData { texPath = "Door/AdvancedDoor" } };
doorDef.comps.Add(new CompProperties_DoorExpandedFuckHardcodingThings { doorAsync = new GraphicData { texPath = "Door/AdvancedDoorAsync" } });
ResolveMakePlaceAndDraw(doorDef);
ResolveMakePlaceAndDraw(new ThingDef { thingClass = typeof(Building_AdvancedDoorAirlock), graphicData = new GraphicData { texPath = "Ship/AirlockL" } });
