/*
 * An EffectController that lets callers replace the sprite shown in its serialized monster image.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageClearEffectController : EffectController {
    [SerializeField]
    Image MonsterImage;

    public void SetMonsterSprite(Sprite iSprite) {
        MonsterImage.sprite = iSprite;
        
    }
}
