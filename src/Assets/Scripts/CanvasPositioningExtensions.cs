using UnityEngine;
/// <summary>
/// Maps world, screen and viewport points onto a canvas. Results are in canvas units measured from
/// the canvas center.
/// </summary>
public static class CanvasPositioningExtensions
{
    //Convert the world position of object relative to specific camera to position on specific canvas
    public static Vector3 WorldToCanvasPosition(this Canvas canvas, Vector3 worldPosition, Camera camera = null)
    {
        // Camera.main is null when no camera is tagged MainCamera. The next line then throws.
        if (camera == null)
            camera = Camera.main;

        var viewportPosition = camera.WorldToViewportPoint(worldPosition);
        return canvas.ViewportToCanvasPosition(viewportPosition);
    }

    //Convert screen to canvas position
    public static Vector3 ScreenToCanvasPosition(this Canvas canvas, Vector3 screenPosition)
    {
        // Dividing pixels by the screen size gives 0..1 viewport coordinates. The input z is
        // dropped.
        var viewportPosition = new Vector3(screenPosition.x / Screen.width,
                                            screenPosition.y / Screen.height,
                                            0);
        return canvas.ViewportToCanvasPosition(viewportPosition);
    }

    //Convert the viewport position to position on canvas
    public static Vector3 ViewportToCanvasPosition(this Canvas canvas, Vector3 viewportPosition)
    {
        // Moves the origin to the viewport center. Example: viewport (1, 1) on an 800x600 canvas
        // gives (0.5, 0.5) scaled to (400, 300).
        var centerBasedViewPortPosition = viewportPosition - new Vector3(0.5f, 0.5f, 0);
        var canvasRect = canvas.GetComponent<RectTransform>();
        var scale = canvasRect.sizeDelta;

        // sizeDelta is a Vector2 widened with z = 0, so the returned z is always 0.
        return Vector3.Scale(centerBasedViewPortPosition, scale);
    }

}
