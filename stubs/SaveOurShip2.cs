// Stand-in for Save Our Ship 2: only the airlock class the mod derives from.
namespace RimWorld
{
    /// <summary>
    /// Empty here. The Save Our Ship 2 airlock has members of its own.
    /// </summary>
    public class Building_ShipAirlock : Building_Door
    {
    }
}
