// Stand-in for the game's backend account server: its leaderboard holds the player alone and its
// inbox is empty.
using System.Collections.Generic;

public static class Backend
{
    public static List<KeyValuePair<string, int>> GetLeaderboard(string nick) =>
        new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>(nick, 0) };

    /// <summary>The gifts of money waiting in the player's inbox.</summary>
    public static List<int> GetMessages() => new List<int>();
}
