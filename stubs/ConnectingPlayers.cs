// Stand-in for the multiplayer match-up, a game server's work: not the service. It holds the
// matched players' names and picture numbers, which the host can set.
public static class ConnectingPlayers
{
    public static string Player_Name = "Player";
    public static string AiName = "Opponent";
    public static int PlayerPicNo = 0;
    public static int AiProfilePicNo = 1;
}
