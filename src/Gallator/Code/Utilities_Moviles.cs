/*
 * Stores the screen's pixel width and height and, dividing the pixel diagonal by dpi, its diagonal
 * in inches whenever GetDimension is called.
 */
using UnityEngine;

public class Utilities_Moviles : MonoBehaviour
{
	public float anchoPantalla;
	public float altoPantalla;
	public float tamanoPantalla; // Diagonal de la pantalla en pulgadas

	public void GetDimension()
	{
		anchoPantalla = Screen.width;
		altoPantalla = Screen.height;
		tamanoPantalla = Mathf.Sqrt(anchoPantalla*anchoPantalla + altoPantalla*altoPantalla) / Screen.dpi;
	}
}
