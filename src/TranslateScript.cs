/*
 * Sets the attached UI Text's string and font from the saved "Language" integer, choosing one of
 * seven text and font pairs. Values 0 to 6 select English, Russian, Spanish, German, Italian,
 * Chinese and Japanese; any other value leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateScript : MonoBehaviour {
	
	Text currentText;
	public Font RussianFont;
	public Font ChineseJapanFont;
	public Font EnglishSpanishGermanItalian;
	public Font EnglishFont;
	public string EnglishText;
	public string SpanishText;
	public string RussianText;
	public string GermanText;
	public string ItalianText;
	public string ChineseText;
	public string JapanText;
	// Use this for initialization
	void Start () {
		currentText = GetComponent<Text>();
		// Invoked by method name with zero delay, then every 3.5 seconds, so a changed setting
		// appears without reloading.
		InvokeRepeating("UpdateLanguage", 0f, 3.5f);
	}
	
	public void UpdateLanguage()
	{
		// A missing key reads as 0, so English is the default. Spanish, German and Italian share
		// one font, and Chinese and Japanese share another.
		if (PlayerPrefs.GetInt ("Language") == 0) {
			currentText.text = EnglishText;
			currentText.font = EnglishFont;
		}
		else if (PlayerPrefs.GetInt ("Language") == 1) {
			currentText.text = RussianText;
			currentText.font = RussianFont;
		}
		else if (PlayerPrefs.GetInt ("Language") == 2) {
			currentText.text = SpanishText;
			currentText.font = EnglishSpanishGermanItalian;
		}
		else if (PlayerPrefs.GetInt ("Language") == 3) {
			currentText.text = GermanText;
			currentText.font = EnglishSpanishGermanItalian;
		}
		else if (PlayerPrefs.GetInt ("Language") == 4) {
			currentText.text = ItalianText;
			currentText.font = EnglishSpanishGermanItalian;
		}
		else if (PlayerPrefs.GetInt ("Language") == 5) {
			currentText.text = ChineseText;
			currentText.font = ChineseJapanFont;
		}
		else if (PlayerPrefs.GetInt ("Language") == 6) {
			currentText.text = JapanText;
			currentText.font = ChineseJapanFont;
		}
	}
	void Update () {
		
	}
}
