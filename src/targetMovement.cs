/*
 * Moves a bird target sprite each frame: while flight is on, it can drift left, climb and dive
 * between random horizontal checkpoints, and wrap back to the right; while dead, it falls. Start
 * sets the speeds and, for left-moving birds, draws the checkpoints. Callers switch behaviour
 * through stopTargetAnimation, TargetIsDead and Appearence. These set the birdsAnimation and
 * birdsDeadAnimation flags that Update reads, and play Animator clips chosen by the passed
 * object's tag.
 */
using UnityEngine;

public class targetMovement : MonoBehaviour
{

	public float speed;
	private float speedy;
	public bool left;
	public bool upDown;
	public bool birdsAnimation;
	public bool birdsDeadAnimation;
	private Animator anim;
	private int up;
	private Vector3 StartvectorTransform;
	/// <summary>
	/// Five x thresholds. Each one crossed is overwritten with -15 or 15 so it never triggers
	/// again, and its index parity picks climb or dive.
	/// </summary>
	private float[] Patharray = new float[5];

	void Start()
	{
		upDown = false;
		float height = Camera.main.orthographicSize;
		float width = Camera.main.aspect * height;
		var rendererBounds = GetComponent<SpriteRenderer>().bounds;
		
		StartvectorTransform = new Vector3(width, height, 0f) + Camera.main.transform.position;
		StartvectorTransform += new Vector3(rendererBounds.size.x / 2, -rendererBounds.size.y / 2, 0);

		// Replaces any Inspector value: 0.04 units per frame horizontally, 0.02 vertically.
		speed = 0.04f;
		speedy = 0.02f;
		anim = GetComponent<Animator>();
		if (left)
        {
			addRandomvalueInPathArrayRight();
        }

	}
	private void addRandomvalueInPathArrayLeft()
	{
		Patharray[0] = Random.Range(10f, 7f);
		Patharray[1] = Random.Range(7f, 2f);
		Patharray[2] = Random.Range(2, -4f);
		Patharray[3] = Random.Range(-7f, -2f);
		Patharray[4] = Random.Range(-10f, -7f);
		up = 1;
	}

	private void addRandomvalueInPathArrayRight()
	{
		// Five bands from about -10 to 10; a left-moving bird crosses them from the highest value
		// down.
		Patharray[0] = Random.Range(-10f, -7f);
		Patharray[1] = Random.Range(-7f, -2f);
		Patharray[2] = Random.Range(2, -4f);
		Patharray[3] = Random.Range(7f, 2f);
		Patharray[4] = Random.Range(10f, 7f);
		up = 1;
	}

	// Update is called once per frame
	void Update()
    {
		Vector3 vectorTransform = this.transform.position;
		if (birdsAnimation)
		{
            // Takes the first unused threshold the bird has passed. Moving left from 20, x first
            // drops below Patharray[4], say 8.5, which becomes -15 and gives up=1 (even index).
            // Passing Patharray[3], say 4, later gives up=0, so climbing and diving alternate.
            for (int i = 0; i < Patharray.Length; i++)
            {
				if (left)
                {
					if (vectorTransform.x < Patharray[i])
					{
						Patharray[i] = -15f;
						if (i % 2 == 0) { up = 1; } else { up = 0; };
						break;
					}

				}
                else 
				{
					if (vectorTransform.x > Patharray[i])
					{
						Patharray[i] = 15f;
						if (i % 2 == 0) { up = 1; } else { up = 0; };
						break;
					}
				}
			}
			// upDown becomes true only in the bed-target branch below, so other birds never move
			// vertically here.
			if (upDown)
            {
				if (up == 1)
				{
					vectorTransform.y += speedy;
				}
				else
				{
					vectorTransform.y -= speedy;
				}
			}
			// Keeps the height near 0 to 4.5 by flipping direction; y was already moved, so the
			// flip acts from the next frame.
			if (vectorTransform.y < 0)
			{
				up = 1;
			}
			if (vectorTransform.y > 4.5)
			{
				up = 0;
			}
			// Only left-moving bed targets travel sideways. At 0.04 per frame, the 40 units from
			// 20 to -20 take 1000 frames before the bird wraps and redraws its checkpoints.
			if (left && this.gameObject.CompareTag("bedTargetTag"))
			{
				upDown = true;
				vectorTransform.x -= speed;
				if (vectorTransform.x < -20f)
				{
					vectorTransform.x = 20f;
					Vector3 localscalechange = this.transform.localScale;
					localscalechange.y = 1.5f;
					localscalechange.x = 1.5f;
					this.transform.localScale = localscalechange;
					addRandomvalueInPathArrayRight();
					this.transform.position = vectorTransform;
				}
				
			}
			this.transform.position = vectorTransform;

		}
		if (birdsDeadAnimation)
		{
			// Falls 0.08 per frame, added to any flight step above while birdsAnimation is still
			// set.
			vectorTransform.y -= 0.08f;
			this.transform.position = vectorTransform;
		}

	}

