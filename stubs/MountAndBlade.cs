// Stand-in for the game's TaleWorlds.MountAndBlade: only what the module calls.
using System;
using System.Runtime.CompilerServices;
using TaleWorlds.Core;

namespace TaleWorlds.MountAndBlade
{
    public abstract class MBSubModuleBase
    {
        protected internal virtual void OnSubModuleLoad()
        {
        }
    }

    [Flags]
    public enum AgentFlag
    {
        None = 0,
        Mountable = 1
    }

    public struct AttackCollisionData
    {
        public int InflictedDamage;
        public int AbsorbedByArmor;
    }

    public static class Mission
    {
        // Splits a blow's magnitude into the damage that gets through the victim's armour and
        // the part the armour absorbs.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ComputeBlowDamage(float armorAmountFloat, AgentFlag victimAgentFlag, DamageTypes damageType, float magnitude, out int inflictedDamage, out int absorbedByArmor)
        {
            inflictedDamage = (int)Math.Round(CombatStatCalculator.ComputeRawDamageNew(damageType, magnitude, armorAmountFloat, 1f));
            absorbedByArmor = Math.Max(0, (int)magnitude - inflictedDamage);
        }
    }
}
