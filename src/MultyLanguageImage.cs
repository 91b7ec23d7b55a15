/*
 * Shows the Russian sprite on the Image when the system language is Russian and the English sprite
 * otherwise. This runs once at Start, then the Image is resized to the sprite's native size.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class MultyLanguageImage : MonoBehaviour {

    public Sprite EnglishLanguage;
    public Sprite RussianLanguage;
    Image _image;
    // Use this for initialization
    void Start()
    {
        _image = GetComponent<Image>();

        if (Application.systemLanguage.Equals(SystemLanguage.Russian))
        {
            _image.sprite = RussianLanguage;
        }
        else
        {
            _image.sprite = EnglishLanguage;
        }
        _image.SetNativeSize();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
