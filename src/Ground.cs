/*
 * On start, sets every object in GroundObjects to one sprite, taken from GroundSprites at the
 * index stored in LevelSettings.Ground. That index must be below GroundSprites.Count.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.WizzardSwipeEngine;

public class Ground : MonoBehaviour
{
    private int _currentGround;
    public List<Sprite> GroundSprites;
    public List<GameObject> GroundObjects;

    public void Start()
    {
        preinit();
    }

    void preinit()
    {
        _currentGround = LevelSettings.Ground;
        foreach (var ground in GroundObjects)
        {
            ground.GetComponent<SpriteRenderer>().sprite = GroundSprites[_currentGround];
        }
    }
}
