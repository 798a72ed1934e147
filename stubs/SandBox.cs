// Stand-in for the game's SandBox: only what the module calls.
using System.Runtime.CompilerServices;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;

namespace SandBox
{
    public static class SandboxAgentApplyDamageModel
    {
        // Raises the inflicted damage by the attacker's skill bonus, in percent.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CalculateDamage(float skillBonus, AttackCollisionData collisionData, WeaponComponentData weapon)
        {
            return (int)(collisionData.InflictedDamage * (100f + skillBonus) / 100f);
        }
    }
}
