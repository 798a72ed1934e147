/*
 * Harmony patches reshape combat damage, each reading its tuning numbers from Values.Instance. A
 * prefix replaces the raw-damage formula outright. A postfix takes back part of the damage added
 * on top of the inflicted damage, in proportion to how much armor absorbed. A prefix rewrites the
 * armor amount for mountable victims before blow damage is computed.
 */
using System;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;
using HarmonyLib;
using SandBox;

namespace BetterArmor
{

    // Replace armor calculation formulae
    [HarmonyPatch(typeof(CombatStatCalculator))]
    class ComputeRawDamageNewPatch
    {
        [HarmonyPrefix]
        [HarmonyPatch("ComputeRawDamageNew")]
        static bool Prefix(ref float __result, DamageTypes damageType, float magnitude, float armorEffectiveness, float absorbedDamageRatio)
        {
            // With zero armor the formula is skipped and only absorbedDamageRatio scales the
            // magnitude.
            if (armorEffectiveness == 0f)
            {
                __result = magnitude * absorbedDamageRatio;
                return false;
            }

            // These defaults apply to any damage type other than Cut, Pierce or Blunt.
            float bluntFactor = 0.2f;
            float armorThresholdFactor = 0.5f;

            switch (damageType)
            {
                case DamageTypes.Cut:
                    bluntFactor = Values.Instance.BluntFactorCut;
                    armorThresholdFactor = Values.Instance.ArmorThresholdFactorCut;
                    break;
                case DamageTypes.Pierce:
                    bluntFactor = Values.Instance.BluntFactorPierce;
                    armorThresholdFactor = Values.Instance.ArmorThresholdFactorPierce;
                    break;
                case DamageTypes.Blunt:
                    bluntFactor = Values.Instance.BluntFactorBlunt;
                    armorThresholdFactor = Values.Instance.ArmorThresholdFactorBlunt;
                    break;
            }

            float bluntDamage = magnitude * bluntFactor;
            // If BasicArmorEffectiveness is 0 and ArmorAbsorbFactor is 1, armor 50 gives 100/150,
            // about 0.67.
            float armorRatio = 100f / (100f + Values.Instance.BasicArmorEffectiveness + (armorEffectiveness * Values.Instance.ArmorAbsorbFactor));
            float rawDamage = bluntDamage * armorRatio;
            // The clamp stops the threshold subtraction from turning heavy armor into negative
            // damage.
            float damageNoBlunt = Math.Max(0f, (magnitude * armorRatio) - (armorEffectiveness * armorThresholdFactor));
            rawDamage += damageNoBlunt * (1f - bluntFactor);
            // The multiplier grows with armor, and a lower threshold factor cuts it by up to 30
            // percent.
            float armorMult = (0.1f + (0.008f * armorEffectiveness) + (0.001f * (rawDamage - 10f))) * (1f - (0.3f * (1f - armorThresholdFactor)));
            // This pulls damage toward 10, so results below 10 are raised, not lowered.
            rawDamage -= armorMult * (rawDamage - 10f);
            __result = rawDamage * absorbedDamageRatio;
            // Returning false skips the game's own calculation.
            return false;
        }
    }

    // Make armor directly absorb part of the added damage
    [HarmonyPatch(typeof(SandboxAgentApplyDamageModel))]
    class CalculateDamagePatch
    {
        [HarmonyPostfix]
        [HarmonyPatch("CalculateDamage")]
        static void Postfix(ref int __result, AttackCollisionData collisionData, WeaponComponentData weapon)
        {
            int addedDamage = __result - collisionData.InflictedDamage;
            if (addedDamage > 0 && collisionData.InflictedDamage > 0 && Values.Instance.ArmorSkillDamageAbsorb > 0f)
            {
                // The clamp keeps the ratio at most 1: absorbed 30 of 60 inflicted at factor 1
                // gives 0.5, so 20 added damage loses 10.
                int armorAbsorbed = Math.Min(collisionData.AbsorbedByArmor, collisionData.InflictedDamage);
                float ratio = (float)armorAbsorbed / collisionData.InflictedDamage;
                ratio = Math.Min(ratio * Values.Instance.ArmorSkillDamageAbsorb, 1f);

                // The cast truncates, so small products absorb nothing.
                int absorb = (int)(addedDamage * ratio);
                if (absorb > 0)
                {
                    __result -= absorb;
                }
            }
        }
    }

    // Base and scaled horse armor
    [HarmonyPatch(typeof(Mission))]
    class HorseArmorPatch
    {
        [HarmonyPrefix]
        [HarmonyPatch("ComputeBlowDamage")]
        static void Prefix(ref float armorAmountFloat, ref AgentFlag victimAgentFlag)
        {
            // Only mountable victims change; with base 10, ToddHoward 2 and armor 20 the result is
            // 50.
            if (victimAgentFlag.HasFlag(AgentFlag.Mountable))
            {
                armorAmountFloat = Values.Instance.BasicHorseArmorAmount + (Values.Instance.ToddHoward * armorAmountFloat);
            }
        }
    }
}
