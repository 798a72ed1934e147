/*
 * Holds the tuning factors that the damage patches read through one lazily created shared
 * instance. The fields are public and mutable, so a change made through Values.Instance reaches
 * every later call that reads it.
 */
namespace BetterArmor
{
    public class Values
    {
        /// <summary>
        /// The instance is created on first access, without locking.
        /// </summary>
        public static Values Instance { get { if (_instance == null) _instance = new Values(); return _instance; } }

        public float BluntFactorCut = 0.3f;
        public float BluntFactorPierce = 0.6f;
        public float BluntFactorBlunt = 0.9f;

        public float ArmorAbsorbFactor = 1.75f;
        public float BasicArmorEffectiveness = 20f;

        public float ArmorThresholdFactorPierce = 0.2f;
        public float ArmorThresholdFactorCut = 0.5f;
        public float ArmorThresholdFactorBlunt = 0.3f;

        public float ArmorSkillDamageAbsorb = 0.8f;
        public float ToddHoward = 1f;
        public float BasicHorseArmorAmount = 0f;
        public float p = 0.01f;
        static Values _instance = null;
    }
}
