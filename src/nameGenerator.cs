/*
 * Picks random entries from three fixed lists through UnityEngine.Random, so after the same seed
 * the same names and messages come back in the same order.
 */
using UnityEngine;

/// <summary>
/// Makes up pilot names from two parts and picks the line shown while a sub-level loads.
/// </summary>
public class nameGenerator
{
	private string[] adjectives = {"Brave", "Copper", "Silent", "Rusty", "Swift", "Lucky", "Grumpy", "Cosmic", "Shiny", "Wild", "Tiny", "Iron", "Nuclear", "Sneaky", "Crimson", "Golden"};
	private string[] nouns = {"Wombat", "Falcon", "Comet", "Badger", "Pilot", "Rocket", "Otter", "Viper", "Nebula", "Hornet", "Gecko", "Meteor", "Walrus", "Phantom", "Lynx", "Bolt"};
	private string[] loadingMessages = {
		"Polishing the turrets.",
		"Counting the gems twice.",
		"Sweeping spikes off the floor.",
		"Warming up the lasers.",
		"Stacking the supply crates.",
		"Building walls for you to blow up.",
		"Teaching the turrets to aim.",
		"Refuelling your missiles."
	};

	/// <summary>
	/// Two separate draws with an exclusive upper bound, so any of the 16 × 16 = 256 pairs can come
	/// out.
	/// </summary>
	public string getName () {
		return adjectives[Random.Range(0, adjectives.Length)] + " " + nouns[Random.Range(0, nouns.Length)];
	}

	public string getLoadingMessage () {
		return loadingMessages[Random.Range(0, loadingMessages.Length)];
	}
}
