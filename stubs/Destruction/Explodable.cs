// Replacement for the 2D destruction asset's Explodable, compiled with the project's scripts.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// explode() breaks the object into four fragments, each a quarter of its first BoxCollider2D at
/// its own place, and hides the object.
/// </summary>
public class Explodable : MonoBehaviour
{
    public List<GameObject> fragments = new List<GameObject>();

    public void explode()
    {
        var box = GetComponent<BoxCollider2D>();
        var centre = transform.position;
        for (int i = 0; i < 4; i++)
        {
            var fragment = new GameObject(gameObject.name + " fragment");
            fragment.AddComponent<BoxCollider2D>().size = new Vector2(box.size.x / 2, box.size.y / 2);
            fragment.transform.position = new Vector3(centre.x + (i % 2 == 0 ? -1 : 1) * box.size.x / 4,
                centre.y + (i < 2 ? -1 : 1) * box.size.y / 4, centre.z);
            fragments.Add(fragment);
        }
        gameObject.SetActive(false);
    }
}
