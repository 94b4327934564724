// Stand-in for the Touch controllers: a press is seen by GetDown in the next frame only.
using System.Collections.Generic;

public static class OVRInput
{
    public enum Button { PrimaryIndexTrigger }
    public enum Controller { LTouch, RTouch }

    static HashSet<(Button, Controller)> pressed = new(), down = new();

    public static bool GetDown(Button button, Controller controller) => down.Contains((button, controller));

    public static void Press(Button button, Controller controller) => pressed.Add((button, controller));

    internal static void NextFrame() { down = pressed; pressed = new(); }
}
