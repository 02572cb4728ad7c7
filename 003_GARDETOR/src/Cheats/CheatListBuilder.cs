using System.Collections.Generic;

namespace Cheats
{
    /// <summary>
    /// Makes the cheats of a <see cref="CheatList"/>.
    /// </summary>
    public abstract class CheatListBuilder
    {
        public abstract List<ICheat> Build();
    }

    /// <summary>
    /// The cheats added to it, in order.
    /// </summary>
    public class SimpleCheatListBuilder : CheatListBuilder
    {
        private readonly List<ICheat> _cheats = new List<ICheat>();

        public void AddCheat(ICheat cheat)
        {
            _cheats.Add(cheat);
        }

        public override List<ICheat> Build()
        {
            return _cheats;
        }
    }
}
