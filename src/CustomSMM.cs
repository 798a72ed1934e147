/*
 * Replaces CombatStatCalculator.ComputeRawDamageNew entirely, since returning false from a Harmony
 * prefix skips the game's method. Damage is rebuilt from a blunt share and an armor-thresholded
 * sharp share, using factors read from Values.Instance.
 */
using HarmonyLib;
using TaleWorlds.Core;

namespace BetterArmor
{
    [HarmonyPatch(typeof(CombatStatCalculator))]
    class CustomSMM
    {
        [HarmonyPrefix]
        [HarmonyPatch("ComputeRawDamageNew")]
        static bool Prefix(ref float __result, DamageTypes damageType, float magnitude, float armorEffectiveness, float absorbedDamageRatio)
        {
            // Without armor, only the absorbed-damage ratio scales the magnitude, and every factor
            // below is bypassed.
            if (armorEffectiveness == 0f)
            {
                __result = magnitude * absorbedDamageRatio;
                return false;
            }

            // These defaults stay for any damage type other than Cut, Pierce and Blunt.
            float bluntFactor = 0.2f;
            float armorThresholdFactor = 0.5f;

            switch (damageType)
            {
                case (DamageTypes.Cut):
                    bluntFactor = Values.Instance.BluntFactorCut;
                    armorThresholdFactor = Values.Instance.ArmorThresholdFactorCut;
                    break;
                case (DamageTypes.Pierce):
                    bluntFactor = Values.Instance.BluntFactorPierce;
                    armorThresholdFactor = Values.Instance.ArmorThresholdFactorPierce;
                    break;
                case (DamageTypes.Blunt):
                    bluntFactor = Values.Instance.BluntFactorBlunt;
                    armorThresholdFactor = Values.Instance.ArmorThresholdFactorBlunt;
                    break;
            }

            float damageNormal = magnitude * bluntFactor;

            // Example for Cut with magnitude 100, armor 40 and default values: ratio = 100 / (120
            // + 70) ≈ 0.526.
            float formulaRatio = 100f / (120f + armorEffectiveness * Values.Instance.ArmorAbsorbFactor);

            float rawDamage = damageNormal * formulaRatio;

            // Continuing: the blunt part is 30 × 0.526 ≈ 15.8. The sharp part is max(0, 52.6 − 20)
            // = 32.6, and 0.7 of it is added, giving ≈ 38.6.
            float damageSharp = System.Math.Max(0.0f, magnitude * formulaRatio - armorEffectiveness * armorThresholdFactor);

            rawDamage += damageSharp * (1.0f - bluntFactor);
            float flatAbsorbReduction = (0.1f + 0.008f * armorEffectiveness + 0.001f * (rawDamage - 10.0f)) * (1.0f - 0.3f * (1 - armorThresholdFactor));
            // Continuing: reduction ≈ (0.1 + 0.32 + 0.029) × 0.85 ≈ 0.381, so the damage becomes
            // 38.6 − 0.381 × 28.6 ≈ 27.7. With positive armor and default factors, damage under 10
            // makes this step add damage instead.
            rawDamage -= flatAbsorbReduction * (rawDamage - 10.0f);

            __result = rawDamage * absorbedDamageRatio;
            return false;
        }

    }
}
