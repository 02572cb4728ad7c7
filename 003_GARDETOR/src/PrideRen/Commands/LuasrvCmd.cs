using PrideRen.LuasrvMod;

namespace PrideRen.Commands
{
    /// <summary>
    /// A command the game server pushes; StreamLuasrv runs the class named for its cmd.
    /// </summary>
    public abstract class LuasrvCmd
    {
        protected readonly LuasrvModel model;

        protected LuasrvCmd(LuasrvModel model)
        {
            this.model = model;
        }

        public bool IsComplete { get; private set; }

        public abstract void Execute();

        protected void Complete()
        {
            IsComplete = true;
        }
    }
}
