/*
 * Takes over PlayableCard.TakeDamage when a hit would kill a living card that has Writhe. The
 * prefix decides the case. The coroutine it returns leaves the card at 1 health and turns the
 * excess damage into an attack loss. Every other case falls through to the normal method.
 */
using System.Collections;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace GALROVIA.Writhe
{
    [HarmonyPatch]
    public static class WrithePatch
    {
        /// <summary>
        /// Picks the overload that takes an int and an attacker card, so Harmony patches that exact
        /// method.
        /// </summary>
        static MethodBase TargetMethod()
        {
            return AccessTools.Method(typeof(PlayableCard), "TakeDamage",
                new[] { typeof(int), typeof(PlayableCard) });
        }

        [HarmonyPrefix]
        public static bool Prefix(PlayableCard __instance, int damage, PlayableCard attacker,
            ref IEnumerator __result)
        {
            if (__instance == null) return true;

            bool hasWrithe = __instance.HasAbility(WritheAPI.ability.Id);
            bool isAlive = !__instance.Dead;

            if (!hasWrithe || !isAlive) return true;
            if (damage <= 0) return true;

            int currentHealth = __instance.Health;
            // Negative attack counts as 0, so a card with no attack can absorb no excess.
            int currentAttack = Mathf.Max(0, __instance.Attack);

            // Only modify if this hit is lethal
            if (damage < currentHealth) return true;

            // Example: with health 3 and damage 5, healthDamage is 2 and overflow is 3. With
            // attack 3 the card is left at 1 health and 0 attack. With attack 2 the normal lethal
            // hit runs.
            int healthDamage = Mathf.Max(0, currentHealth - 1);
            int overflow = damage - healthDamage;

            if (overflow > currentAttack) return true;

            __result = WritheTakeDamageSequence(__instance, healthDamage, overflow, damage, attacker);
            // Returning false skips the original method, and the caller runs __result instead.
            return false;
        }

        private static IEnumerator WritheTakeDamageSequence(
            PlayableCard card, int healthDamage, int overflow, int originalDamage, PlayableCard attacker)
        {
            if (card == null || card.Dead) yield break;

            // Pre-trigger Writhe's visuals
            AbilityBehaviour writhe = card.GetComponent<WritheBehaviour>();
            MethodInfo preTriggerMethod = AccessTools.Method(typeof(AbilityBehaviour), "PreSuccessfulTriggerSequence");
            if (writhe != null && preTriggerMethod != null)
            {
                IEnumerator sequence = preTriggerMethod.Invoke(writhe, null) as IEnumerator;
                if (sequence != null)
                    yield return sequence;
            }

            // Checked again because the pre-trigger sequence yields, and the card may have died in
            // the meantime.
            if (card == null || card.Dead) yield break;

            if (healthDamage > 0)
                card.Status.damageTaken += healthDamage;

            if (card.Anim != null && card.Health > 0)
                card.Anim.PlayHitAnimation();

            if (overflow > 0)
            {
                var attackLoss = new CardModificationInfo { attackAdjustment = -overflow };
                card.AddTemporaryMod(attackLoss);
            }

            // Refreshes stats and visuals after both changes so the card shows its new health and
            // attack.
            card.OnStatsChanged();
            card.RenderCard();
            card.UpdateFaceUpOnBoardEffects();

            // The original is skipped, so this coroutine raises the TakeDamage and DealDamage
            // triggers itself.
            if (card.TriggerHandler.RespondsToTrigger(Trigger.TakeDamage, attacker))
                yield return card.TriggerHandler.OnTrigger(Trigger.TakeDamage, attacker);

            if (attacker != null)
            {
                if (attacker.TriggerHandler.RespondsToTrigger(Trigger.DealDamage, originalDamage, card))
                {
                    yield return attacker.TriggerHandler.OnTrigger(Trigger.DealDamage, originalDamage, card);
                }
                yield return GlobalTriggerHandler.Instance.TriggerCardsOnBoard(Trigger.OtherCardDealtDamage, false, attacker, attacker.Attack, card);
            }
        }
    }
}