	public void Appearence(bool stop, GameObject gameobject)
	{
		if (stop)
	    {
			// Replaces the cached anim with the passed object's Animator, so later
			// stopTargetAnimation and TargetIsDead calls play their clips on that Animator.
			anim = gameobject.GetComponent<Animator>();
			if (anim.GetCurrentAnimatorStateInfo(0).IsName("BirdFlyAnimation"))
			{
				GetComponent<Animator>().Play("BirdAppearAnimation", -1, 0f);
			}
			else if (anim.GetCurrentAnimatorStateInfo(0).IsName("GreenBirdFlyAnimation"))
            {
				GetComponent<Animator>().Play("BirdGreenAppearAnimation", -1, 0f);
			}
		}
		else
        {
			// Values below 1.5 cover 0.6 of the 1.2-wide range, so the green and normal fly clips
			// are picked about evenly.
			float r = Random.Range(0.9f, 2.1f);
			if (r < 1.5f)
			{
				GetComponent<Animator>().Play("GreenBirdFlyAnimation", -1, 0f);
			}
			else
            {
				GetComponent<Animator>().Play("BirdFlyAnimation", -1, 0f);
			} 
		}
	}

	public void stopTargetAnimation(bool stop, GameObject gameobject)
	{
		if (stop)
		{
			// Update stops all flight movement. Each tag is checked separately, so only the clip
			// for the object's own tag plays, and goodTargetTag gets a fly clip in both branches.
			birdsAnimation = false;
			if (gameobject.CompareTag("Target Tag"))
			{
				anim.Play("BirdIdleAnimation", -1, 0f);
			}
			if (gameobject.CompareTag("bedTargetTag"))
			{
				anim.Play("bedBirdIdleAnimation", -1, 0f);
			}
			if (gameobject.CompareTag("goodTargetTag"))
			{
				anim.Play("goodBirdfFlyAnimation", -1, 0f);
			}
		}
		else
		{
			birdsAnimation = true;
			if (gameobject.CompareTag("Target Tag"))
			{
				anim.Play("BirdFlyAnimation", -1, 0f);
			}
			if (gameobject.CompareTag("bedTargetTag"))
			{
				anim.Play("bedBirdFlyAnimation", -1, 0f);
			}
			if (gameobject.CompareTag("goodTargetTag"))
			{
				anim.Play("goodBirdfFlyAnimation", -1, 0f);
			}
		}
	}

	public void TargetIsDead(bool Dead, GameObject gameobject)
	{
		if (Dead)
		{
			// birdsAnimation is left unchanged; the fall repeats every frame until
			// TargetIsDead(false) clears it.
			birdsDeadAnimation = true;
			Vector3 localscalechange = gameobject.transform.localScale;
			localscalechange.y = 1.5f;
			localscalechange.x = 1.5f;
			gameobject.transform.localScale= localscalechange;
			if (gameobject.CompareTag("Target Tag"))
			{
				anim.Play("BirdDeadAnimation", -1, 0f);
			}
			if (gameobject.CompareTag("bedTargetTag"))
			{
				anim.Play("bedBirdDeadAnimation", -1, 0f);
			}
			if (gameobject.CompareTag("goodTargetTag"))
			{
				anim.Play("goodBirdDeadAnimation", -1, 0f);
			}
		}
		else
		{
			birdsAnimation = true;
			birdsDeadAnimation = false;
			Vector3 localscalechange = gameobject.transform.localScale;
			localscalechange.y = 1.5f;
			if (left)
            {
				localscalechange.x = 1.5f;
            }
			else
            {
				// A negative x scale mirrors the sprite for birds not flagged left.
				localscalechange.x = -1.5f;
			}
			gameobject.transform.localScale = localscalechange;
			if (gameobject.CompareTag("Target Tag"))
			{
				anim.Play("BirdFlyAnimation", -1, 0f);
			}
			if (gameobject.CompareTag("bedTargetTag"))
			{
				anim.Play("bedBirdFlyAnimation", -1, 0f);
			}
			if (gameobject.CompareTag("goodTargetTag"))
			{
				anim.Play("goodBirdfFlyAnimation", -1, 0f);
			}
		}
	}
}
