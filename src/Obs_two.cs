/*
 * A Player-tagged collider entering while this sprite is named "an2" costs 5 points and raises
 * shake; any other entry gives 1 point and lowers shake.
 */
using UnityEngine;

public class Obs_two : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if ((other.gameObject.tag == "Player")&& (gameObject.GetComponent<SpriteRenderer>().sprite.name == "an2"))
        {
            Player.score -= 5;
            CameraShake.shake = true;
        }
        else 
        {
            Player.score += 1;
            CameraShake.shake = false;
        }

    }
}
