/*
 * The kinds of player progress a race requirement can count.
 */
namespace Rendania.Model
{
    public enum RaceRequirementType
    {
        GamesWon,
        GamesPlayed,
        PowersUsed
    }
}
