/*
 * Wraps the engine's random range and converts a world point to local coordinates in a
 * RectTransform.
 */
using UnityEngine;

public static class Helper
{
    public static int RandomRange(int min, int max)
    {
        // The int overload excludes max, so (0, 5) gives 0 to 4.
        return Random.Range(min, max);
    }

    public static void WorldPoint2RectLocalPoint(Vector2 worldPoint, Camera cam, RectTransform rect, out Vector2 localPoint)
    {
        Vector2 screenPoint = cam.WorldToScreenPoint(worldPoint);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screenPoint, null, out localPoint);
    }
}
