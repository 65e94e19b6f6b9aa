/*
 * Fills a weakness popup's two images from one type number. The number builds two file names,
 * these are formatted into Util's image path templates, and each result is loaded as a sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaknessEffectController : MonoBehaviour {
    public Image WeakIcon;
    public Image WeakFont;

    /// <summary>
    /// Indexed by the same number used for the icon name, so only 0 to 7 are valid and any other
    /// number throws IndexOutOfRangeException; entry 0 adds no suffix.
    /// </summary>
    static string[] mWeakPass = {"", "Fire", "Water", "Thunder", "Rock", "Light", "Dark", "Other"};

    public void Initialize(int iWeakIconNumber) {
        string tIconPath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.WEAK_ICON), ("ui_attribute_" + iWeakIconNumber));
        string tFontPath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.IMG_FONT), ("Ingame_Weak" + mWeakPass[iWeakIconNumber]));

        WeakIcon.sprite = Util.LoadTextureToSprite(tIconPath);
        
        WeakFont.sprite = Util.LoadTextureToSprite(tFontPath);
    }
}
