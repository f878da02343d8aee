/*
 * Holds the player's game-over and won flags, and GameOver sets only gameOver.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
	public class FirstPersonController : MonoBehaviour
	{
		public bool gameOver;
		public bool wonGame;

		public void GameOver()
		{
			gameOver = true;
		}
	}
}
