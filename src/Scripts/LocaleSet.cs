/*
 * Holds the game's texts in five languages and serves the set for the saved language as a
 * key-to-text dictionary. keys and each language's array match position for position, and the dir
 * getter pairs them by index. toDA to toFR store a language code in PlayerPrefs; the next read of
 * dir goes by that code, and so does Butler's choice between the language and main scenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LocaleSet : MonoBehaviour
{
	/// <summary>
	/// Order matters: key i names the text at index i of every language array, so adding or moving
	/// a key needs a text at the same place in all five arrays. The level titles exist for levels
	/// 2, 10, 20 and 30, the same numbers as in Butler.episodeByLevel.
	/// </summary>
	private static string[] keys =
	{
		"main_rate", "main_like", "main_share", "main_connect", "main_ticker",
		"main_code_enter", "main_code_short", "main_code_check", "main_code_error", "main_code_success",
		"main_code_fail", "main_error", "help_orientate", "help_show", "help_control",
		"help_jump", "help_hide", "tut_stickjump", "tut_stickmove", "level2_title",
		"level10_title", "level20_title", "level30_title"
	};

	/// <summary>
	/// Keyed by the codes that Save stores. Each array needs at least as many texts as there are
	/// keys: a shorter one makes dir throw IndexOutOfRangeException, while extra texts are ignored.
	/// </summary>
	private static Dictionary<string, string[]> texts = new Dictionary<string, string[]>
	{
		{ "DA", new string[] {
			"Bedøm spillet og få 1 gratis hjerte!",
			"Synes godt om Doggie Blues på Facebook og få 2 gratis hjerter!",
			"Del spillet med dine venner og få 3 gratis hjerter!",
			"Køb flere hjerter i butikken",
			"Gratis hjerter om:",
			"Indtast din kuponkode",
			"En kuponkode har 6 tegn",
			"Tjekker din kode...",
			"Kunne ikke kontakte serveren. Prøv igen senere.",
			"Koden er godkendt! Du har fået gratis hjerter.",
			"Koden er ugyldig eller allerede brugt",
			"Købet kunne ikke gennemføres. Butikken er ikke tilgængelig.",
			"Hold telefonen på tværs",
			"Rør ved venstre halvdel af skærmen for at vise pinden",
			"Træk fingeren for at flytte hunden",
			"Tryk på højre halvdel med en anden finger for at hoppe",
			"Løft fingeren for at skjule pinden og se hele banen",
			"Hold pinden og tryk i højre side for at hoppe",
			"Rør ved venstre side og træk for at flytte hunden",
			"Episode 1: Engen",
			"Episode 2: Fabrikken",
			"Episode 3: Skoven",
			"Episode 4: Bjergene"
		} },
		{ "DE", new string[] {
			"Bewerte das Spiel und erhalte 1 Gratis-Herz!",
			"Like Doggie Blues auf Facebook und erhalte 2 Gratis-Herzen!",
			"Teile das Spiel mit Freunden und erhalte 3 Gratis-Herzen!",
			"Kaufe mehr Herzen im Store",
			"Neue Gratis-Herzen in:",
			"Gib deinen Gutscheincode ein",
			"Ein Gutscheincode hat 6 Zeichen",
			"Dein Code wird geprüft...",
			"Server nicht erreichbar. Bitte versuche es später noch einmal.",
			"Code angenommen! Du hast Gratis-Herzen bekommen.",
			"Der Code ist ungültig oder wurde schon benutzt",
			"Der Kauf ist fehlgeschlagen. Der Store ist nicht verfügbar.",
			"Halte dein Handy quer",
			"Berühre die linke Bildschirmhälfte, um den Stick zu zeigen",
			"Bewege deinen Finger, um den Hund zu steuern",
			"Tippe mit einem anderen Finger rechts, um zu springen",
			"Heb den Finger: Der Stick verschwindet und du siehst das Level",
			"Halte den Stick und tippe rechts, um zu springen",
			"Berühre die linke Seite und wische, um den Hund zu bewegen",
			"Episode 1: Die Wiese",
			"Episode 2: Die Fabrik",
			"Episode 3: Der Wald",
			"Episode 4: Die Berge"
		} },
		{ "EN", new string[] {
			"Rate the game and get 1 free heart!",
			"Like Doggie Blues on Facebook and get 2 free hearts!",
			"Share the game with friends and get 3 free hearts!",
			"Buy more hearts in the store",
			"Free hearts in:",
			"Enter your coupon code",
			"A coupon code has 6 characters",
			"Checking your code...",
			"Could not reach the server. Please try again later.",
			"Code accepted! You got free hearts.",
			"This code is not valid or already used",
			"The purchase failed. The store is not available.",
			"Hold your phone sideways",
			"Touch the left half of the screen to show the stick",
			"Slide your finger to move the doggie",
			"Tap the right half with another finger to jump",
			"Lift your finger to hide the stick and see the whole level",
			"Hold the stick and tap the right side to jump",
			"Touch the left side and slide to move the doggie",
			"Episode 1: The Meadow",
			"Episode 2: The Factory",
			"Episode 3: The Forest",
			"Episode 4: The Mountains"
		} },
		{ "ES", new string[] {
			"¡Valora el juego y recibe 1 corazón gratis!",
			"¡Dale me gusta a Doggie Blues en Facebook: 2 corazones gratis!",
			"¡Comparte el juego con tus amigos y recibe 3 corazones gratis!",
			"Compra más corazones en la tienda",
			"Corazones gratis en:",
			"Introduce tu código de cupón",
			"Un código de cupón tiene 6 caracteres",
			"Comprobando tu código...",
			"No se pudo conectar con el servidor. Inténtalo más tarde.",
			"¡Código aceptado! Has recibido corazones gratis.",
			"El código no es válido o ya se ha usado",
			"No se pudo realizar la compra. La tienda no está disponible.",
			"Pon el teléfono en horizontal",
			"Toca la mitad izquierda de la pantalla para mostrar la palanca",
			"Desliza el dedo para mover al perrito",
			"Toca la mitad derecha con otro dedo para saltar",
			"Levanta el dedo para ocultar la palanca y ver todo el nivel",
			"Mantén la palanca y toca el lado derecho para saltar",
			"Toca el lado izquierdo y desliza para mover al perrito",
			"Episodio 1: La pradera",
			"Episodio 2: La fábrica",
			"Episodio 3: El bosque",
			"Episodio 4: Las montañas"
		} },
		{ "FR", new string[] {
			"Note le jeu et reçois 1 cœur gratuit !",
			"Aime Doggie Blues sur Facebook et reçois 2 cœurs gratuits !",
			"Partage le jeu avec tes amis et reçois 3 cœurs gratuits !",
			"Achète plus de cœurs dans la boutique",
			"Cœurs gratuits dans :",
			"Saisis ton code promo",
			"Un code promo contient 6 caractères",
			"Vérification de ton code...",
			"Impossible de joindre le serveur. Réessaie plus tard.",
			"Code accepté ! Tu as reçu des cœurs gratuits.",
			"Ce code n'est pas valide ou a déjà été utilisé",
			"L'achat a échoué. La boutique n'est pas disponible.",
			"Tiens ton téléphone à l'horizontale",
			"Touche la moitié gauche de l'écran pour afficher le stick",
			"Fais glisser ton doigt pour déplacer le toutou",
			"Touche la moitié droite avec un autre doigt pour sauter",
			"Lève le doigt pour cacher le stick et voir tout le niveau",
			"Maintiens le stick et touche le côté droit pour sauter",
			"Touche le côté gauche et glisse pour déplacer le toutou",
			"Épisode 1 : La prairie",
			"Épisode 2 : L'usine",
			"Épisode 3 : La forêt",
			"Épisode 4 : Les montagnes"
		} }
	};

	// the texts of the saved language (PlayerPrefs "locale"), English when none is saved
	public static Dictionary<string, string> dir
	{
		// Reads PlayerPrefs and builds a new dictionary on every access, so each lookup through
		// dir rebuilds all the pairs. Keeping the result avoids this, and a newly saved language
		// shows from the next read on.
		get
		{
			// A saved code that is not one of the five keys makes the indexer throw
			// KeyNotFoundException.
			string[] values = texts[PlayerPrefs.HasKey("locale") ? PlayerPrefs.GetString("locale") : "EN"];
			Dictionary<string, string> result = new Dictionary<string, string>();
			for (int i = 0; i < keys.Length; i++)
				result[keys[i]] = values[i];
			return result;
		}
	}

	/// <summary>
	/// One setter without arguments for each language code.
	/// </summary>
	public static void toDA() { Save("DA"); }
	public static void toDE() { Save("DE"); }
	public static void toEN() { Save("EN"); }
	public static void toES() { Save("ES"); }
	public static void toFR() { Save("FR"); }

	private static void Save(string locale)
	{
		PlayerPrefs.SetString("locale", locale);
		// Writes the prefs to disk at once instead of at application quit.
		PlayerPrefs.Save();
	}
}
