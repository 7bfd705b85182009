/*
 * Registers the Writhe ability, then applies every Harmony patch in this assembly when the plugin
 * wakes, logging before and after.
 */
using BepInEx;
using HarmonyLib;

namespace GALROVIA.Writhe
{
    [BepInPlugin("GALROVIA.Writhe", "GALROVIA Writhe", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        public static BepInEx.Logging.ManualLogSource Log;

        private void Awake()
        {
            Log = Logger;
            Log.LogInfo("GALROVIA Writhe loading...");

            // Runs before patching so that the TakeDamage prefix never reads an unset ability.
            WritheAPI.Init();

            var harmony = new Harmony("GALROVIA.Writhe");
            harmony.PatchAll();

            Log.LogInfo("GALROVIA Writhe loaded.");
        }
    }
}
