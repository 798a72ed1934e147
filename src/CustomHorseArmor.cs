/*
 * Scales the armor value that Mission.ComputeBlowDamage receives by Values.Instance.ToddHoward
 * whenever the struck agent carries the Mountable flag.
 */
using HarmonyLib;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;

#pragma warning disable
namespace BetterArmor
{
    [HarmonyPatch(typeof(Mission))]
    class CustomHorseArmor
    {
        [HarmonyPrefix]
        [HarmonyPatch("ComputeBlowDamage")]
        static void Prefix(ref float armorAmountFloat, ref AgentFlag victimAgentFlag)
        {
            // A factor of exactly 1, the default, leaves armor unchanged, so the multiply is
            // skipped.
            if ((victimAgentFlag & AgentFlag.Mountable) > 0 && Values.Instance.ToddHoward != 1)
            {
                armorAmountFloat *= Values.Instance.ToddHoward;
            }
        }
    }
}
