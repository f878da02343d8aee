/*
 * Builds a small scene and runs it on the engine clock. Build starts a new scene and fills the
 * static fields with a translated label, a player whose child object holds the music source and
 * Sound script, a patrolling neighbour with a nav agent, a footstep source and two waypoints, and
 * a wall collider. Run advances time in 0.02-second frames, and Main and the tests read the static
 * fields between runs.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

// The start: builds a scene and runs it at 50 frames a second.
public static class Example
{
	public static Text label;
	public static FirstPersonController player;
	public static AudioSource music, steps;
	public static NavMeshAgent nav;

	static GameObject At(string name, float x, float z) => new GameObject(name) { transform = { position = new(x, 0, z) } };

	public static void Build()
	{
		Engine.NewScene();
		label = new GameObject("Label").AddComponent<Text>();
		var translate = label.gameObject.AddComponent<TranslateScript>();
		translate.EnglishText = "Run";
		translate.RussianText = "Беги";
		translate.SpanishText = "Corre";
		translate.GermanText = "Lauf";
		translate.ItalianText = "Corri";
		translate.ChineseText = "跑";
		translate.JapanText = "走れ";
		translate.EnglishFont = new Font { name = "English" };
		translate.EnglishSpanishGermanItalian = new Font { name = "Latin" };
		translate.RussianFont = new Font { name = "Cyrillic" };
		translate.ChineseJapanFont = new Font { name = "CJK" };

		var body = At("Player", 30, 0);
		body.tag = "Player";
		player = body.AddComponent<FirstPersonController>();
		body.AddComponent<SphereCollider>().radius = 1.5f;
		var ears = new GameObject("Sound") { transform = { parent = body.transform } };
		music = ears.AddComponent<AudioSource>();
		var sound = ears.AddComponent<Sound>();
		sound.musicSound = new AudioClip { name = "music", length = 4 };
		sound.catchSound = new AudioClip { name = "catch", length = 4 };

		var neighbor = At("Neighbor", 0, 0);
		steps = neighbor.AddComponent<AudioSource>();
		neighbor.AddComponent<Animator>();
		nav = neighbor.AddComponent<NavMeshAgent>();
		var ai = neighbor.AddComponent<NeighborAI>();
		ai.stepSound = new AudioClip { name = "step", length = 0.5f };
		ai.waypoints = new[] { At("Waypoint", 0, 6), At("Waypoint", 0, -6) };

		// The wall sphere spans x from -8 to -2 at z = 0, so it lies between the origin and a
		// player at x = -9.
		At("Wall", -5, 0).AddComponent<SphereCollider>().radius = 3;
	}

	public static void Run(float seconds)
	{
		// Run(1) steps 50 frames. A fractional frame count adds one more step, because the loop
		// runs while frame < seconds * 50.
		for (int frame = 0; frame < seconds * 50; frame++)
			Engine.Step(0.02f);
	}

	public static string Playing(AudioSource source) => source.isPlaying ? source.clip.name : "-";

	static void Main(string[] args)
	{
		Build();
		// This is set after Build because Build's NewScene clears the saved ints. A non-numeric
		// argument makes int.Parse throw.
		if (args.Length > 0)
			PlayerPrefs.SetInt("Language", int.Parse(args[0]));
		for (int second = 1; second <= 40; second++)
		{
			if (second == 20)
				player.transform.position = new(5, 0, 0);
			Run(1);
			Console.WriteLine($"{second}s {label.text} ({label.font?.name}) at {nav.transform.position:0.0} {nav.velocity.magnitude:0.0}m/s steps {Playing(steps)} sound {Playing(music)} gameOver {player.gameOver}");
		}
	}
}
