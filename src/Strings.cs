using UnityEngine;

/// <summary>
/// Text shown for the race result. timeIsOut takes the place of a time.
/// </summary>
public static class Strings {  // Надписи для отображения результата гонки
    public static string playerLose = "YOU LOSE";
    public static string playerWin = "YOU WIN";
    public static string go = "GO";
    public static string timeIsOut = "--.--";
}
