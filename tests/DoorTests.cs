/*
 * Checks the advanced door and the airlock by what they draw. Each test resolves a def's comps,
 * places the door at (10, 5) with a set open time, and captures the lines that the stub DrawMesh
 * prints during Draw. The default door records a percentOpen of 0.5 at 20 of the stub's 40 opening
 * ticks, and its leaves sit 0.25 to either side of the centre (10.5, 5.5). The printed height of
 * 11 matches the stub's BuildingOnTop altitude.
 */
using System;
using System.IO;
using AdvancedDoorsDE;
using AdvancedDoorsSOS;
using DoorsExpanded;
using RimWorld;
using Verse;
using Xunit;

namespace AdvancedDoors.Tests
{
    public class DoorTests
    {
        private static ThingDef AdvancedDoorDef(Action<CompProperties_DoorExpanded> set = null)
        {
            // Starts from a door with an async leaf and an open multiplier of 0.5, and set can
            // change any of this before the comp joins the def.
            CompProperties_DoorExpanded props = new CompProperties_DoorExpandedFuckHardcodingThings { doorAsync = new GraphicData { texPath = "Door/Async" }, doorOpenMultiplier = 0.5f };
            set?.Invoke(props);
            ThingDef def = new ThingDef { graphicData = new GraphicData { texPath = "Door/Main" } };
            def.comps.Add(props);
            return def;
        }

        private static Thing Place(ThingDef def, int rotation = 0, int ticksSinceOpen = 20)
        {
            foreach (CompProperties comp in def.comps)
            {
                // Resolving comes first because the comp's ResolveReferences is what sets
                // def.thingClass, and CreateInstance needs that type.
                comp.ResolveReferences(def);
            }
            Thing door = (Thing)Activator.CreateInstance(def.thingClass);
            door.def = def;
            door.Position = new IntVec3 { x = 10, z = 5 };
            door.Rotation = new Rot4(rotation);
            door.Map = new Map();
            (door as Building_Door)?.ticksSinceOpen = ticksSinceOpen;
            (door as Building_DoorExpanded)?.ticksSinceOpen = ticksSinceOpen;
            return door;
        }

        private static string[] Draw(Thing door)
        {
            // The stub DrawMesh writes to the console, so output is redirected for this one Draw
            // call and restored before it is split into lines.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            door.Draw();
            Console.SetOut(console);
            return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void ResolvingTheCompGivesTheDefTheAdvancedDoor()
        {
            Assert.IsType<Building_AdvancedDoorDE>(Place(AdvancedDoorDef()));
        }

        [Fact]
        public void AdvancedDoorDrawsTheAsyncLeafAndTheDefLeafSlidApart()
        {
            Assert.Equal(new[] { "Door/Async (10.25, 11, 5.5) 0 (1, 1, 1)", "Door/Main (10.75, 11, 5.5) 0 (1, 1, 1)" }, Draw(Place(AdvancedDoorDef())));
        }

        [Fact]
        public void AirlockDrawsTheLeftLeafAndTheRightLeafFromThePathEndingInR()
        {
            ThingDef def = new ThingDef { thingClass = typeof(Building_AdvancedDoorAirlock), graphicData = new GraphicData { texPath = "Ship/AirlockL" } };
            // At 40 ticks the airlock is fully open, and its leaves sit 0.45 to either side of
            // 10.5.
            Assert.Equal(new[] { "Ship/AirlockL (10.05, 11, 5.5) 0 (1, 1, 1)", "Ship/AirlockR (10.95, 11, 5.5) 0 (1, 1, 1)" }, Draw(Place(def, 0, 40)));
        }

        [Fact]
        public void SingleDoorAndStretchDoorWithoutDoorAsync()
        {
            Assert.Equal(new[] { "Door/Async (10.25, 11, 5.5) 0 (1, 1, 1)" }, Draw(Place(AdvancedDoorDef(p => p.singleDoor = true))));
            Assert.Equal("Door/Main (10.25, 11, 5.5) 0 (1, 1, 1)", Draw(Place(AdvancedDoorDef(p => p.doorAsync = null)))[0]);
            ThingDef stretch = AdvancedDoorDef(p => { p.doorAsync = null; p.doorType = DoorType.StretchContract; });
            // This matches DrawStretchParams at a percentOpen of 0.5: the offsets are ∓1×0.5/2 =
            // ∓0.25 and the width is 1×(1−0.5) = 0.5.
            Assert.Equal(new[] { "Door/Main (10.25, 11, 5.5) 0 (0.5, 1, 1)", "Door/Main (10.75, 11, 5.5) 0 (0.5, 1, 1)" }, Draw(Place(stretch)));
        }

        [Fact]
        public void FrameIsDrawnAfterTheLeavesAndTheSplitFrameOnlyWhenSet()
        {
            ThingDef def = AdvancedDoorDef(p => { p.doorFrame = new GraphicData { texPath = "Door/Frame" }; p.doorFrameSplit = new GraphicData { texPath = "Door/Split" }; });
            // The range [2..] skips the two leaf lines, and the split frame is the same frame
            // turned by 180 degrees.
            Assert.Equal(new[] { "Door/Frame (10.5, 11, 5.5) 0 (1, 1, 1)", "Door/Split (10.5, 11, 5.5) 180 (1, 1, 1)" }, Draw(Place(def))[2..]);
            def.GetCompProperties<CompProperties_DoorExpanded>().doorFrameSplit = null;
            // Without doorFrameSplit, only the two leaves and the frame are drawn.
            Assert.Equal(3, Draw(Place(def)).Length);
        }

        [Fact]
        public void FixedPerspectiveDoublesTheLeavesOfAHorizontalDoorOnly()
        {
            ThingDef def = AdvancedDoorDef(p => p.fixedPerspective = true);
            // Rotation 1 is horizontal, and 5.75 fits the offset (-0.25, 0, 0) turned 90 degrees
            // by the stub Quaternion: z' = 0 − (−0.25)·sin 90 = 0.25.
            Assert.Equal("Door/Async (10.5, 11, 5.75) 90 (2, 1, 2)", Draw(Place(def, 1))[0]);
            // Rotation 2 is not horizontal, so the leaf keeps unit scale.
            Assert.EndsWith(" (1, 1, 1)", Draw(Place(def, 2))[0]);
        }

        [Fact]
        public void WriteDoorsRecordsTheFirstLeafOnly()
        {
            Building_DoorExpanded door = (Building_DoorExpanded)Place(AdvancedDoorDef());
            Draw(door);
            Assert.Equal(0f, door.debugDrawVectors.percentOpen);
            MoreDebugViewSettings.writeDoors = true;
            Draw(door);
            // This is reset at once because writeDoors is static and would otherwise affect later
            // draws.
            MoreDebugViewSettings.writeDoors = false;
            Assert.Equal(0.5f, door.debugDrawVectors.percentOpen);
            // The value kept is the first leaf's position, 10.5 − 0.25, and not the second leaf's
            // 10.75.
            Assert.Equal("(10.25, 11, 5.5)", door.debugDrawVectors.graphicVector.ToString());
            Assert.Equal("(-0.25, 0, 0)", door.debugDrawVectors.offsetVector.ToString());
        }
    }
}
