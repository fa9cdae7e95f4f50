using UnityEngine;

public static class Variables
{
	// Lectura y escritura de las variables guardadas del juego
	public static int GetInteger(string llave)
	{
		return PlayerPrefs.GetInt(llave, 0);
	}

	public static void SetInteger(string llave, int valor)
	{
		PlayerPrefs.SetInt(llave, valor);
	}

	public static string GetString(string llave)
	{
		return PlayerPrefs.GetString(llave, string.Empty);
	}

	public static void SetString(string llave, string valor)
	{
		PlayerPrefs.SetString(llave, valor);
	}

	// Distancia en pixeles que un dedo puede moverse y seguir contando como presion (1/8 de pulgada)
	public static float MaxDeltaPress()
	{
		return Screen.dpi / 8;
	}

	// Estadistica de una etapa y nivel. tipo: 1 = estrellas, 2 = puntaje, 3 = palabras, 4 = nivel alcanzado
	public static void SetStatistical(string etapa, string nivel, int valor, int tipo)
	{
		if(tipo == 1)
		{
			SetInteger("TARITA-GLOBAL-STARS", GetInteger("TARITA-GLOBAL-STARS") + valor);
			SetInteger("TARITA-STAGE-"+etapa+"-STARS", GetInteger("TARITA-STAGE-"+etapa+"-STARS") + valor);
			SetInteger("TARITA-GAME-"+etapa+"-"+nivel+"-STARS", valor);
		}
		else if(tipo == 2)
		{
			SetInteger("TARITA-GLOBAL-SCORE", GetInteger("TARITA-GLOBAL-SCORE") + valor);
			SetInteger("TARITA-GAME-"+etapa+"-"+nivel+"-SCORE", valor);
		}
		else if(tipo == 3)
		{
			SetInteger("TARITA-GLOBAL-WORDS", GetInteger("TARITA-GLOBAL-WORDS") + valor);
			SetInteger("TARITA-STAGE-"+etapa+"-WORDS", GetInteger("TARITA-STAGE-"+etapa+"-WORDS") + valor);
			SetInteger("TARITA-GAME-"+etapa+"-"+nivel+"-WORDS", GetInteger("TARITA-GAME-"+etapa+"-"+nivel+"-WORDS") + valor);
		}
		else if(tipo == 4)
		{
			if(valor > GetInteger("TARITA-STAGE-"+etapa+"-MAX-LEVEL"))
				SetInteger("TARITA-STAGE-"+etapa+"-MAX-LEVEL", valor);
		}
	}
}
