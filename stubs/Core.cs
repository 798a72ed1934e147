// Stand-in for the game's TaleWorlds.Core: only what the module calls, with a plain armour formula of its own.
using System.Runtime.CompilerServices;

namespace TaleWorlds.Core
{
    public enum DamageTypes
    {
        Invalid,
        Cut,
        Pierce,
        Blunt
    }

    public class WeaponComponentData
    {
    }

    public static class CombatStatCalculator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float ComputeRawDamageNew(DamageTypes damageType, float magnitude, float armorEffectiveness, float absorbedDamageRatio)
        {
            return magnitude * 100f / (100f + armorEffectiveness) * absorbedDamageRatio;
        }
    }
}
