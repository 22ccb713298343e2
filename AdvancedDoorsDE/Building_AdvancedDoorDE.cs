/*
 * Renders a door whose two leaves can use different textures: the unflipped leaf uses a graphic
 * built from the optional doorAsync data, and the other leaf uses the building's normal graphic.
 * Draw works out how far open the door is, then draws each leaf through the static Draw. The
 * static Draw chooses offset, rotation and scale by door type. Draw then adds the frame and lets
 * the comps draw.
 */
using DoorsExpanded;
using Verse;
using RimWorld;
using UnityEngine;

namespace AdvancedDoorsDE
{
    public class Building_AdvancedDoorDE : Building_DoorExpanded
    {
		/// <summary>
		/// Cached result of DefaultGraphicRight, built on first read and reused after that.
		/// </summary>
		private Graphic graphicIntRight;

		public Graphic DefaultGraphicRight
		{
			get
			{
				if (graphicIntRight == null)
				{
					// Copies each field of props.doorAsync except drawRotated, which takes the
					// inverse of the main graphic's setting. This is only valid when
					// props.doorAsync is set, and Draw checks that before reading GraphicRight.
					var tempData = new GraphicData()
					{
						texPath = props.doorAsync.texPath,
						graphicClass = props.doorAsync.graphicClass,
						shadowData = props.doorAsync.shadowData,
						shaderType = props.doorAsync.shaderType,
						shaderParameters = props.doorAsync.shaderParameters,
						onGroundRandomRotateAngle = props.doorAsync.onGroundRandomRotateAngle,
						linkType = props.doorAsync.linkType,
						linkFlags = props.doorAsync.linkFlags,
						flipExtraRotation = props.doorAsync.flipExtraRotation,
						drawSize = props.doorAsync.drawSize,
						drawRotated = !def.graphicData.drawRotated,
						drawOffsetWest = props.doorAsync.drawOffsetWest,
						drawOffsetSouth = props.doorAsync.drawOffsetSouth,
						drawOffsetNorth = props.doorAsync.drawOffsetNorth,
						drawOffsetEast = props.doorAsync.drawOffsetEast,
						drawOffset = props.doorAsync.drawOffset,
						damageData = props.doorAsync.damageData,
						colorTwo = props.doorAsync.colorTwo,
						color = props.doorAsync.color,
						allowFlip = props.doorAsync.allowFlip,

					};
					graphicIntRight = tempData.GraphicColoredFor(this);
				}
				return graphicIntRight;
			}
		}

		public Graphic GraphicRight
		{
			get
			{
				return DefaultGraphicRight;
			}
		}


		public override void Draw()
		{
			float ticksToOpen = this.TicksToOpenNow;
			// Fraction open, from 0 to 1: 30 ticks into a 60-tick opening gives 0.5. A zero
			// opening time counts as fully open and avoids a division by zero.
			float percentOpen = (ticksToOpen == 0f) ? 1f : Mathf.Clamp01(this.ticksSinceOpen / ticksToOpen);
			Rot4 rot = DoorRotationAt(this.def, this.props, base.Position, base.Rotation, base.Map);
			// Writes the computed rotation back, so the building's Rotation matches what is drawn.
			base.Rotation = rot;
			Vector3 drawPos = DrawPos;
			drawPos.y = Altitudes.AltitudeFor(AltitudeLayer.BuildingOnTop);
			// Pass 0 draws the unflipped leaf and pass 1 the flipped one. Single doors stop after
			// pass 0, and only pass 0 records debug vectors.
			for (int i = 0; i < 2; i++)
			{
				bool flipped = i != 0;
				Material mat = (!flipped && this.props.doorAsync != null) ? this.GraphicRight.MatAt(rot, null) : this.Graphic.MatAt(rot, null);
				Building_AdvancedDoorDE.Draw(this.def, this.props, mat, drawPos, rot, percentOpen, flipped, (i == 0 && MoreDebugViewSettings.writeDoors) ? base.debugDrawVectors : null);
				if (this.props.singleDoor)
				{
					break;
				}
			}
			if (this.props.doorFrame != null)
			{
				Mesh mesh;
				Matrix4x4 matrix;
				Building_DoorExpanded.DrawFrameParams(this.def, this.props, drawPos, rot, false, out mesh, out matrix);
				Graphics.DrawMesh(mesh, matrix, this.props.doorFrame.GraphicColoredFor(this).MatAt(rot, null), 0);
				// The split frame is drawn only when a main frame exists.
				if (this.props.doorFrameSplit != null)
				{
					Building_DoorExpanded.DrawFrameParams(this.def, this.props, drawPos, rot, true, out mesh, out matrix);
					Graphics.DrawMesh(mesh, matrix, this.props.doorFrameSplit.GraphicColoredFor(this).MatAt(rot, null), 0);
				}
			}
			base.Comps_PostDraw();
		}

