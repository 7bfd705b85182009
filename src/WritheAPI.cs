/*
 * Builds the Writhe ability's info, icons and rulebook text, registers it with the Inscryption API
 * under the GALROVIA prefix, and keeps the result in a static field. WritheBehaviour only reports
 * that ability's id. The damage handling lives in the TakeDamage prefix, which reads the same
 * field.
 */
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using static DiskCardGame.AbilityMetaCategory;

namespace GALROVIA.Writhe
{
    public static class WritheAPI
    {
        /// <summary>
        /// Null until Init runs. Both WritheBehaviour and the patch read its Id.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Writhe";
            info.rulebookName = "Writhe";
            info.metaCategories = new List<AbilityMetaCategory> { Part1Rulebook, Part1Modular };
            info.powerLevel = 3;
            info.opponentUsable = true;
            info.canStack = false;

            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Writhe.png");
            Texture2D pixTex = TextureHelper.GetImageAsTexture("GalroVia_Writhe_px.png");
            // The sprite spans the whole pixel texture, with its pivot at the centre.
            info.pixelIcon = Sprite.Create(
                pixTex,
                new Rect(0f, 0f, pixTex.width, pixTex.height),
                new Vector2(0.5f, 0.5f)
            );

            // Set description via reflection
            FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic);
            // If the private field is not found, the description stays unset and registration
            // still goes ahead.
            if (descField != null)
                descField.SetValue(info, "When [creature] would take lethal damage, it survives with 1 health and loses attack equal to the excess damage. If its attack is 0, it dies.");

            ability = AbilityManager.Add("GALROVIA", info, typeof(WritheBehaviour), tex);
        }
    }

    public class WritheBehaviour : AbilityBehaviour
    {
        public override Ability Ability => WritheAPI.ability.Id;
    }
}
