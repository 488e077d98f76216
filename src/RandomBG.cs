/*
 * Picks one of three background sprites at random on Awake. The integer Random.Range(0, 3)
 * excludes 3, so values 0, 1 and 2 each select one sprite with equal chance.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomBG : MonoBehaviour
{
    [SerializeField] public Image BG;
    [SerializeField] public Sprite sprite_01;
    [SerializeField] public Sprite sprite_02;
    [SerializeField] public Sprite sprite_03;

    void Awake()
    {
        int nRandomSprite = Random.Range(0, 3);
        if (nRandomSprite == 0)
        {
            BG.sprite = sprite_01;
        }
        else if (nRandomSprite == 1)
        {
            BG.sprite = sprite_02;
        }
        else
        {
            BG.sprite = sprite_03;
        }
    }
}
