using System.Collections.Generic;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine;

/// <summary>
/// Customisation wall, can change sprite
/// </summary>
public class WallCustomisation : MonoBehaviour {
		/// <summary>
		/// List with sprites for castle
		/// </summary>
		public List<Sprite> UpgradeWallSprites;
		/// <summary>
		/// List with sprite renderers
		/// </summary>
		public List<SpriteRenderer> WallSpriteRenderers;
        public SpriteRenderer CastelWall3Bridge;
        public SpriteRenderer CastelWall1Bridge;
		/// <summary>
		/// Setting sprites to all sprite renderers
		/// </summary>
		public void Start() {
        // The health upgrade level picks the wall sprite. Levels past the end of the list clamp to
        // the last sprite and show the first bridge; the second-to-last level shows the third
        // bridge.
        int healthLevel = PrefabController.GetCharacteristicsLevel(CONSTANTS.CHARACTERISTICS.HEALTH);
        if (healthLevel >= UpgradeWallSprites.Count){
            healthLevel = UpgradeWallSprites.Count - 1;
            CastelWall1Bridge.gameObject.SetActive(true);
        }else if(healthLevel+1 >= UpgradeWallSprites.Count){
            CastelWall3Bridge.gameObject.SetActive(true);
        }
        // A negative level falls back to the first sprite. An empty sprite list still fails at the
        // index below.
        if (healthLevel < 0)
            healthLevel = 0;
        foreach (var spriteRenderer in WallSpriteRenderers) {
				spriteRenderer.sprite = UpgradeWallSprites[healthLevel];
		}
	}

    public void OnTriggerEnter2D(Collider2D collision) {
	}


	public void OnTriggerExit2D(Collider2D collision) {
	}

	public void OnTriggerStay2D(Collider2D collision) {
	}
}
