using System;
using System.IO;
using Xunit;

// The tests share the module's patches and Values.Instance, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BetterArmor.Tests
{
    static class Module
    {
        // Loads the built module as the game does at start, once for all tests.
        static readonly Lazy<bool> Loaded = new Lazy<bool>(() =>
        {
            Game.Host.LoadModule(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../bin/Modules/BetterArmor"));
            return true;
        });

        public static void Load()
        {
            _ = Loaded.Value;
        }
    }
}
