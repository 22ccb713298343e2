/*
 * Draws an airlock door as two panels that slide apart as it opens, one using the def's own
 * texture and one using a derived right-hand texture. The right-hand graphic is built on first use
 * and cached. Each Draw call rereads the door's rotation and the opening progress, then places
 * both panels at offsets in opposite directions.
 */
using System.Collections.Generic;
using RimWorld;
using Verse;
using UnityEngine;

namespace AdvancedDoorsSOS
{
    public class Building_AdvancedDoorAirlock : Building_ShipAirlock
    {
        private Graphic graphicIntRight;

        public Graphic DefaultGraphicRight
        {
            get
            {
                // Built once and cached, so later changes to the def's graphic data are not picked
                // up by this instance.
                if (graphicIntRight == null)
                { 
                    string rightFacingString = this.def.graphicData.texPath;
                    // Swaps the path's last character for "R", so "Doors/AirlockL" becomes
                    // "Doors/AirlockR"; an empty path makes Remove throw.
                    rightFacingString = rightFacingString.Remove(rightFacingString.Length - 1, 1) + "R"; 
                    // Copies the def's graphic settings field by field, but drawRotated is set to
                    // the opposite of the def's value.
                    GraphicData newDefGraphicData = new GraphicData()
                    {
                        texPath = rightFacingString,
                        graphicClass = this.def.graphicData.graphicClass,
                        allowFlip = this.def.graphicData.allowFlip,
                        alphaGradient = this.def.graphicData.alphaGradient,
                        asymmetric = this.def.graphicData.asymmetric,
                        color = this.def.graphicData.color,
                        colorTwo = this.def.graphicData.colorTwo,
                        damageData = this.def.graphicData.damageData,
                        drawOffset = this.def.graphicData.drawOffset,
                        drawOffsetEast = this.def.graphicData.drawOffsetEast,
                        drawOffsetNorth = this.def.graphicData.drawOffsetNorth,
                        drawOffsetSouth = this.def.graphicData.drawOffsetSouth,
                        drawOffsetWest = this.def.graphicData.drawOffsetWest,
                        drawRotated = !this.def.graphicData.drawRotated,
                        drawSize = this.def.graphicData.drawSize,
                        flipExtraRotation = this.def.graphicData.flipExtraRotation,
                        linkFlags = this.def.graphicData.linkFlags,
                        linkType = this.def.graphicData.linkType,
                        onGroundRandomRotateAngle = this.def.graphicData.onGroundRandomRotateAngle,
                        shaderParameters = this.def.graphicData.shaderParameters,
                        shaderType = this.def.graphicData.shaderType,
                        shadowData = this.def.graphicData.shadowData,
                    };

                    graphicIntRight = newDefGraphicData.GraphicColoredFor(this);
                }
                return graphicIntRight;
            }
        }

        public Graphic GraphicRight => DefaultGraphicRight;

        public override void Draw()
        {
            // Rotation is recomputed from the door's surroundings on every draw rather than kept
            // from placement.
            this.Rotation = Building_Door.DoorRotationAt(base.Position, base.Map);
            // Opening fraction clamped to 0..1; for example, 15 of 30 ticks gives 0.5, which
            // slides each panel 0.225 cells.
            float percentOpen = Mathf.Clamp01((float)this.ticksSinceOpen / this.TicksToOpenNow);
            float slideDistance = 0.45f * percentOpen;
            // Pass 0 draws the base graphic's panel and pass 1 the right-hand one, pushed the
            // opposite way.
            for (int r = 0; r < 2; r++)
            {
                Vector3 vector;
                Mesh mesh = MeshPool.plane10;
                Material material;
                if (r == 0)
                {
                    vector = new Vector3(0f, 0f, -1f);
                    material = Graphic.MatAt(this.Rotation);
                }
                else
                {
                    vector = new Vector3(0f, 0f, 1f);
                    material = GraphicRight.MatAt(this.Rotation);
                }
                Rot4 rotation = this.Rotation;
                // Turning the rotation clockwise makes the panels move sideways across the
                // doorway.
                rotation.Rotate(RotationDirection.Clockwise);
                vector = (rotation.AsQuat * vector);
                Vector3 drawPos = base.DrawPos;
                drawPos.y = ((AltitudeLayer)11).AltitudeFor();
                drawPos += vector * slideDistance;
                // A panel whose material is null is skipped, but the other panel is still drawn.
                if (material != null)
                {
                    Graphics.DrawMesh(mesh, drawPos, this.Rotation.AsQuat, material, 0);
                }
            }
            base.Comps_PostDraw();
        }
    }
}
