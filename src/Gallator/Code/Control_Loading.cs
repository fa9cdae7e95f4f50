using UnityEngine;

public class Control_Loading : MonoBehaviour
{
	public Sprite[] BackgroundLoading;		
	private int iRandom;
	public Transform Background_Loading ;

	// Use this for initialization
	void Start ()
	{								
		// The int overload of Random.Range excludes the upper bound, so the index always falls
		// between 0 and Length - 1.
		iRandom = Random.Range( 0, BackgroundLoading.Length );
		Debug.Log( iRandom );
		Background_Loading.GetComponent<SpriteRenderer>().sprite = BackgroundLoading[iRandom];
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
}
