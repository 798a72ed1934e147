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
                // Applies the patch classes of BetterArmor.cs at load time, one for each game method.
                // CustomSMM, CustomSBD and CustomHorseArmor are earlier versions of them and are not applied.
                harmony.CreateClassProcessor(typeof(ComputeRawDamageNewPatch)).Patch();
                harmony.CreateClassProcessor(typeof(CalculateDamagePatch)).Patch();
                harmony.CreateClassProcessor(typeof(HorseArmorPatch)).Patch();
            }
            catch (Exception ex)
            {
                // The inner exception's message is logged; when there is none, the exception's own.
                Exception baseEx = ex.InnerException ?? ex;

                FileLog.Log(baseEx.Message);
            }
        }
    }
}
