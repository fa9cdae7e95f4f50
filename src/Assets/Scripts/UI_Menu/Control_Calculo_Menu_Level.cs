/*
 * Sets up one level tile in the level menu from saved values read through Variables.GetInteger.
 * Comparing levelPosition with the stage's saved max level picks one of three looks. An earlier
 * position counts as completed and shows earned stars and collected letters. An equal position is
 * the current level and shows the character instead of stats. A later position is locked. Every
 * visual reference is optional and checked before use.
 */
using UnityEngine;




public class Control_Calculo_Menu_Level : MonoBehaviour

{

	public Transform background;

	public Transform locked;

	public Transform starBackground;

	public Transform character;

	public Transform wordBackground;

	public Transform star1;

	public Transform star2;

	public Transform star3;

	public TextMesh letterCount;

	public TextMesh letterTotal;

	public int valueLetterTotal;



	public string stageId;

	public string levelId;

	public int levelPosition;



	// Use this for initialization

	void Start ()

	{

		// Example: with a saved max level of 3, positions 0–2 are completed, 3 is current, and 4
		// and above are locked.
		int maxLevel = Variables.GetInteger("TARITA-STAGE-"+stageId+"-MAX-LEVEL");

		if(levelPosition < maxLevel)

		{

			if(locked)

			{

				locked.gameObject.SetActive(false);

			}

			if(background)

			{

				background.gameObject.SetActive(true);

			}

			if(starBackground)

			{

				starBackground.gameObject.SetActive(true);

			}

			if(character)

			{

				character.gameObject.SetActive(false);

			}

			if(wordBackground)

			{

				wordBackground.gameObject.SetActive(true);

			}

			if(star1)

			{

				star1.gameObject.SetActive(false);

			}

			if(star2)

			{

				star2.gameObject.SetActive(false);

			}

			if(star3)

			{

				star3.gameObject.SetActive(false);

			}

			if(letterTotal)

			{

				// Concatenating with an empty string turns the integer into display text.
				letterTotal.text = valueLetterTotal+string.Empty;

			}

			// All stars are hidden first, then shown by count. For example, 2 saved stars shows
			// star1 and star2.
			int stars = Variables.GetInteger("TARITA-GAME-"+stageId+"-"+levelId+"-STARS");

			if(stars >= 1 && star1)

			{

				star1.gameObject.SetActive(true);

			}

			if(stars >= 2 && star2)

			{

				star2.gameObject.SetActive(true);

			}

			if(stars >= 3 && star3)

			{

				star3.gameObject.SetActive(true);

			}

			int letters = Variables.GetInteger("TARITA-GAME-"+stageId+"-"+levelId+"-LETTERS");

			if(letterCount)

			{

				letterCount.text = letters+string.Empty;

			}

		}

		else if(levelPosition == maxLevel)

		{

			// The current level is unlocked but shows the character in place of the star and word
			// panels; its saved values are not read.
			if(locked)

			{

				locked.gameObject.SetActive(false);

			}

			if(background)

			{

				background.gameObject.SetActive(true);

			}

			if(starBackground)

			{

				starBackground.gameObject.SetActive(false);

			}

			if(character)

			{

				character.gameObject.SetActive(true);

			}

			if(wordBackground)

			{

				wordBackground.gameObject.SetActive(false);

			}

		}

		else

		{

			if(locked)

			{

				locked.gameObject.SetActive(true);

			}

			if(background)

			{

				background.gameObject.SetActive(false);

			}

			if(starBackground)

			{

				starBackground.gameObject.SetActive(false);

			}

			if(character)

			{

				character.gameObject.SetActive(false);

			}

			if(wordBackground)

			{

				wordBackground.gameObject.SetActive(false);

			}

		}

	}

}
