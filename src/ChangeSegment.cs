/*
 * Holds straight and rotated sprite references and, on Start, caches this object's SpriteRenderer
 * and Transform.
 */
using UnityEngine;

public class ChangeSegment : MonoBehaviour
{
    public Sprite straight;
    public Sprite rotate;

    SpriteRenderer spriteRenderer;
		
	Transform transform;
	
	int straightCheck;
	
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        transform = GetComponent<Transform>();
    }
}
