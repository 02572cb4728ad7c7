/*
 * Contract for a cheat entry that has a name and opens itself into a given CheatPanel.
 */
namespace Cheats
{
    public interface ICheat
    {
        string Name { get; }

        void Open(CheatPanel panel);
    }
}
