/*
 * Slides this obstacle left at a fixed velocity. Past x = -12 it wraps it back to x = 12 at a
 * random height, with new random sprites on both children.
 */
using UnityEngine;

public class Obstacle_new : MonoBehaviour
{
    public Rigidbody2D rb_one;

    public Vector2 velocity = new Vector2(-6, 0);

    public Sprite[] branches;

    void Start()
    {
        rb_one = GetComponent<Rigidbody2D>();
        rb_one.velocity = velocity;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.transform.position.x < -12)
        {            
            gameObject.transform.position = new Vector3(12, Random.Range(-4.5f, 4.5f), gameObject.transform.position.z);
            // Integer Random.Range excludes 14, so indices 0 to 13 are chosen; branches needs at
            // least 14 sprites.
            gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite=branches[Random.Range(0, 14)];
            gameObject.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sprite=branches[Random.Range(0, 14)];
      }
    }
}
