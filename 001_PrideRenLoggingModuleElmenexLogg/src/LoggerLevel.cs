/// <summary>
/// Log levels; a lower value is more severe.
/// </summary>
public class LoggerLevel
{
    /// <summary>
    /// A level's Value is compared with Logs.LevelFilter, and a record is written only when its
    /// Value is at or below the filter.
    /// </summary>
    public sealed class Level
    {
        public uint Value { get; private set; }
        public string Name { get; private set; }

        public Level(uint value, string name)
        {
            Value = value;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// For example, a filter of 200 keeps FATAL through UNITY_WARNING (0 to 210) and drops SYSTEM
    /// (300) and everything above. The default filter keeps all levels.
    /// </summary>
    public static readonly Level FATAL = new Level(0, "FATAL");
    public static readonly Level ERROR = new Level(100, "ERROR");
    public static readonly Level UNITY_ERROR = new Level(110, "UNITY_ERROR");
    public static readonly Level ASSET_ERROR = new Level(120, "ASSET_ERROR");
    public static readonly Level WARNING = new Level(200, "WARNING");
    public static readonly Level UNITY_WARNING = new Level(210, "UNITY_WARNING");
    public static readonly Level SYSTEM = new Level(300, "SYSTEM");
    public static readonly Level INFO = new Level(400, "INFO");
    public static readonly Level UNITY_LOG = new Level(500, "UNITY_LOG");
    public static readonly Level PHP_REQUEST = new Level(900, "PHP_REQUEST");
    public static readonly Level SYNC_SERVER_DATA = new Level(1000, "SYNC_SERVER_DATA");
}
