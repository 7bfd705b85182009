// Replacement for the game's modding API: the ability registry and the texture loader.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI.Card
{
    public static class AbilityManager
    {
        public record FullAbility(Ability Id, AbilityInfo Info, Type AbilityBehavior, Texture Texture);

        public static List<FullAbility> NewAbilities = new();

        public static FullAbility Add(string guid, AbilityInfo info, Type behavior, Texture texture)
        {
            var full = new FullAbility(Ability.NumAbilities + NewAbilities.Count + 1, info, behavior, texture);
            NewAbilities.Add(full);
            return full;
        }
    }
}

namespace InscryptionAPI.Helpers
{
    public static class TextureHelper
    {
        // Reads the PNG beside the plugin; its header holds the width and height.
        public static Texture2D GetImageAsTexture(string fileName)
        {
            byte[] png = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, fileName));
            return new Texture2D
            {
                width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)),
                height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)),
            };
        }
    }
}
