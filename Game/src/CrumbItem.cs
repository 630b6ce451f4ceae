/*
 * Lets other code tint the crumb's serialized UISprite.
 */
using UnityEngine;

public class CrumbItem : MonoBehaviour
{
    [SerializeField] UISprite sprite;

    public void ChangeCrumbColor(Color color)
    {
        sprite.color = color;
    }
}
