/*
 * Refreshes the top bar every frame: lives and perfects redraw, the score text mirrors the current
 * score, and the crown shows only while that score strictly exceeds the current mode's stored high
 * score.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarController : MonoBehaviour
{
	[SerializeField]
	Text scoreText;
	[SerializeField]
	Text coinsText;

	[SerializeField]
	LivesController lives;
	[SerializeField]
	PerfectController perfects;
	[SerializeField]
	Image HiScoreCrown;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		lives.UpdateLives();
		perfects.UpdatePerfects();
		scoreText.text = Helpers.currentScore.ToString();
		HiScoreCrown.gameObject.SetActive(Helpers.currentScore > TemplateHelpers.GetHighScore());
	}

	public void SetBallImage(Sprite sp)
	{
		lives.SetOnImage(sp);
	}
}
