// Stand-in for the game's host: loads a module as the game does at start, then runs the hits
// read from standard input, one a line: damage type, magnitude, armour, victim (human or horse),
// skill bonus in percent.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using SandBox;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;

namespace Game
{
    public static class Host
    {
        public static void LoadModule(string moduleFolder)
        {
            var descriptor = new XmlDocument();
            descriptor.Load(Path.Combine(moduleFolder, "SubModule.xml"));
            foreach (XmlNode subModule in descriptor.SelectNodes("/Module/SubModules/SubModule"))
            {
                string dll = subModule.SelectSingleNode("DLLName/@value").Value;
                Assembly assembly = Assembly.LoadFrom(Path.Combine(moduleFolder, "bin", "Win64_Shipping_Client", dll));
                var instance = (MBSubModuleBase)Activator.CreateInstance(assembly.GetType(subModule.SelectSingleNode("SubModuleClassType/@value").Value, true));
                instance.OnSubModuleLoad();
            }
        }

        static void Main(string[] args)
        {
            LoadModule(args[0]);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] hit = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (hit.Length == 0)
                {
                    continue;
                }
                var damageType = (DamageTypes)Enum.Parse(typeof(DamageTypes), hit[0], true);
                AgentFlag victim = hit[3] == "horse" ? AgentFlag.Mountable : AgentFlag.None;
                Mission.ComputeBlowDamage(float.Parse(hit[2], CultureInfo.InvariantCulture), victim, damageType, float.Parse(hit[1], CultureInfo.InvariantCulture), out int inflicted, out int absorbed);
                var collisionData = new AttackCollisionData { InflictedDamage = inflicted, AbsorbedByArmor = absorbed };
                int damage = SandboxAgentApplyDamageModel.CalculateDamage(float.Parse(hit[4], CultureInfo.InvariantCulture), collisionData, null);
                Console.WriteLine($"{line.Trim()}: inflicted {inflicted}, absorbed by armour {absorbed}, damage {damage}");
            }
        }
    }
}
