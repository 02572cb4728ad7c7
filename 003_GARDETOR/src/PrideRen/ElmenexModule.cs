namespace PrideRen
{
    /// <summary>
    /// Starts the optional modules that a game module brings with it.
    /// </summary>
    public static class ElmenexModule
    {
        public static bool Register(IModule module)
        {
            return module.Init();
        }
    }
}
