/*
 * Checks that loading the BetterArmor module has set up Harmony patches on three game methods, and
 * that the patched CalculateDamage and ComputeBlowDamage follow the settings in Values.Instance.
 * Each test calls Module.Load first, because no patch exists before that call. The behaviour tests
 * change fields of the shared Values.Instance and restore the saved values in a finally block. A
 * failed assertion therefore does not leave changed settings for a later test.
 */
using HarmonyLib;
using SandBox;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;
using Xunit;

namespace BetterArmor.Tests
{
    public class PatchTests
    {
        [Fact]
        public void EachGameMethodHasOnePatchOfTheModule()
        {
            Module.Load();
            foreach (var method in new[] { AccessTools.Method(typeof(CombatStatCalculator), "ComputeRawDamageNew"), AccessTools.Method(typeof(SandboxAgentApplyDamageModel), "CalculateDamage"), AccessTools.Method(typeof(Mission), "ComputeBlowDamage") })
            {
                Patches patches = Harmony.GetPatchInfo(method);
                // Passes only if MyCustomDamage is the single Harmony owner of patches on the
                // method, so a patch from any other id on it fails the test.
                Assert.Equal(new[] { "MyCustomDamage" }, patches.Owners);
                // Transpilers and finalizers are not counted, so this requires exactly one prefix
                // or postfix.
                Assert.Equal(1, patches.Prefixes.Count + patches.Postfixes.Count);
            }
        }

        // 20 inflicted with 8 absorbed, raised by 50% to 30: the added 10 loses (int)(10 * 0.4 * 0.8) = 3
        // once; nothing is lost when nothing was added or when ArmorSkillDamageAbsorb is 0.
        [Theory]
        [InlineData(50f, 0.8f, 27)]
        [InlineData(0f, 0.8f, 20)]
        [InlineData(50f, 0f, 30)]
        public void ArmorAbsorbsPartOfTheSkillAddedDamage(float skillBonus, float armorSkillDamageAbsorb, int expected)
        {
            Module.Load();
            // The current value is saved before each case overwrites it.
            float absorbDefault = Values.Instance.ArmorSkillDamageAbsorb;
            Values.Instance.ArmorSkillDamageAbsorb = armorSkillDamageAbsorb;
            try
            {
                var collisionData = new AttackCollisionData { InflictedDamage = 20, AbsorbedByArmor = 8 };
                Assert.Equal(expected, SandboxAgentApplyDamageModel.CalculateDamage(skillBonus, collisionData, null));
            }
            finally
            {
                Values.Instance.ArmorSkillDamageAbsorb = absorbDefault;
            }
        }

        // Cut 60 against armour 40 gets 14.824 through; a horse's 15 becomes 10 + 2 * 15 = 40.
        [Fact]
        public void HorseArmorIsBasePlusScaled()
        {
            Module.Load();
            float baseDefault = Values.Instance.BasicHorseArmorAmount, scaleDefault = Values.Instance.ToddHoward;
            Values.Instance.BasicHorseArmorAmount = 10f;
            Values.Instance.ToddHoward = 2f;
            try
            {
                // Only the inflicted values are compared; the absorbed parts are discarded.
                Mission.ComputeBlowDamage(15f, AgentFlag.Mountable, DamageTypes.Cut, 60f, out int horseInflicted, out _);
                Mission.ComputeBlowDamage(40f, AgentFlag.None, DamageTypes.Cut, 60f, out int humanInflicted, out _);
                Assert.Equal(15, horseInflicted);
                Assert.Equal(15, humanInflicted);
            }
            finally
            {
                Values.Instance.BasicHorseArmorAmount = baseDefault;
                Values.Instance.ToddHoward = scaleDefault;
            }
        }
    }
}
