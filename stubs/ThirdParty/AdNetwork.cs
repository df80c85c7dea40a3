// Stand-in for the ad networks that the settings' modes name and no SDK in the files covers: the "more apps" wall, the
// stage select's recommended ad, and the ads of a slot that has no Zucks or web-view component. Prints a line when an
// ad would show or hide.
using UnityEngine;

public static class AdNetwork
{
    public static void Show(string ad)
    {
        Engine.Print("ad: " + ad + " shown");
    }

    public static void Hide(string ad)
    {
        Engine.Print("ad: " + ad + " hidden");
    }
}
