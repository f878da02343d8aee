/*
 * Drives the Example scene through its static fields. Each test advances time with Run and moves
 * the player by setting its position. It then asserts on the label text and font, the neighbour
 * agent's position, speed and stopping distance, the playing clips and the game-over flag.
 */
using UnityEngine;
using Xunit;
using static Example;

// One class, so that each test runs alone on a fresh scene: the engine is static.
public class JobTests
{
	public JobTests() => Build();

	static void MovePlayer(float x, float z) => player.transform.position = new(x, 0, z);

	[Fact]
	public void LabelFollowsTheSavedLanguage()
	{
		Run(0.02f);
		Assert.Equal(("Run", "English"), (label.text, label.font.name));
		PlayerPrefs.SetInt("Language", 3);
		Run(3.6f);
		Assert.Equal(("Lauf", "Latin"), (label.text, label.font.name));
		PlayerPrefs.SetInt("Language", 7);
		Run(3.6f);
		Assert.Equal(("Lauf", "Latin"), (label.text, label.font.name));
	}

	[Fact]
	public void PatrolStaysAtEachWaypointThenWalksOn()
	{
		Run(3);
		Assert.Equal((6f, 0f), (nav.transform.position.Z, nav.velocity.Length()));
		Run(10);
		Assert.True(nav.velocity.Z > 0);
	}

	[Fact]
	public void SeenPlayerIsChasedForTwelveSeconds()
	{
		MovePlayer(5, 0);
		Run(0.02f);
		Assert.Equal((4.5f, true), (nav.speed, nav.velocity.X > 0));
		MovePlayer(100, 0);
		Run(11.5f);
		Assert.Equal(4.5f, nav.speed);
		// With the agent at x = 2 and the player at x = -9, the wall sphere, which spans x from -8
		// to -2, lies on the line between them.
		nav.transform.position = new(2, 0, 0);
		MovePlayer(-9, 0); // behind the wall
		Run(1);
		Assert.Equal(3, nav.speed);
	}

	[Theory]
	[InlineData(0.9f, -5)] // straight behind
	[InlineData(-9, 0)] // behind the wall
	public void UnseenPlayerIsNotChased(float x, float z)
	{
		MovePlayer(x, z);
		Run(0.02f);
		Assert.NotEqual(4.5f, nav.speed);
	}

	[Fact]
	public void CatchEndsTheGameUnlessWon()
	{
		MovePlayer(5, 0);
		Run(2);
		Assert.Equal((true, 3f), (player.gameOver, nav.stoppingDistance));
		// Calling Build in mid-test makes NewScene empty the scene, and the static fields then
		// point at the new objects.
		Build();
		player.wonGame = true;
		MovePlayer(5, 0);
		Run(2);
		Assert.Equal((false, "-"), (player.gameOver, Playing(music)));
	}

	[Fact]
	public void StepsAndMusicFollowTheNeighbour()
	{
		Run(1);
		Assert.Equal(("step", "music"), (Playing(steps), Playing(music)));
		Run(2);
		Assert.Equal("-", Playing(steps));
		MovePlayer(5, 0);
		Run(0.02f);
		Assert.Equal("catch", Playing(music));
	}
}
