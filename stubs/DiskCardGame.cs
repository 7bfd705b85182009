// Stand-in for the card game's own classes. Rendering is not rebuilt, and the trigger handlers
// only keep each trigger raised with its arguments, in order.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace DiskCardGame
{
    public enum Ability { None, NumAbilities }

    public enum AbilityMetaCategory { Part1Rulebook, Part1Modular }

    public enum Trigger { TakeDamage, DealDamage, OtherCardDealtDamage }

    public class AbilityInfo : ScriptableObject
    {
        public string rulebookName;
        protected string rulebookDescription;
        public List<AbilityMetaCategory> metaCategories;
        public int powerLevel;
        public bool opponentUsable, canStack;
        public Sprite pixelIcon;
    }

    public abstract class AbilityBehaviour : MonoBehaviour
    {
        public bool preTriggered;

        public abstract Ability Ability { get; }

        protected IEnumerator PreSuccessfulTriggerSequence()
        {
            preTriggered = true;
            yield break;
        }
    }

    public class CardModificationInfo
    {
        public int attackAdjustment;
    }

    public class CardStatus
    {
        public int damageTaken;
    }

    public class CardAnimation
    {
        public void PlayHitAnimation() { }
    }

    public class TriggerHandler
    {
        public List<(Trigger, object[])> raised = new();

        public bool RespondsToTrigger(Trigger trigger, params object[] args) => true;

        public IEnumerator OnTrigger(Trigger trigger, params object[] args)
        {
            raised.Add((trigger, args));
            yield break;
        }
    }

    public class GlobalTriggerHandler : TriggerHandler
    {
        public static GlobalTriggerHandler Instance = new();

        public IEnumerator TriggerCardsOnBoard(Trigger trigger, bool triggerFacedown, params object[] args) =>
            OnTrigger(trigger, args);
    }

    public class PlayableCard : MonoBehaviour
    {
        public int health, attack;
        public bool Dead;
        public List<Ability> abilities = new();
        public List<CardModificationInfo> temporaryMods = new();
        public CardStatus Status = new();
        public CardAnimation Anim = new();
        public TriggerHandler TriggerHandler = new();

        public int Health => health - Status.damageTaken;

        public int Attack => attack + temporaryMods.Sum(mod => mod.attackAdjustment);

        public bool HasAbility(Ability ability) => abilities.Contains(ability);

        public void AddTemporaryMod(CardModificationInfo mod) => temporaryMods.Add(mod);

        public void OnStatsChanged() { }

        public void RenderCard() { }

        public void UpdateFaceUpOnBoardEffects() { }

        // Not inlined, so that callers reach the Harmony patch.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator TakeDamage(int damage, PlayableCard attacker)
        {
            // This stub only adds the damage, plays the hit and sets Dead at or below zero health;
            // the game's own TakeDamage also raises the damage triggers and makes the card die.
            Status.damageTaken += damage;
            Anim.PlayHitAnimation();
            Dead = Health <= 0;
            yield break;
        }
    }
}
