using UnityEngine;
using System.Collections;

/// <summary>
/// On the main camera: runs one walk over the rope. The first press takes hold of Pippi, the held
/// button keeps hold, and passing the goal wins while a fall loses; either way the replay button
/// grows in at the end.
/// </summary>
public class A0016_GameController : MonoBehaviour
{
	public bool gameHasEnded;

	// The bowing Pippi put at the pivot on a win.
	public Transform pippiWin;
	public A0016_ScorePlate scorePlate;
	public A0016_ReplayButton replayButton;

	A0016_PippiController pippiController;
	A0016_PippiAnim pippiAnim;
	A0016_MouthAnim mouth;
	Transform pippiPivot;
	AC_Timer timer;
	float fallingSoundLength;

	void Start()
	{
		pippiController = GameObject.Find("Mover").GetComponent<A0016_PippiController>();
		pippiAnim = GameObject.Find("Pippi_Pivot/Pippi_Body/Body_Pivot/Pippi_FallAnim").GetComponent<A0016_PippiAnim>();
		mouth = GameObject.Find("Pippi_Body/Body_Pivot/Head_Pivot/Pippi_Head/Pippi_1_Mouth").GetComponent<A0016_MouthAnim>();
		pippiPivot = GameObject.Find("Pippi_Pivot").transform;
		timer = GameObject.Find("AC_TimerObject").GetComponent<AC_Timer>();

		pippiController.ResetPosition();
	}

	void Update()
	{
		if(gameHasEnded)
			return;

		// A press anywhere takes hold (a first touch arrives as mouse button 0).
		pippiController.isHolding = Input.GetMouseButton(0);
		if(pippiController.isHolding && !pippiController.isAttachedToMouse)
		{
			pippiController.FreezePhysics(false);
			pippiController.AttachToPippi();
		}

		if(pippiController.CheckIfEndPos())
			StartCoroutine(Win());
		else if(pippiController.GetFallingState())
			StartCoroutine(Loose());
	}

	/// <summary>
	/// Plays one of the physics mouth's falling sounds at the camera, since that mouth is destroyed
	/// in the same frame.
	/// </summary>
	public void PlayFallingSound()
	{
		AudioClip clip = mouth.fallingSounds[Random.Range(0, mouth.fallingSounds.Length)];
		fallingSoundLength = clip.length;
		AudioSource.PlayClipAtPoint(clip, transform.position);
	}

	/// <summary>
	/// The bowing Pippi replaces the physics one and speaks; the score is the walk's whole seconds,
	/// counted up on the plate. A walk faster than the best one kept plays a high-score line.
	/// </summary>
	IEnumerator Win()
	{
		gameHasEnded = true;
		pippiController.isHolding = false;
		pippiController.DisableControls();
		pippiController.FreezePhysics(true);
		pippiController.ShowPippiPhysics(false);
		mouth.SetMouth_ToWin(true);

		Transform win = Instantiate(pippiWin, pippiPivot.position, pippiWin.rotation) as Transform;
		A0016_MouthAnim winMouth = win.GetComponentInChildren<A0016_MouthAnim>();

		int seconds = Mathf.CeilToInt(timer.GetTimerValue());
		int best = PlayerPrefs.GetInt("A0016_BestTime");
		if(best == 0 || seconds < best)
		{
			PlayerPrefs.SetInt("A0016_BestTime", seconds);
			winMouth.StartAnim(A0016_SoundTypes.HighScoreSound);
		}
		else
		{
			winMouth.StartAnim(A0016_SoundTypes.WinSound);
		}

		while(scorePlate.GetScore() < seconds)
		{
			scorePlate.IncreaseScore();
			yield return new WaitForSeconds(0.05f);
		}

		replayButton.AnimateShow();
	}

	/// <summary>
	/// After the falling sound the fallen Pippi says a losing line, then the replay button grows in.
	/// </summary>
	IEnumerator Loose()
	{
		gameHasEnded = true;
		pippiController.isHolding = false;

		yield return new WaitForSeconds(fallingSoundLength);

		A0016_MouthAnim fallMouth = pippiAnim.fall.GetComponentInChildren<A0016_MouthAnim>();
		fallMouth.StartAnim(A0016_SoundTypes.LooseSound);

		replayButton.AnimateShow(fallMouth.audio.clip.length);
	}
}
