/// <summary>
/// The game's sound volumes, from 0 to 1.
/// </summary>
public class AudioController
{
    private static readonly AudioController _instance = new AudioController();

    public float volumeCommon = 1f;

    public static AudioController Get
    {
        get { return _instance; }
    }
}
