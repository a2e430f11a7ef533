/*
 * Drives a player character through a frame-counted state machine held in patan: setup, free or
 * boss-relative walking, a three-stage sword combo, a dash that can be cancelled into a finisher,
 * knockback, death and a reset pose. Most timed states count ta up once per Update and return to
 * walking state 110 when it passes a limit. OnTriggerStay enters the same machine by setting
 * knockback in xss and zss, starting the td timer and switching to state 400. Movement uses fixed
 * steps per Update call, not Time.deltaTime, and spawned effects are later removed by finding
 * their "(Clone)" names.
 */
using UnityEngine;

public class zakurosc : MonoBehaviour
{
	/// <summary>
	/// Caches the audio source, transform and animator, and replaces the inspector's mein with the
	/// scene object named "mein", whose meinsc is notified on death in state 500.
	/// </summary>
	private void Start()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		mein = GameObject.Find("mein");
		tra = GetComponent<Transform>();
		anime = GetComponent<Animator>();
	}

	/// <summary>
	/// Runs the state switch first, then the td damage timer, then the arena bounds push and the
	/// life clamp. Timings are in Update calls, so ta == 4 means the fourth frame after a state was
	/// entered with ta at 0.
	/// </summary>
	private void Update()
	{
		// This is the position before any movement this frame; the dash effect spawn and the
		// bounds checks use it.
		Vector3 mypos = transform.position;
		// A state change made this frame only takes effect on the next Update.
		switch (patan)
		{
		// Dash setup, reached from walking or from a combo stage with sokud and aniken already
		// set; it only picks facing and velocity, then hands over to 300.
		case 299:
			// Without lock-on, the guards against other keys let a diagonal angle apply only when
			// exactly its two keys are down; with no arrow held, kaku keeps the last facing.
			if (!siten)
			{
				if (!(Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow)))
				{
					if (Input.GetKey(KeyCode.LeftArrow))
					{
						kaku = 270f;
					}
					if (Input.GetKey(KeyCode.RightArrow))
					{
						kaku = 90f;
					}
				}
				if (!(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow)))
				{
					if (Input.GetKey(KeyCode.UpArrow))
					{
						kaku = 0f;
					}
					if (Input.GetKey(KeyCode.DownArrow))
					{
						kaku = 180f;
					}
				}
				if (!(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.DownArrow)))
				{
					if (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.UpArrow))
					{
						kaku = 45f;
					}
				}
				if (!(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.DownArrow)))
				{
					if (Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.UpArrow))
					{
						kaku = 315f;
					}
				}
				if (!(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.UpArrow)))
				{
					if (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.DownArrow))
					{
						kaku = 135f;
					}
				}
				if (!(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.UpArrow)))
				{
					if (Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.DownArrow))
					{
						kaku = 225f;
					}
				}
			}
			else
			{
				// With lock-on, directions are relative to kakubo, the boss bearing last computed
				// in walking; later checks win, so Right overrides Up when both are held.
				if (Input.GetKey(KeyCode.UpArrow))
				{
					kaku = kakubo;
				}
				if (Input.GetKey(KeyCode.DownArrow))
				{
					kaku = kakubo + 180f;
				}
				if (Input.GetKey(KeyCode.LeftArrow))
				{
					kaku = kakubo - 90f;
				}
				if (Input.GetKey(KeyCode.RightArrow))
				{
					kaku = kakubo + 90f;
				}
			}
			tra.localRotation = Quaternion.Euler(new Vector3(0f, kaku, 0f));
			// kaku is measured so that cos gives the z step and sin the x step, e.g. kaku 90 with
			// sokud 0.2 gives zss ≈ 0 and xss 0.2.
			zss = Mathf.Cos(kaku * Mathf.PI / 180f) * sokud;
			xss = Mathf.Sin(kaku * Mathf.PI / 180f) * sokud;
			// Pitch is set before each PlayOneShot because the one-shot uses the source's current
			// pitch, which every attack changes.
			GetComponent<AudioSource>().pitch = 1.5f;
			audioSource.PlayOneShot(janpu);
			patan = 300;
			break;
		// Dash run: from ta 1 to 49 the character moves by the full xss/zss each frame, e.g. 49 ×
		// 0.3 = 14.7 units for the stage-2 dash; from ta 50 it slows, and it returns to 110 at ta
		// 56. No damage is taken in 299 or 300.
		case 300:
		{
			ta++;
			if (ta == 1)
			{
				GameObject dassyuE = (GameObject)Instantiate(dassyu, transform.position, transform.rotation);
				dassyuE.GetComponent<Transform>().localPosition = new Vector3(mypos.x, 0.01f, mypos.z);
				dassyuE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90f, kaku, 0f));
				// A colour above 1 brightens the material during the dash; ta 50 or a cancel sets
				// it back to white.
				zakuro_cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(2f, 2f, 2f, 1f);
			}
			if (ta == 25)
			{
				gekiZ = GameObject.Find("dassyu_a(Clone)");
				if (gekiZ != null)
				{
					Destroy(gekiZ.gameObject);
				}
			}
			if (ta < 50)
			{
				tra.localPosition += new Vector3(xss, 0f, zss);
			}
			if (ta == 50)
			{
				zakuro_cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
			}
			// kasokuK grows by a tenth of sokud each frame, so with sokud 0.2 the step falls 0.18,
			// 0.16, … to 0.06 at ta 56; aniken -1 tells the animator the dash is ending.
			if (ta >= 50)
			{
				aniken = -1;
				if (kasokuK < sokud)
				{
					kasokuK += sokud / 10f;
				}
				zss = Mathf.Cos(kaku * Mathf.PI / 180f) * (sokud - kasokuK);
				xss = Mathf.Sin(kaku * Mathf.PI / 180f) * (sokud - kasokuK);
				tra.localPosition += new Vector3(xss, 0f, zss);
			}
			if (ta > 55)
			{
				kasokuK = 0f;
				aniken = 0;
				ta = 0;
				patan = 110;
			}
			// z or x before ta 50 cancels into a finisher chosen by the stored stage: aniken 11
			// goes to 309 for isyou 2 and 310 otherwise, 12 to 320 and 13 to 330. aniken then
			// stays 100 for the animator until the finisher ends.
			if (ta < 50 && (Input.GetKeyDown("z") || Input.GetKeyDown("x")))
			{
				gekiZ = GameObject.Find("dassyu_a(Clone)");
				if (gekiZ != null)
				{
					Destroy(gekiZ.gameObject);
				}
				zakuro_cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
				kasokuK = 0f;
				ta = 0;
				if (aniken == 11)
				{
					aniken = 100;
					if (isyou == 2)
					{
						patan = 309;
					}
					else
					{
						patan = 310;
					}
				}
				else if (aniken == 12)
				{
					aniken = 100;
					patan = 320;
				}
				else if (aniken == 13)
				{
					aniken = 100;
					patan = 330;
				}
			}
			anime.SetInteger("aniken", aniken);
			break;
		}
		// Finisher for isyou 2: at ta 4 spawns the projectile at height 1, then slides with a step
		// of 0.3 − kasokuK shrinking 0.02 per frame through ta 14; ta 15 does nothing and ta 16
		// returns to walking.
		case 309:
			ta++;
			if (ta == 4)
			{
				GetComponent<AudioSource>().pitch = 1f;
				audioSource.PlayOneShot(ken_a);
				GameObject syuriE = (GameObject)Instantiate(syuri, transform.position, transform.rotation);
				syuriE.GetComponent<Transform>().localPosition = new Vector3(mypos.x, 1f, mypos.z);
				syuriE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
				// The spawned syurisc object receives the facing angle and flies along it.
				syuriE.GetComponent<syurisc>().kakuT = kaku;
			}
			if (ta < 15)
			{
				if (kasokuK < 0.3f)
				{
					kasokuK += 0.02f;
				}
				zss = Mathf.Cos(kaku * Mathf.PI / 180f) * (0.3f - kasokuK);
				xss = Mathf.Sin(kaku * Mathf.PI / 180f) * (0.3f - kasokuK);
				tra.localPosition += new Vector3(xss, 0f, zss);
			}
			if (ta > 15)
			{
				kasokuK = 0f;
				aniken = 0;
				ta = 0;
				patan = 110;
			}
			anime.SetInteger("aniken", aniken);
			break;
		// Finisher for other isyou values: a slash sprite parented to the character and scaled by
		// saizu (5 × 1.5 = 7.5 for isyou 1), removed at ta 15; the slide lasts through ta 29 and
		// the state ends at ta 31.
		case 310:
			ta++;
			if (ta == 4)
			{
				GetComponent<AudioSource>().pitch = 0.8f;
				audioSource.PlayOneShot(ken_a);
				GameObject gekiBE = (GameObject)Instantiate(gekiB, transform.position, transform.rotation);
				gekiBE.transform.parent = transform;
				// isyou 0 keeps the prefab's own sprite.
				if (isyou == 1)
				{
					gekiBE.GetComponent<SpriteRenderer>().sprite = kengeki_b_b;
				}
				else if (isyou == 2)
				{
					gekiBE.GetComponent<SpriteRenderer>().sprite = kengeki_b_c;
				}
				gekiBE.GetComponent<Transform>().localPosition = new Vector3(0.8f, 2.8f, 0f);
				gekiBE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(65f, 78f, 90f));
				gekiBE.GetComponent<Transform>().localScale = new Vector3(5f * saizu, 5f * saizu, 5f * saizu);
			}
			if (ta == 15)
			{
				gekiZ = GameObject.Find("kengekiB(Clone)");
				if (gekiZ != null)
				{
					Destroy(gekiZ.gameObject);
				}
			}
			if (ta < 30)
			{
				if (kasokuK < 0.3f)
				{
					kasokuK += 0.01f;
				}
				zss = Mathf.Cos(kaku * Mathf.PI / 180f) * (0.3f - kasokuK);
				xss = Mathf.Sin(kaku * Mathf.PI / 180f) * (0.3f - kasokuK);
				tra.localPosition += new Vector3(xss, 0f, zss);
			}
			if (ta > 30)
			{
				kasokuK = 0f;
				aniken = 0;
				ta = 0;
				patan = 110;
			}
			anime.SetInteger("aniken", aniken);
			break;
		// Death wait: after 91 frames it sets sibou on mein's meinsc once and parks in 501, which
		// does nothing.
		case 500:
			ta++;
			if (ta > 90)
			{
				ta = 0;
				mein.GetComponent<meinsc>().sibou = true;
				patan = 501;
			}
			break;
		case 501:
			break;
		// Reset pose: places the character at the parent-space origin facing 180 degrees, sends
		// aniken 1000, then idles in 1001, which nothing in this class leaves.
		case 1000:
			tra.localPosition = new Vector3(0f, 0f, 0f);
			tra.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			anime.SetInteger("aniken", 1000);
			patan = 1001;
			break;
		case 1001:
			break;
		// All other states go through this inner switch; values matched by neither switch only run
		// the timer, bounds and life steps below.
		default:
			switch (patan)
			{
			// Setup: clears animator parameters and colour, re-enables the collider, and loads
			// model, texture, saizu and walking speed for isyou 0, 1 or 2; any other isyou keeps
			// the current values. Life returns to 10.
			case 0:
				anime.SetBool("anihasiri", false);
				anime.SetInteger("anidame", 0);
				anime.SetInteger("aniken", 0);
				zakuro_cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
				GetComponent<BoxCollider>().enabled = true;
				if (isyou == 0)
				{
					zakuro_cube.GetComponent<SkinnedMeshRenderer>().sharedMesh = moderua;
					zakuro_cube.GetComponent<SkinnedMeshRenderer>().material.mainTexture = texa;
					saizu = 1f;
					speed = 0.2f;
				}
				else if (isyou == 1)
				{
					zakuro_cube.GetComponent<SkinnedMeshRenderer>().sharedMesh = moderub;
					zakuro_cube.GetComponent<SkinnedMeshRenderer>().material.mainTexture = texb;
					saizu = 1.5f;
					speed = 0.175f;
				}
				else if (isyou == 2)
				{
					zakuro_cube.GetComponent<SkinnedMeshRenderer>().sharedMesh = moderuc;
					zakuro_cube.GetComponent<SkinnedMeshRenderer>().material.mainTexture = texc;
					saizu = 0.85f;
					speed = 0.35f;
				}
				ta = 0;
				td = 0;
				life = 10;
				kaku = 0f;
				patan = 100;
				break;
			// A one-frame pass-through into walking.
			case 100:
				patan = 110;
				break;
			// Walking: ta counts up to 10 and stops, so after a reset an attack needs six frames
			// here; 320 hands back with ta 10, so an attack is accepted at once.
			case 110:
				if (ta < 10)
				{
					ta++;
				}
				if (Input.GetKeyDown("z") && ta > 5 && kougeki)
				{
					ta = 0;
					aniken = 1;
					patan = 200;
				}
				// If z and x arrive in the same frame, this check runs second and the dash
				// replaces the combo start.
				if (Input.GetKeyDown("x") && ta > 5 && kougeki)
				{
					ta = 0;
					sokud = 0.2f;
					aniken = 11;
					patan = 299;
				}
				// anihasiri drives the run animation; it is false when opposite keys are held
				// together or sousa blocks movement.
				if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
				{
					if (Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.DownArrow))
					{
						anihasiri = false;
					}
					else if (Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow))
					{
						anihasiri = false;
					}
					else if (sousa)
					{
						anihasiri = true;
					}
					else
					{
						anihasiri = false;
					}
				}
				else
				{
					anihasiri = false;
				}
				anime.SetBool("anihasiri", anihasiri);
				// Free movement: single keys step along world x or z, and a diagonal moves only
				// when exactly its two keys are held, covering speed in total along it.
				if (!siten)
				{
					if (!(Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow)))
					{
						if (Input.GetKey(KeyCode.LeftArrow) && sousa)
						{
							tra.localPosition += new Vector3(speed * -1f, 0f, 0f);
							kaku = 270f;
						}
						if (Input.GetKey(KeyCode.RightArrow) && sousa)
						{
							tra.localPosition += new Vector3(speed, 0f, 0f);
							kaku = 90f;
						}
					}
					if (!(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow)))
					{
						if (Input.GetKey(KeyCode.UpArrow) && sousa)
						{
							tra.localPosition += new Vector3(0f, 0f, speed);
							kaku = 0f;
						}
						if (Input.GetKey(KeyCode.DownArrow) && sousa)
						{
							tra.localPosition += new Vector3(0f, 0f, speed * -1f);
							kaku = 180f;
						}
					}
					if (!(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.DownArrow)))
					{
						if (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.UpArrow) && sousa)
						{
							tra.localPosition += new Vector3(Mathf.Cos(0.7853982f) * speed, 0f, Mathf.Sin(0.7853982f) * speed);
							kaku = 45f;
						}
					}
					if (!(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.DownArrow)))
					{
						if (Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.UpArrow) && sousa)
						{
							tra.localPosition += new Vector3(Mathf.Cos(2.3561945f) * speed, 0f, Mathf.Sin(2.3561945f) * speed);
							kaku = 315f;
						}
					}
					if (!(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.UpArrow)))
					{
						if (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.DownArrow) && sousa)
						{
							tra.localPosition += new Vector3(Mathf.Cos(-0.7853982f) * speed, 0f, Mathf.Sin(-0.7853982f) * speed);
							kaku = 135f;
						}
					}
					if (!(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.UpArrow)))
					{
						if (Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.DownArrow) && sousa)
						{
							tra.localPosition += new Vector3(Mathf.Cos(-2.3561945f) * speed, 0f, Mathf.Sin(-2.3561945f) * speed);
							kaku = 225f;
						}
					}
				}
				else
				{
					// kakubo uses the same angle convention as kaku and kyori is the flat
					// distance. Up stops within 5 units and the strafes within 6, while Down is
					// never limited; held keys add up, and the last applied sets the facing.
					Vector3 bosspos = boss.transform.position;
					kakubo = Mathf.Atan2(bosspos.x - mypos.x, bosspos.z - mypos.z) * Mathf.Rad2Deg;
					kyori = Mathf.Sqrt(Mathf.Pow(bosspos.z - mypos.z, 2f) + Mathf.Pow(bosspos.x - mypos.x, 2f));
					if (Input.GetKey(KeyCode.UpArrow) && sousa && kyori > 5f)
					{
						tra.localPosition += new Vector3(Mathf.Sin(kakubo * Mathf.PI / 180f) * speed, 0f, Mathf.Cos(kakubo * Mathf.PI / 180f) * speed);
						kaku = kakubo;
					}
					if (Input.GetKey(KeyCode.DownArrow) && sousa)
					{
						tra.localPosition += new Vector3(Mathf.Sin(kakubo * Mathf.PI / 180f) * speed * -1f, 0f, Mathf.Cos(kakubo * Mathf.PI / 180f) * speed * -1f);
						kaku = kakubo + 180f;
					}
					if (Input.GetKey(KeyCode.RightArrow) && sousa && kyori > 6f)
					{
						tra.localPosition += new Vector3(Mathf.Sin((kakubo + 90f) * Mathf.PI / 180f) * speed, 0f, Mathf.Cos((kakubo + 90f) * Mathf.PI / 180f) * speed);
						kaku = kakubo + 90f;
					}
					if (Input.GetKey(KeyCode.LeftArrow) && sousa && kyori > 6f)
					{
						tra.localPosition += new Vector3(Mathf.Sin((kakubo - 90f) * Mathf.PI / 180f) * speed, 0f, Mathf.Cos((kakubo - 90f) * Mathf.PI / 180f) * speed);
						kaku = kakubo - 90f;
					}
				}
				// Applied every walking frame, so releasing the keys leaves the last facing in
				// place.
				tra.localRotation = Quaternion.Euler(new Vector3(0f, kaku, 0f));
				break;
			// aniken holds the combo stage, and the stage blocks are checked in order within one
			// frame, so a z press that moves stage 1 to stage 2 also runs stage 2's first frame at
			// once.
			case 200:
				// Stage 1: effect from ta 4 to 12, a forward slide from ta 5 to 19 starting at
				// 0.18 and shrinking by 0.02 per frame; it ends at ta 21.
				if (aniken == 1)
				{
					ta++;
					if (ta == 4)
					{
						GetComponent<AudioSource>().pitch = 2f;
						audioSource.PlayOneShot(ken_a);
						GameObject gekiAE = (GameObject)Instantiate(gekiA, transform.position, transform.rotation);
						gekiAE.transform.parent = transform;
						gekiAE.GetComponent<Transform>().localPosition = new Vector3(0f, 1.23f, 0f);
						gekiAE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
						gekiAE.GetComponent<Transform>().localScale = new Vector3(4f, 4f, 4f);
					}
					if (ta == 12)
					{
						gekiZ = GameObject.Find("kengekiA(Clone)");
						if (gekiZ != null)
						{
							Destroy(gekiZ.gameObject);
						}
					}
					if (ta > 4 && ta < 20)
					{
						if (kasokuK < 0.2f)
						{
							kasokuK += 0.02f;
						}
						zss = Mathf.Cos(kaku * Mathf.PI / 180f) * (0.2f - kasokuK);
						xss = Mathf.Sin(kaku * Mathf.PI / 180f) * (0.2f - kasokuK);
						tra.localPosition += new Vector3(xss, 0f, zss);
					}
					// Stage 2 needs level 2 or more; x here dashes at sokud 0.2 with aniken 11,
					// giving the same finisher as a dash from walking.
					if (ta > 5 && Input.GetKeyDown("z") && level >= 2f && sousa)
					{
						gekiZ = GameObject.Find("kengekiA(Clone)");
						if (gekiZ != null)
						{
							Destroy(gekiZ.gameObject);
						}
						kasokuK = 0f;
						aniken = 2;
						ta = 0;
					}
					if (ta > 5 && Input.GetKeyDown("x") && sousa)
					{
						gekiZ = GameObject.Find("kengekiA(Clone)");
						if (gekiZ != null)
						{
							Destroy(gekiZ.gameObject);
						}
						sokud = 0.2f;
						kasokuK = 0f;
						aniken = 11;
						ta = 0;
						patan = 299;
					}
					if (ta > 20)
					{
						kasokuK = 0f;
						aniken = 0;
						ta = 0;
						patan = 110;
					}
				}
				// Stage 2: effect from ta 6 to 14 and a slide from 0.56 shrinking by 0.04 per
				// frame; stage 3 needs level 3, and x dashes at 0.3 marked 12 for finisher 320.
				if (aniken == 2)
				{
					ta++;
					if (ta == 6)
					{
						GetComponent<AudioSource>().pitch = 1.2f;
						audioSource.PlayOneShot(ken_a);
						GameObject gekiCE = (GameObject)Instantiate(gekiC, transform.position, transform.rotation);
						gekiCE.transform.parent = transform;
						gekiCE.GetComponent<Transform>().localPosition = new Vector3(0f, 1.5f, 2f);
						gekiCE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
					}
					if (ta == 14)
					{
						gekiZ = GameObject.Find("kengekiC(Clone)");
						if (gekiZ != null)
						{
							Destroy(gekiZ.gameObject);
						}
					}
					if (ta > 4 && ta < 20)
					{
						if (kasokuK < 0.6f)
						{
							kasokuK += 0.04f;
						}
						zss = Mathf.Cos(kaku * Mathf.PI / 180f) * (0.6f - kasokuK);
						xss = Mathf.Sin(kaku * Mathf.PI / 180f) * (0.6f - kasokuK);
						tra.localPosition += new Vector3(xss, 0f, zss);
					}
					if (ta > 6 && Input.GetKeyDown("z") && level >= 3f && sousa)
					{
						gekiZ = GameObject.Find("kengekiC(Clone)");
						if (gekiZ != null)
						{
							Destroy(gekiZ.gameObject);
						}
						kasokuK = 0f;
						aniken = 3;
						ta = 0;
					}
					if (ta > 5 && Input.GetKeyDown("x") && sousa)
					{
						gekiZ = GameObject.Find("kengekiC(Clone)");
						if (gekiZ != null)
						{
							Destroy(gekiZ.gameObject);
						}
						sokud = 0.3f;
						kasokuK = 0f;
						aniken = 12;
						ta = 0;
						patan = 299;
					}
					if (ta > 30)
					{
						kasokuK = 0f;
						aniken = 0;
						ta = 0;
						patan = 110;
					}
				}
				// Stage 3: sound at ta 1, effect at ta 7 with ken_hana particles only for isyou 1,
				// slide from ta 10 to 24. The end check at ta 46 runs before the x check, so a
				// dash (sokud 0.4, aniken 13) is possible from ta 21 through 45.
				if (aniken == 3)
				{
					ta++;
					if (ta == 1)
					{
						GetComponent<AudioSource>().pitch = 0.4f;
						audioSource.PlayOneShot(ken_a);
					}
					if (ta == 7)
					{
						GameObject gekiMARUE = (GameObject)Instantiate(gekiMARU, transform.position, transform.rotation);
						gekiMARUE.transform.parent = transform;
						if (isyou == 1)
						{
							gekiMARUE.GetComponent<SpriteRenderer>().sprite = kengeki_b_b;
							ken_hana.GetComponent<ParticleSystem>().Play();
						}
						else if (isyou == 2)
						{
							gekiMARUE.GetComponent<SpriteRenderer>().sprite = kengeki_b_c;
						}
						gekiMARUE.GetComponent<Transform>().localPosition = new Vector3(0f, 1f, 0f);
					}
					if (ta == 25)
					{
						gekiZ = GameObject.Find("kengekiMARU(Clone)");
						if (gekiZ != null)
						{
							Destroy(gekiZ.gameObject);
						}
					}
					if (ta > 9 && ta < 25)
					{
						if (kasokuK < 0.6f)
						{
							kasokuK += 0.04f;
						}
						zss = Mathf.Cos(kaku * Mathf.PI / 180f) * (0.6f - kasokuK);
						xss = Mathf.Sin(kaku * Mathf.PI / 180f) * (0.6f - kasokuK);
						tra.localPosition += new Vector3(xss, 0f, zss);
					}
					if (ta > 45)
					{
						kasokuK = 0f;
						aniken = 0;
						ta = 0;
						patan = 110;
					}
					if (ta > 20 && Input.GetKeyDown("x") && sousa)
					{
						gekiZ = GameObject.Find("kengekiMARU(Clone)");
						if (gekiZ != null)
						{
							Destroy(gekiZ.gameObject);
						}
						sokud = 0.4f;
						kasokuK = 0f;
						aniken = 13;
						ta = 0;
						patan = 299;
					}
				}
				anime.SetInteger("aniken", aniken);
				break;
			// Finisher after a stage-2 dash: kasokuK stops near 0.1, so the slide stays at about
			// 0.22 or more for ta 1 to 14. isyou 1 gets a red-tinted, larger particle burst and
			// isyou 2 a start colour with zero alpha.
			case 320:
			{
				ta++;
				if (ta == 1)
				{
					GetComponent<AudioSource>().pitch = 2f;
					audioSource.PlayOneShot(ken_a);
				}
				if (ta == 5)
				{
					GameObject gekiKE = (GameObject)Instantiate(gekiK, transform.position, transform.rotation);
					gekiKE.transform.parent = transform;
					if (isyou == 1)
					{
						gekiKE.GetComponent<ParticleSystem>().startColor = new Color(2f, 0.5f, 0.5f, 1f);
						gekiKE.GetComponent<Transform>().localScale = new Vector3(3f, 3f, 3f);
					}
					else if (isyou == 2)
					{
						gekiKE.GetComponent<ParticleSystem>().startColor = new Color(0f, 0f, 0f, 0f);
						gekiKE.GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);
					}
					else
					{
						gekiKE.GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);
					}
					gekiKE.GetComponent<Transform>().localPosition = new Vector3(0f, 1.6f, 1.8f);
				}
				if (ta == 15)
				{
					gekiZ = GameObject.Find("kengekiK(Clone)");
					if (gekiZ != null)
					{
						Destroy(gekiZ.gameObject);
					}
				}
				if (ta < 15)
				{
					if (kasokuK < 0.1f)
					{
						kasokuK += 0.01f;
					}
					zss = Mathf.Cos(kaku * Mathf.PI / 180f) * (0.32f - kasokuK);
					xss = Mathf.Sin(kaku * Mathf.PI / 180f) * (0.32f - kasokuK);
					tra.localPosition += new Vector3(xss, 0f, zss);
				}
				if (ta > 15)
				{
					kasokuK = 0f;
					aniken = 0;
					// ta 10 instead of 0 lets walking accept an attack on its first frame.
					ta = 10;
					patan = 110;
				}
				anime.SetInteger("aniken", aniken);
				break;
			}
			// Finisher after a stage-3 dash: a 6 × saizu slash sprite with its own offset and
			// rotation, removed at ta 20; the slide runs through ta 29 and the state ends at ta
			// 31.
			case 330:
			{
				ta++;
				if (ta == 1)
				{
					GetComponent<AudioSource>().pitch = 1f;
					audioSource.PlayOneShot(ken_a);
					GameObject gekiBE = (GameObject)Instantiate(gekiB, transform.position, transform.rotation);
					gekiBE.transform.parent = transform;
					if (isyou == 1)
					{
						gekiBE.GetComponent<SpriteRenderer>().sprite = kengeki_b_b;
					}
					else if (isyou == 2)
					{
						gekiBE.GetComponent<SpriteRenderer>().sprite = kengeki_b_c;
					}
					gekiBE.GetComponent<Transform>().localPosition = new Vector3(0.2f, 1.5f, 0f);
					gekiBE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0f, -98f, 0f));
					gekiBE.GetComponent<Transform>().localScale = new Vector3(6f * saizu, 6f * saizu, 6f * saizu);
				}
				if (ta == 20)
				{
					gekiZ = GameObject.Find("kengekiB(Clone)");
					if (gekiZ != null)
					{
						Destroy(gekiZ.gameObject);
					}
				}
				if (ta < 30)
				{
					if (kasokuK < 0.3f)
					{
						kasokuK += 0.01f;
					}
					zss = Mathf.Cos(kaku * Mathf.PI / 180f) * (0.3f - kasokuK);
					xss = Mathf.Sin(kaku * Mathf.PI / 180f) * (0.3f - kasokuK);
					tra.localPosition += new Vector3(xss, 0f, zss);
				}
				if (ta > 30)
				{
					kasokuK = 0f;
					aniken = 0;
					ta = 0;
					patan = 110;
				}
				anime.SetInteger("aniken", aniken);
				break;
			}
			// Knockback moves by the xss/zss set on the hit. td is advanced after this switch, so
			// the state ends on the first frame it sees td above 15: back to walking with life
			// left, otherwise the death animation and state 500.
			case 400:
				tra.localPosition += new Vector3(xss, 0f, zss);
				if (td > 15)
				{
					if (life > 0)
					{
						aniken = 0;
						anime.SetInteger("aniken", aniken);
						anidame = 0;
						anime.SetInteger("anidame", anidame);
						patan = 110;
					}
					else
					{
						ta = 0;
						anidame = 2;
						anime.SetInteger("anidame", anidame);
						patan = 500;
					}
				}
				break;
			}
			break;
		}
		// td is 0 when idle and counts from 1 after a hit; at 31 the flash clears, and the
		// collider returns only while life is above 0, so a dead character gets no further trigger
		// contacts until state 0.
		if (td >= 1)
		{
			td++;
			if (td > 30)
			{
				td = 0;
				zakuro_cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
				if (life > 0)
				{
					GetComponent<BoxCollider>().enabled = true;
				}
			}
		}
		// The bounds are checked using the mypos from before this frame's movement. The push
		// back is 0.5 per frame, so an outside mypos is corrected over the following frames.
		if (mypos.x > 40f)
		{
			tra.localPosition += new Vector3(-0.5f, 0f, 0f);
		}
		if (mypos.x < -40f)
		{
			tra.localPosition += new Vector3(0.5f, 0f, 0f);
		}
		if (mypos.z > 30f)
		{
			tra.localPosition += new Vector3(0f, 0f, -0.5f);
		}
		if (mypos.z < -30f)
		{
			tra.localPosition += new Vector3(0f, 0f, 0.5f);
		}
		// The bar is 100 wide per life point, e.g. 1000 at full life; damage rescales it in
		// OnTriggerStay.
		if (life > 10)
		{
			life = 10;
			lifebaa.GetComponent<Transform>().localScale = new Vector3(100 * life, 100f, 1f);
		}
	}

	/// <summary>
	/// Called each physics step an overlap lasts. Any "teki" object is pushed 0.2 away along the
	/// line from this character in every state, while weapon tags deal damage except during the
	/// dash states.
	/// </summary>
	private void OnTriggerStay(Collider atari)
	{
		if (atari.gameObject.tag == "teki")
		{
			Vector3 mypos = transform.position;
			Vector3 ataripos = atari.gameObject.transform.position;
			kakun = Mathf.Atan2(ataripos.x - mypos.x, ataripos.z - mypos.z) * Mathf.Rad2Deg;
			atari.gameObject.GetComponent<Transform>().localPosition += new Vector3(Mathf.Sin(kakun * Mathf.PI / 180f) * 0.2f, 0f, Mathf.Cos(kakun * Mathf.PI / 180f) * 0.2f);
		}
		if (patan != 300 && patan != 299)
		{
			if (atari.gameObject.tag == "tekiken" || atari.gameObject.tag == "tekikenb" || atari.gameObject.tag == "mukade")
			{
				GetComponent<AudioSource>().pitch = 1f;
				audioSource.PlayOneShot(dame);
				Vector3 mypos = transform.position;
				Vector3 ataripos = atari.gameObject.transform.position;
				// kakun is the bearing to the hitter, so the negative factors send the knockback
				// the opposite way: 0.1 per frame for tekiken, 0.4 for the other two tags.
				kakun = Mathf.Atan2(ataripos.x - mypos.x, ataripos.z - mypos.z) * Mathf.Rad2Deg;
				if (atari.gameObject.tag == "tekiken")
				{
					xss = Mathf.Sin(kakun * Mathf.PI / 180f) * -0.1f;
					zss = Mathf.Cos(kakun * Mathf.PI / 180f) * -0.1f;
				}
				else if (atari.gameObject.tag == "tekikenb" || atari.gameObject.tag == "mukade")
				{
					xss = Mathf.Sin(kakun * Mathf.PI / 180f) * -0.4f;
					zss = Mathf.Cos(kakun * Mathf.PI / 180f) * -0.4f;
				}
				// One life per contact; disabling the BoxCollider below stops further trigger
				// calls, so a lasting overlap does not cost a life every step until td reaches 31.
				life--;
				lifebaa.GetComponent<Transform>().localScale = new Vector3(100 * life, 100f, 1f);
				anidame = 1;
				// Each Find removes only the first live effect with that name, clearing a slash
				// whose timed destroy will no longer run once the state becomes 400.
				gekiZ = GameObject.Find("kengekiA(Clone)");
				if (gekiZ != null)
				{
					Destroy(gekiZ.gameObject);
				}
				gekiZ = GameObject.Find("kengekiB(Clone)");
				if (gekiZ != null)
				{
					Destroy(gekiZ.gameObject);
				}
				gekiZ = GameObject.Find("kengekiC(Clone)");
				if (gekiZ != null)
				{
					Destroy(gekiZ.gameObject);
				}
				gekiZ = GameObject.Find("kengekiK(Clone)");
				if (gekiZ != null)
				{
					Destroy(gekiZ.gameObject);
				}
				gekiZ = GameObject.Find("kengekiMARU(Clone)");
				if (gekiZ != null)
				{
					Destroy(gekiZ.gameObject);
				}
				GetComponent<Animator>().SetInteger("anidame", anidame);
				dameefe.GetComponent<ParticleSystem>().Play();
				zakuro_cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(2f, 2f, 2f, 1f);
				GetComponent<BoxCollider>().enabled = false;
				kasokuK = 0f;
				ta = 0;
				// td 1 starts the damage timer in Update; the switch to 400 takes effect on the
				// next Update.
				td = 1;
				sokud = 0f;
				patan = 400;
			}
		}
	}

	public AudioClip ken_a;

	public AudioClip janpu;

	public AudioClip dame;

	private AudioSource audioSource;

	/// <summary>
	/// Frame counter for the current state; states set it back to 0 (320 to 10) when returning to
	/// walking.
	/// </summary>
	private int ta = 0;

	/// <summary>
	/// Damage timer: 0 when idle, advanced every Update while at 1 or above.
	/// </summary>
	private int td = 0;

	public GameObject mein;

	/// <summary>
	/// Selects model, size and speed in state 0 (0, 1 or 2) and the effect variants of attacks.
	/// </summary>
	public int isyou = 0;

	public Mesh moderua;

	public Mesh moderub;

	public Mesh moderuc;

	public Texture texa;

	public Texture texb;

	public Texture texc;

	/// <summary>
	/// Scale factor applied to the gekiB slash in 310 and 330.
	/// </summary>
	private float saizu = 1f;

	public GameObject lifebaa;

	/// <summary>
	/// Current state; setting it to 0 re-runs setup and 1000 starts the reset pose.
	/// </summary>
	public int patan = 0;

	public bool anihasiri = false;

	/// <summary>
	/// Sent to the animator: 1–3 combo stages, 11–13 the stage a dash came from, 100 a finisher, -1
	/// a slowing dash.
	/// </summary>
	private int aniken = 0;

	private int anidame = 0;

	public GameObject zakuro_cube;

	public GameObject dameefe;

	private float kakun = 0f;

	/// <summary>
	/// Facing in degrees about Y, 0 toward +z and 90 toward +x; also the direction of dashes and
	/// slides.
	/// </summary>
	public float kaku = 0f;

	/// <summary>
	/// Bearing to the boss, refreshed only while walking with siten set.
	/// </summary>
	private float kakubo = 0f;

	public bool siten = false;

	public GameObject boss;

	/// <summary>
	/// Must be true for walking movement and combo follow-ups.
	/// </summary>
	public bool sousa = false;

	/// <summary>
	/// Must be true to start an attack or dash from walking.
	/// </summary>
	public bool kougeki = false;

	/// <summary>
	/// Amount subtracted from a slide or dash speed; grows each frame and is reset to 0 when a
	/// state ends.
	/// </summary>
	private float kasokuK = 0f;

	/// <summary>
	/// Per-frame x step, shared with zss by dashes, slides and knockback.
	/// </summary>
	private float xss = 0f;

	private float zss = 0f;

	/// <summary>
	/// Dash speed set by the stage the dash starts from: 0.2, 0.3 or 0.4.
	/// </summary>
	private float sokud = 0f;

	public GameObject gekiA;

	public GameObject gekiB;

	public GameObject gekiC;

	public GameObject gekiK;

	public GameObject gekiMARU;

	public GameObject gekiZ;

	public GameObject dassyu;

	public GameObject syuri;

	public Sprite kengeki_b_b;

	public Sprite kengeki_b_c;

	public GameObject ken_hana;

	public Transform tra;

	public Animator anime;

	public int life = 10;

	/// <summary>
	/// Walking step per frame, set from isyou in state 0.
	/// </summary>
	private float speed = 0.2f;

	private float kyori = 0.2f;

	/// <summary>
	/// Highest reachable combo stage: stage 2 needs 2, stage 3 needs 3.
	/// </summary>
	public float level = 3f;
}
