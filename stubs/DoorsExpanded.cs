// Stand-in for Doors Expanded, the mod that AdvancedDoorsDE plugs into: only the members it calls.
using UnityEngine;
using Verse;

namespace DoorsExpanded
{
    public enum DoorType
    {
        Standard,
        StretchContract,
        ExtendRetract,
        DoubleSwing
    }

    public static class MoreDebugViewSettings
    {
        public static bool writeDoors;
    }

    public class CompProperties_DoorExpanded : CompProperties
    {
        public GraphicData doorAsync, doorFrame, doorFrameSplit;
        public DoorType doorType;
        public bool singleDoor, fixedPerspective;
        public float doorOpenMultiplier = 0.45f;

        public override void ResolveReferences(ThingDef parentDef)
        {
            base.ResolveReferences(parentDef);
            parentDef.thingClass = typeof(Building_DoorExpanded);
        }
    }

    public class Building_DoorExpanded : Building
    {
        public int ticksSinceOpen;
        public DebugDrawVectors debugDrawVectors = new DebugDrawVectors();

        public CompProperties_DoorExpanded props => def.GetCompProperties<CompProperties_DoorExpanded>();

        /// <summary>
        /// Fixed at 40 in this stub, while the Doors Expanded door works out its opening time from
        /// the game's door speed.
        /// </summary>
        public int TicksToOpenNow => 40;

        public class DebugDrawVectors
        {
            public float percentOpen;
            public Vector3 offsetVector, scaleVector, graphicVector;
        }

        public static Rot4 DoorRotationAt(ThingDef def, CompProperties_DoorExpanded props, IntVec3 loc, Rot4 rot, Map map) => rot;

        // Leaves shrink toward their sides.
        public static void DrawStretchParams(ThingDef def, CompProperties_DoorExpanded props, Rot4 rotation, float percentOpen, bool flipped, out Mesh mesh, out Quaternion rotQuat, out Vector3 offsetVector, out Vector3 scaleVector)
        {
            Vector2 drawSize = def.graphicData.drawSize;
            float side = flipped ? 1f : -1f;
            mesh = MeshPool.plane10;
            rotQuat = rotation.AsQuat;
            offsetVector = rotQuat * new Vector3(side * drawSize.x * percentOpen / 2f, 0f, 0f);
            scaleVector = new Vector3(drawSize.x * (1f - percentOpen), 1f, drawSize.y);
        }

        // Leaves turn about their hinges.
        public static void DrawDoubleSwingParams(ThingDef def, CompProperties_DoorExpanded props, Vector3 drawPos, Rot4 rotation, float percentOpen, bool flipped, out Mesh mesh, out Quaternion rotQuat, out Vector3 offsetVector, out Vector3 scaleVector)
        {
            Vector2 drawSize = def.graphicData.drawSize;
            float side = flipped ? 1f : -1f;
            Vector3 hinge = new Vector3(side * drawSize.x / 2f, 0f, 0f);
            Quaternion swing = new Quaternion { angle = side * 90f * percentOpen };
            mesh = MeshPool.plane10;
            rotQuat = new Quaternion { angle = rotation.AsQuat.angle + swing.angle };
            offsetVector = rotation.AsQuat * (hinge + swing * (hinge * -1f));
            scaleVector = new Vector3(drawSize.x, 1f, drawSize.y);
        }

        // The split half is the frame turned round.
        public static void DrawFrameParams(ThingDef def, CompProperties_DoorExpanded props, Vector3 drawPos, Rot4 rotation, bool split, out Mesh mesh, out Matrix4x4 matrix)
        {
            Vector2 drawSize = (split ? props.doorFrameSplit : props.doorFrame).drawSize;
            mesh = MeshPool.plane10;
            matrix = Matrix4x4.TRS(drawPos, new Quaternion { angle = rotation.AsQuat.angle + (split ? 180f : 0f) }, new Vector3(drawSize.x, 1f, drawSize.y));
        }
    }
}
