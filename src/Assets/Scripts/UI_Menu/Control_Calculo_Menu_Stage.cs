/*
 * Shows a stage tile as unlocked or locked. A stage is unlocked if its saved BUYED value is
 * nonzero or the global star total reaches starsNeeded. An unlocked tile shows its border, the
 * stage totals and its saved star and word progress.
 */
using UnityEngine;




public class Control_Calculo_Menu_Stage : MonoBehaviour

{

	public Transform border;

	public Transform locked;

	public int starsNeeded;

	public int moneyNeeded;

	public TextMesh starsCount;

	public TextMesh totalStars;

	public int valueTotalStars;



	public TextMesh wordsCount;

	public TextMesh totalWords;

	public int valueTotalWords;



	public string stageId;

	// Use this for initialization

	void Start ()

	{

		int buyed = Variables.GetInteger("TARITA-STAGE-"+stageId+"-BUYED");

		if(buyed == 0)

		{

			// The same variable is reused for the global star count. Example: starsNeeded 10 with
			// 9 stars locks the tile and returns before any text is set.
			buyed = Variables.GetInteger("TARITA-GLOBAL-STARS");

			if(buyed < starsNeeded)

			{

				border.gameObject.SetActive(false);

				locked.gameObject.SetActive(true);

				return;

			}



		}

		border.gameObject.SetActive(true);

		locked.gameObject.SetActive(false);

		if(totalStars)

		{

			totalStars.text = valueTotalStars+string.Empty;

		}



		if(totalWords)

		{

			totalWords.text = valueTotalWords+string.Empty;

		}

		if(starsCount)

		{

			starsCount.text = Variables.GetInteger("TARITA-STAGE-"+stageId+"-STARS")+string.Empty;

		}

		if(wordsCount)

		{

			wordsCount.text = Variables.GetInteger("TARITA-STAGE-"+stageId+"-WORDS")+string.Empty;

		}

	}

}
