/*
 * Runs a chasing character that patrols waypoints, watches for the player, and ends the game on
 * contact. Each frame Update plays footsteps while the agent moves and, when not attacking, walks
 * the waypoint loop, pausing at each point. It then casts a ray toward the player; a clear
 * sighting starts a 12-second chase window, and during that window the agent keeps chasing at
 * speed 4.5 even without sight. The flags inAttack, Stay and isCatching are shared between Update
 * and the two coroutines that time the pause and the chase.
 */
using UnityEngine.AI;
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;

public class NeighborAI : MonoBehaviour
{

	private AudioSource soundSource;
	public AudioClip stepSound;
	public AudioClip screamSound;
	Sound soundControl;
	FirstPersonController player;
	NavMeshAgent nav;
	Transform target;

	public float seeDistance = 10f; //See
	public float attackDistance = 0.5f; //Attack
	Animator anim;
	public GameObject[] waypoints;
	bool isCatching = false;
	int currentWP;

	bool inAttack = false;
	bool Stay = false;

	private void Awake()
	{

	}

	// Use this for initialization
	void Start()
	{
		soundSource = GetComponent<AudioSource>();
		player = GameObject.FindWithTag("Player").GetComponent<FirstPersonController>();
		target = GameObject.FindWithTag("Player").transform;
		soundControl = GameObject.FindWithTag("Player").GetComponentInChildren<Sound>();

		nav = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update()
	{
		// The step clip plays only while the agent moves faster than 0.2 and nothing is already
		// playing, so it is not restarted every frame.
		if((Mathf.Abs(nav.velocity.magnitude) > 0.2f) && (!soundSource.isPlaying)){
			soundSource.clip = stepSound;
			soundSource.Play();
		}


		if (!inAttack)
		{
			if (waypoints.Length > 0)
			{
				// Within 1.2 units the index advances and wraps; with three waypoints, index 2
				// becomes 0. The Stay check stops a second advance while the agent is still near
				// during its pause.
				if (Vector3.Distance(waypoints[currentWP].transform.position, this.transform.position) < 1.2f)
				{
					if (!Stay)
					{
						currentWP++;
						if (currentWP >= waypoints.Length)
						{
							currentWP = 0;
						}
						anim.SetFloat("WalkSpeed", 0);
						// StayTime holds Stay for 3 seconds, so the destination update below is
						// skipped and the agent waits.
						StartCoroutine(StayTime());
					}
				}

				if (!Stay)
				{
					nav.SetDestination(waypoints[currentWP].transform.position);
					anim.SetFloat("WalkSpeed", nav.velocity.magnitude);
				}
			}
		}

		Vector3 targetDir = target.position - this.transform.position;
		float angle = Vector3.Angle(targetDir, this.transform.forward);

		Ray ray = new Ray(this.transform.position + Vector3.up, targetDir);

		Debug.DrawRay(this.transform.position + Vector3.up, targetDir, Color.red);
		RaycastHit hit = new RaycastHit();
		// The ray starts one unit up, and the first hit must be the player's own transform, so any
		// collider in between blocks sight.
		if (Physics.Raycast(ray, out hit, seeDistance) && hit.transform == target){
			if (isCatching == false)
			{
				if (angle < 160)
				{
					if (!isCatching)
					{
						StartCoroutine(StartCatch());
					}
					inAttack = true;
					Stay = false;
					nav.SetDestination(target.position);
					nav.speed = 4.5f;
					anim.SetFloat("WalkSpeed", nav.velocity.magnitude);
					// Once closer than attackDistance, the agent stops at 3 units and GameOver is
					// called only while the game is neither lost nor won.
					if (Vector3.Distance(this.transform.position, target.transform.position) < attackDistance)
					{
						nav.stoppingDistance = 3f;
						anim.SetFloat("WalkSpeed", 0);

						if ((!player.gameOver) &&( !player.wonGame))
						{
							player.GameOver();
						}
					}
				}
			}
		}else if(!isCatching){
			// Reached only when the player is not seen and no chase window is running; speed drops
			// back to patrol speed.
			nav.speed = 3;
			inAttack = false;
			soundControl.PlayMusicSound();
		}

		if (isCatching == true)
		{
			if (!player.wonGame) {
				soundControl.PlayCatchSound();
			}
			inAttack = true;
			Stay = false;
			nav.SetDestination(target.position);
			nav.speed = 4.5f;
			anim.SetFloat("WalkSpeed", nav.velocity.magnitude);
			if (Vector3.Distance(this.transform.position, target.transform.position) < attackDistance)
			{
				nav.stoppingDistance = 3f;
				anim.SetFloat("WalkSpeed", 0);

				if ((!player.gameOver) && (!player.wonGame))
				{
					player.GameOver();
				}
			}
		}
	}



	/// <summary>
	/// Holds isCatching for 12 seconds; Update starts it only while isCatching is false, so windows
	/// never overlap.
	/// </summary>
	IEnumerator StartCatch()
	{
		isCatching = true;
		yield return new WaitForSeconds(12);
		isCatching = false;
	}

	IEnumerator StayTime()
	{
		Stay = true;
		yield return new WaitForSeconds(3);
		Stay = false;
	}
}
