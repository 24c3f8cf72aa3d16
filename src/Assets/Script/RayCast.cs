using UnityEngine;

public static class RayCastFunc
{
    public static RaycastHit2D Raycast(Vector2 pos, Vector2 offset, Vector2 rayDirection, float length, LayerMask layer)
    {
        return Physics2D.Raycast(pos + offset, rayDirection, length, layer);
    }

    /// <summary>
    /// Both offsets are relative to pos: the line runs from pos+offsetX to pos+offsetY.
    /// </summary>
    public static RaycastHit2D LineCast(Vector2 pos, Vector2 offsetX, Vector2 offsetY, LayerMask layer)
    {
        return Physics2D.Linecast(pos + offsetX, pos + offsetY, layer);
    }

    /// <summary>
    /// Targets behind the first wall are not returned; with no wall in range the full maxRayLength
    /// is used.
    /// </summary>
    public static RaycastHit2D RaycastView(Vector2 pos, Vector2 offset, Vector2 rayDirection, float maxRayLength, LayerMask layer)
    {
        float rayLength = maxRayLength;

        RaycastHit2D hitWithWall = Physics2D.Raycast(pos + offset, rayDirection, maxRayLength, LayerMask.GetMask("Wall"));

        if (hitWithWall.collider != null)
        {
            rayLength = hitWithWall.distance; // Adjust the length of the ray to the wall hit point
        }

        // Then perform the hit detection on the target layer with the adjusted rayLength
        RaycastHit2D hitWithTargetLayer = Physics2D.Raycast(pos + offset, rayDirection, rayLength, layer);

        return hitWithTargetLayer; // Return only the hit on the target layer
    }
}
