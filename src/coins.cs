/*
 * Moves a coin group left at 4 units per second. After it passes x = -12, it respawns the group at
 * x = 12 with a random height.
 */
using UnityEngine;

public class coins : MonoBehaviour
{
    public Rigidbody2D rb_two;
    public Vector2 velocity = new Vector2(-4, 0);
    void Start()
    {
        rb_two=GetComponent<Rigidbody2D>();
        rb_two.velocity = velocity;  
    }

    // Update is called once per frame
    void Update()
    {
       if(gameObject.transform.position.x< -12)
       {
        gameObject.transform.position = new Vector3(12, Random.Range(-4.5f, 4.5f), gameObject.transform.position.z);
        // Reactivates the three child coins that Player.OnTriggerEnter2D hid on pickup, so a
        // recycled group comes back full.
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        
        gameObject.transform.GetChild(1).gameObject.SetActive(true);

        gameObject.transform.GetChild(2).gameObject.SetActive(true);
       }
    }
}
