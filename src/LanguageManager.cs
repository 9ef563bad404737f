/*
 * On Awake, sets the shared language from the device language and, if changeAtStart is set, fills
 * a TextMesh with looked-up text between textBefore and textAfter.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour {
	public WhatText whatIsThis;
	public TextMesh mesh;
	public string textBefore;
	public string textAfter;
	public bool changeAtStart = true;
	
	void Awake () {
		SystemLanguage lang = Application.systemLanguage;
		Settings.language = ParseLanguage(lang);
		// Uses this object's own TextMesh when none was assigned.
		if (mesh == null) {
			mesh = this.GetComponent<TextMesh>();
		}
		if (changeAtStart) {
			mesh.text = textBefore + Texts.GetText(whatIsThis) + textAfter;
		}
	}
	private Language ParseLanguage(SystemLanguage lang) {
		switch (lang) {
		case SystemLanguage.Russian: return Language.Russian;
		case SystemLanguage.English: return Language.English;
		default: return Language.English;
		}
	}
}
