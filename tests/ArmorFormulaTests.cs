using TaleWorlds.Core;
using Xunit;

namespace BetterArmor.Tests
{
    public class ArmorFormulaTests
    {
        // Cut, Pierce, Blunt, a type with no case of its own, and no armour; worked by hand from
        // BetterArmor.cs with the default values.
        [Theory]
        [InlineData(DamageTypes.Cut, 40f, 1f, 14.824f)]
        [InlineData(DamageTypes.Pierce, 40f, 1f, 22.256f)]
        [InlineData(DamageTypes.Blunt, 40f, 1f, 23.289f)]
        [InlineData(DamageTypes.Invalid, 40f, 1f, 13.561f)]
        [InlineData(DamageTypes.Cut, 0f, 0.5f, 30f)]
        public void ComputeRawDamageNewUsesTheArmorFormula(DamageTypes damageType, float armor, float absorbedDamageRatio, float expected)
        {
            Module.Load();
            Assert.Equal(expected, CombatStatCalculator.ComputeRawDamageNew(damageType, 60f, armor, absorbedDamageRatio), 3);
        }
    }
}
