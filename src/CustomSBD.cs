/*
 * Trims the extra damage that SandboxAgentApplyDamageModel.CalculateDamage adds on top of the
 * collision's inflicted damage, in proportion to the share of the blow that armor absorbed.
 */
using HarmonyLib;
using SandBox;
using System;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;

namespace BetterArmor
{
    [HarmonyPatch(typeof(SandboxAgentApplyDamageModel))]
    class CustomSBD
    {
        [HarmonyPostfix]
        [HarmonyPatch("CalculateDamage")]
        static void Postfix(ref int __result, AttackCollisionData collisionData, WeaponComponentData weapon)
        {
            int damageDiff = __result - collisionData.InflictedDamage;

            // Requiring inflicted damage above zero keeps the division below from dividing by
            // zero.
            if (damageDiff > 0 && collisionData.InflictedDamage > 0 && Values.Instance.ArmorSkillDamageAbsorb > 0)
            {
                // Capping the absorbed amount at the inflicted damage keeps the ratio at most 1
                // before it is scaled.
                int armorAbs = Math.Min(collisionData.AbsorbedByArmor, collisionData.InflictedDamage);
                float ratioAbs = (float)armorAbs / collisionData.InflictedDamage;
                ratioAbs = Math.Min(ratioAbs * Values.Instance.ArmorSkillDamageAbsorb, 1);

                // Example: result 60, inflicted 40 and absorbed 20 give a diff of 20 and a ratio
                // of 0.5 × 0.8 = 0.4, so 8 is cut and 52 is returned. The int cast truncates.
                int newArmorAbsorb = (int)(damageDiff * ratioAbs);
                if (newArmorAbsorb > 0)
                {
                    __result -= newArmorAbsorb;
                }
            }
        }

    }
}
