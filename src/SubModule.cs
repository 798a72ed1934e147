using HarmonyLib;
using System;
using TaleWorlds.MountAndBlade;

namespace BetterArmor
{
    public class SubModule : MBSubModuleBase
    {
        protected override void OnSubModuleLoad()
        {
            base.OnSubModuleLoad();
            try
            {
                var harmony = new Harmony("MyCustomDamage");
                // Applies every Harmony patch class in this assembly at load time.
                harmony.PatchAll();
            }
            catch (Exception ex)
            {
                // Only the inner exception's message is logged; when there is none, the logged
                // message is null.
                Exception baseEx = ex.InnerException;

                FileLog.Log(baseEx?.Message);
            }
        }
    }
}
