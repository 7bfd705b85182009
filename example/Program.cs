/*
 * Loads the plugin, builds one card from the health and attack on the command line, gives it the
 * ability WritheAPI registers along with its behaviour component, then deals each remaining
 * argument as damage and prints the result.
 */
using System;
using DiskCardGame;
using GALROVIA.Writhe;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        // Does the host's part. Arguments: HEALTH ATTACK DAMAGE...
        public static void Main(string[] args)
        {
            new GameObject().AddComponent<Plugin>();

            var card = new GameObject().AddComponent<PlayableCard>();
            card.health = int.Parse(args[0]);
            card.attack = int.Parse(args[1]);
            card.abilities.Add(WritheAPI.ability.Id);
            card.gameObject.AddComponent(WritheAPI.ability.AbilityBehavior);

            // The damage builds up on the same card, so each printed line shows the running total
            // of every hit so far.
            foreach (string damage in args[2..])
            {
                card.StartCoroutine(card.TakeDamage(int.Parse(damage), new GameObject().AddComponent<PlayableCard>()));
                Console.WriteLine($"damage {damage}: health {card.Health} attack {card.Attack} {(card.Dead ? "dead" : "alive")}");
            }
        }
    }
}
