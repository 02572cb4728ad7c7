/// <summary>
/// Quality codes are distinct powers of two from 1 to 128, so several fit into one int without
/// overlap, e.g. Green | Blue = 2 | 4 = 6.
/// </summary>
public static class ItemQualityCodes
{
    public const int Gray = 1;
    public const int Green = 2;
    public const int Blue = 4;
    public const int Orange = 8;
    public const int Violet = 16;
    public const int Cian = 32;
    public const int Red = 64;
    public const int Yellow = 128;
}
