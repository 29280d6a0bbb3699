/// <summary>
/// Half the screen's width and height in world units: an orthographic camera of size 5 at 16:9.
/// </summary>
public class TO
{
    public const float HEIGHT_HALF = 5f;
    public const float WIDTH_HALF = HEIGHT_HALF * 16f / 9f;
}
