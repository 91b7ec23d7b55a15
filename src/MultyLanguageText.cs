/*
 * Sets the Text to the Russian string when the system language is Russian and to the English
 * string for any other language, once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class MultyLanguageText : MonoBehaviour {

    public string EnglishLanguage;
    public string RussianLanguage;
    Text _text;
    // Use this for initialization
    void Start()
    {
        _text = GetComponent<Text>();
        if (Application.systemLanguage.Equals(SystemLanguage.Russian))
        {
            _text.text = RussianLanguage;
        }
        else
        {
            _text.text =  EnglishLanguage;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
