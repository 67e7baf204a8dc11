using UnityEngine;

public class General
{

    // Get The width of the screen
    public static float GetScrWidth()
    {
        // Width in world units: the world x of the right screen edge minus that of the left edge.
        // Needs a camera tagged MainCamera, or Camera.main is null.
        return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0)).x -
                Camera.main.ScreenToWorldPoint(new Vector3(0, 0)).x;
    }

    // Get The height of the screen
    public static float GetScrHeight()
    {
        // Height in world units: the world y of the top screen edge minus that of the bottom edge.
        return Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height)).y -
                Camera.main.ScreenToWorldPoint(new Vector3(0, 0)).y;
    }

    // Get The West/Left Point of the screen
    public static float GetScrWestPoint()
    {
        // Screen pixel (0,0) is the bottom-left corner, so its world x is the left edge.
        return Camera.main.ScreenToWorldPoint(new Vector3(0, 0)).x;
    }

    // Get The East/Right Point of the screen
    public static float GetScrEastPoint()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0)).x;
    }

    // Get The South/Bottom Point of the screen
    public static float GetScrSouthPoint()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(0, 0)).y;
    }

    // Get The North/Top Point of the screen
    public static float GetScrNorthPoint()
    {
        // Screen.height is the top pixel row, so its world y is the top edge.
        return Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height)).y;
    }

    


}
