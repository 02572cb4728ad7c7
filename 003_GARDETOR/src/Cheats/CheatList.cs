using UnityEngine;

namespace Cheats
{
    /// <summary>
    /// A named group of cheats: opened, it puts one button per cheat into the panel's grid.
    /// </summary>
    public class CheatList : ICheat
    {
        private readonly CheatListBuilder _builder;

        public CheatList(string name, CheatListBuilder builder)
        {
            Name = name;
            _builder = builder;
        }

        public string Name { get; private set; }

        public void Open(CheatPanel panel)
        {
            NGUITools.DestroyChildren(panel.grid.transform);
            foreach (ICheat cheat in _builder.Build())
            {
                GameObject item = Object.Instantiate(panel.button, panel.grid.transform);
                item.name = cheat.Name;
                item.SetActive(true);
                item.AddComponent<CheatButton>().Setup(cheat, panel);
            }
            panel.grid.Reposition();
        }
    }
}
