/// <summary>
/// Field-only holder: an id, width, height, padding, a size name and two vertical offsets.
/// </summary>
public class PresetCollagePic
{
    public int id;
    public int width;
    public int height;
    public int padding;
    public string collagePictureSizeName;
    public int verticalShift;
    public int topWidgetVerticalOffset;
}