		internal static void Draw(ThingDef def, CompProperties_DoorExpanded props, Material material, Vector3 drawPos, Rot4 rotation, float percentOpen, bool flipped, Building_DoorExpanded.DebugDrawVectors drawVectors = null)
		{
			Mesh mesh;
			Quaternion quat;
			Vector3 offsetVector;
			Vector3 scaleVector;
			// Stretch-contract and extend-retract doors share one parameter routine; any other
			// type without its own case uses the sliding layout below.
			switch (props.doorType)
			{
			case DoorType.StretchContract:
			case DoorType.ExtendRetract:
				Building_DoorExpanded.DrawStretchParams(def, props, rotation, percentOpen, flipped, out mesh, out quat, out offsetVector, out scaleVector);
				break;
			case DoorType.DoubleSwing:
				Building_DoorExpanded.DrawDoubleSwingParams(def, props, drawPos, rotation, percentOpen, flipped, out mesh, out quat, out offsetVector, out scaleVector);
				break;
			default:
				Building_AdvancedDoorDE.DrawStandardParams(def, props, rotation, percentOpen, flipped, out mesh, out quat, out offsetVector, out scaleVector);
				break;
			}
			Vector3 pos = drawPos + offsetVector;
			// The type-specific offset is added to the draw position before the transform is
			// built, so the leaf moves in world space.
			Matrix4x4 matrix = Matrix4x4.TRS(pos, quat, scaleVector);
			Graphics.DrawMesh(mesh, matrix, material, 0);
			if (drawVectors != null)
			{
				drawVectors.percentOpen = percentOpen;
				drawVectors.offsetVector = offsetVector;
				drawVectors.scaleVector = scaleVector;
				drawVectors.graphicVector = pos;
			}
		}

		private static void DrawStandardParams(ThingDef def, CompProperties_DoorExpanded props, Rot4 rotation, float percentOpen, bool flipped, out Mesh mesh, out Quaternion rotQuat, out Vector3 offsetVector, out Vector3 scaleVector)
		{
			bool isHorizontal = rotation.IsHorizontal;
			if (!flipped)
			{
				// The unflipped leaf slides toward local -x and the flipped one toward +x, so a
				// double door parts from the middle.
				offsetVector = new Vector3(-1f, 0f, 0f);
				mesh = MeshPool.plane10;
			}
			else
			{
				offsetVector = new Vector3(1f, 0f, 0f);
				mesh = MeshPool.plane10;
			}
			rotQuat = rotation.AsQuat;
			// Turns the local slide direction into world space for the door's facing.
			offsetVector = rotQuat * offsetVector;
			// Slide distance grows with openness: a multiplier of 1, a door half open and a width
			// of 2 move the leaf 1 unit.
			float offsetDistance = props.doorOpenMultiplier * percentOpen * def.Size.x;
			offsetVector *= offsetDistance;
			Vector2 drawSize = (props.doorAsync ?? def.graphicData).drawSize;
			// With fixedPerspective, horizontal doors are drawn at double size.
			float perspectiveScale = (isHorizontal && props.fixedPerspective) ? 2f : 1f;
			scaleVector = new Vector3(drawSize.x * perspectiveScale, 1f, drawSize.y * perspectiveScale);
		}

	}
}
