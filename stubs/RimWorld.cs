// Stand-in for RimWorld, the game: only the members the mod calls and what setting a door up needs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Verse
{
    public class Map
    {
    }

    public struct IntVec2
    {
        public int x;
        public int z;
    }

    public struct IntVec3
    {
        public int x;
        public int z;
    }

    public enum RotationDirection
    {
        Clockwise
    }

    public struct Rot4
    {
        private int rotInt;

        public Rot4(int newRot)
        {
            rotInt = newRot % 4;
        }

        public static Rot4 North => new Rot4(0);

        public bool IsHorizontal => rotInt == 1 || rotInt == 3;

        public Quaternion AsQuat => new Quaternion { angle = rotInt * 90f };

        public void Rotate(RotationDirection rotDir)
        {
            // Ignores rotDir and always turns clockwise, while RimWorld's Rotate also turns
            // counterclockwise.
            rotInt = (rotInt + 1) % 4;
        }
    }

    public enum AltitudeLayer
    {
        BuildingOnTop = 11
    }

    public static class Altitudes
    {
        /// <summary>
        /// Gives the layer's enum number itself, so BuildingOnTop gives a height of 11, while
        /// RimWorld spaces the layers by a small fixed step and gives much smaller heights.
        /// </summary>
        public static float AltitudeFor(this AltitudeLayer alt) => (float)alt;
    }

    public static class MeshPool
    {
        public static readonly Mesh plane10 = new Mesh();
    }

    public class Graphic
    {
        public string path;

        public Material MatAt(Rot4 rot, Thing thing = null) => new Material { name = path };
    }

    public class GraphicData
    {
        public string texPath;
        public Type graphicClass;
        public Vector2 drawSize = new Vector2 { x = 1f, y = 1f };
        public bool drawRotated, allowFlip, asymmetric;
        public float flipExtraRotation, onGroundRandomRotateAngle;
        public Vector3 drawOffset;
        public Vector3? drawOffsetNorth, drawOffsetEast, drawOffsetSouth, drawOffsetWest;
        public Color color, colorTwo;
        // Read by the game's renderer only; the mod copies them.
        public object shadowData, shaderType, shaderParameters, damageData, linkType, linkFlags, alphaGradient;

        public Graphic GraphicColoredFor(Thing t) => new Graphic { path = texPath };
    }

    public class CompProperties
    {
        public virtual void ResolveReferences(ThingDef parentDef)
        {
        }
    }

    public class ThingDef
    {
        public Type thingClass;
        public GraphicData graphicData;
        public IntVec2 Size = new IntVec2 { x = 1, z = 1 };
        public List<CompProperties> comps = new List<CompProperties>();

        public T GetCompProperties<T>() where T : CompProperties => comps.OfType<T>().FirstOrDefault();
    }

    public class Thing
    {
        public ThingDef def;

        public IntVec3 Position { get; set; }

        public Rot4 Rotation { get; set; }

        public Map Map { get; set; }

        public Vector3 DrawPos => new Vector3(Position.x + 0.5f, 0f, Position.z + 0.5f);

        public Graphic Graphic => def.graphicData.GraphicColoredFor(this);

        public virtual void Draw()
        {
        }
    }

    public class ThingWithComps : Thing
    {
        public void Comps_PostDraw()
        {
        }
    }

    public class Building : ThingWithComps
    {
    }
}

namespace RimWorld
{
    using Verse;

    public class Building_Door : Building
    {
        public int ticksSinceOpen;

        /// <summary>
        /// Fixed at 40 in this stub, while RimWorld works out a door's opening time from its door
        /// speed.
        /// </summary>
        public int TicksToOpenNow => 40;

        // The stand-in map has no walls to line a door up with.
        public static Rot4 DoorRotationAt(IntVec3 loc, Map map) => Rot4.North;
    }
}
