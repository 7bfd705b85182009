/*
 * Loads the plugin once, then checks the ability it registers and how hits play out. Card builds a
 * card that by default carries that ability and its behaviour. Hit runs TakeDamage to its end and
 * reads back health, attack and death.
 */
using System.Reflection;
using DiskCardGame;
using GALROVIA.Writhe;
using InscryptionAPI.Card;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WritheTests
    {
        static WritheTests()
        {
            // Runs once for the class, so the registry holds a single entry however many tests
            // run.
            new GameObject().AddComponent<Plugin>();
        }

        private static PlayableCard Card(int health, int attack, bool writhe = true)
        {
            var card = new GameObject().AddComponent<PlayableCard>();
            card.health = health;
            card.attack = attack;
            if (writhe)
            {
                card.abilities.Add(WritheAPI.ability.Id);
                card.gameObject.AddComponent(WritheAPI.ability.AbilityBehavior);
            }
            return card;
        }

        private static (int, int, bool) Hit(PlayableCard card, int damage, PlayableCard attacker)
        {
            card.StartCoroutine(card.TakeDamage(damage, attacker));
            return (card.Health, card.Attack, card.Dead);
        }

        [Fact]
        public void LoadingRegistersWrithe()
        {
            var full = Assert.Single(AbilityManager.NewAbilities);
            Assert.Same(WritheAPI.ability, full);
            // The stub AbilityManager numbers new ids upward from NumAbilities plus one.
            Assert.True(full.Id > Ability.NumAbilities);
            Assert.Equal(typeof(WritheBehaviour), full.AbilityBehavior);
            // Both sizes come from the PNG headers the stub TextureHelper reads from files beside
            // the tests.
            Assert.Equal((49, 17), (full.Texture.height, full.Info.pixelIcon.texture.width));
            FieldInfo description = typeof(AbilityInfo).GetField("rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.StartsWith("When [creature] would take lethal", (string)description.GetValue(full.Info));
        }

        [Fact]
        public void LethalHitWithinAttackIsSurvived()
        {
            var attacker = Card(1, 3, false);
            var card = Card(2, 1);
            // A hit of 2 would take 2 health to 0; the card is instead kept at 1 health, and its
            // attack drops from 1 to 0.
            Assert.Equal((1, 0, false), Hit(card, 2, attacker));
            Assert.True(card.GetComponent<WritheBehaviour>().preTriggered);
            Assert.Equal(new[] { (Trigger.TakeDamage, new object[] { attacker }) }, card.TriggerHandler.raised);
            Assert.Equal(new[] { (Trigger.DealDamage, new object[] { 2, card }) }, attacker.TriggerHandler.raised);
            // The global trigger carries the attacker's attack of 3, not the 2 damage dealt.
            Assert.Equal(new[] { (Trigger.OtherCardDealtDamage, new object[] { attacker, 3, card }) },
                GlobalTriggerHandler.Instance.raised);
        }

        [Fact]
        public void OtherHitsTakeTheGamesOwnDamage()
        {
            var attacker = Card(1, 3, false);
            Assert.Equal((2, 2, false), Hit(Card(3, 2), 1, attacker));
            // Three damage on 2 health and 1 attack is not absorbed, and the card without the
            // ability shows the game's plain result.
            Assert.Equal((-1, 1, true), Hit(Card(2, 1), 3, attacker));
            Assert.Equal((0, 5, true), Hit(Card(2, 5, false), 2, attacker));
        }
    }
}
