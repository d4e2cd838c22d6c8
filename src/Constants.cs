/*
 * Holds the shared cargo colours and level-scene numbers behind getters.
 */
using UnityEngine;

public static class Constants
{

    /// <summary>
    /// Dock2D compares sprite colours against these exact values to tell which count a pop-up line
    /// shows, so changing one affects that lookup as well as the display.
    /// </summary>
    private static Color CARGO_RED = new Color32(255, 19, 19, 255);
    private static Color CARGO_BLUE = new Color32(83, 83, 255, 255);
    private static Color CARGO_YELLOW = new Color32(217, 255, 41, 255);

    private const int LEVEL_SCENE_START = 7;
    private const int TOTAL_LEVELS = 30;

    public static Color GetCargoRed() { return CARGO_RED; }
    public static Color GetCargoBlue() { return CARGO_BLUE; }
    public static Color GetCargoYellow() { return CARGO_YELLOW; }

    public static int GetLevelSceneStart() { return LEVEL_SCENE_START; }
    public static int GetTotalLevels() { return TOTAL_LEVELS; }

}
