/// <summary>
/// The level being played and each level's data, indexed by level number - 1 for the 8 levels:
/// its time in seconds, objective, humans to run over (levels 3 and 4; the kill bar shows it on
/// levels 3, 4, 6, 7 and 8) and enemies to shoot (levels 6 to 8).
/// </summary>
public static class GameConstants
{
    public static int currentLevelNumber = 1;
    public static int deathCount;
    public static int[] timeLevelVise = { 120, 150, 180, 180, 200, 240, 270, 300 };
    public static string[] ObjectiveStrings =
    {
        "Pick up the passengers at the bus stop.",
        "Park the bus in the parking zone.",
        "Run over 3 humans.",
        "Run over 4 humans.",
        "Park the bus before the time runs out.",
        "Shoot down 3 enemies.",
        "Shoot down 4 enemies.",
        "Shoot down 5 enemies.",
    };
    public static int[] killCount = { 0, 0, 3, 4, 0, 3, 4, 5 };
    public static int[] EnemyCount = { 0, 0, 0, 0, 0, 3, 4, 5 };
}
