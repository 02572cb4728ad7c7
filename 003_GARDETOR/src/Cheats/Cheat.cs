using System;

namespace Cheats
{
    /// <summary>
    /// A named cheat that runs its action in the panel when opened.
    /// </summary>
    public class Cheat : ICheat
    {
        private readonly Action<CheatPanel> _open;

        public Cheat(string name, Action<CheatPanel> open)
        {
            Name = name;
            _open = open;
        }

        public string Name { get; private set; }

        public void Open(CheatPanel panel)
        {
            _open(panel);
        }
    }
}
