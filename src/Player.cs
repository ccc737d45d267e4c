/*
 * Drives the player: taps lift it, the shared static score is clamped and shown, and leaving the
 * band between y = -7 and 7 reloads scene 0. Time.timeScale doubles as the play state: Start
 * freezes time, start_play sets it to 1 and hides the canvas, and pause_icon reverses that. While
 * CameraShake.shake is set, the sprite and score turn red and the hit clip plays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public AudioSource bg, bird_sound;

    public AudioClip[] bird_sou;

    public Button sound_icon;

    public Sprite[] sound_sprite;

    int soundToggles;

    public Rigidbody2D rb;

    public static int score=0;

    public Text score_text;

    public Text hi_scor_text;

    public Vector2 jumpForce = new Vector2(0, 200);

    string highScoreKey = "HighScore";

    public int highScore = 0;

    public GameObject canv;
    
    void Start()
    {
        // soundToggles starts even. The first sound_icons call makes it odd, which mutes the sound.
        soundToggles=2;
        Time.timeScale = 0;        
        highScore = PlayerPrefs.GetInt(highScoreKey,highScore );
        score = 0;
        rb = GetComponent<Rigidbody2D>();
        hi_scor_text.text = highScore.ToString();
        
    }

    // Update is called once per frame
    void Update()
    {
         for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Ended && Time.timeScale == 1)
            {
                // Zeroing the velocity before the push makes every tap give the same lift, however
                // fast the player was falling.
                rb.velocity = Vector3.zero;
                rb.AddForce(jumpForce * 0.8f);
               
            }
        }
        // Obstacle penalties of 5 can push the score below zero, so it is clamped back to 0 every
        // frame.
        if (score <= 0)
        {
            score = 0;
        }
        if (Time.timeScale == 1)
        {
            score_text.text = score.ToString();
             
        }
        else if (Time.timeScale == 0)
        {
            score_text.text = " ";
        }
        if (gameObject.transform.position.y <= -7)
        {
            SceneManager.LoadScene(0);

        }
        else if (gameObject.transform.position.y >= 7)
        {
            SceneManager.LoadScene(0);

        }
        if(CameraShake.shake==true)
        {
            // Switching the clip only when it differs keeps the sound from restarting every frame
            // while shake stays set.
            if (bird_sound.clip != bird_sou[1])
            {
                bird_sound.clip = bird_sou[1];
                bird_sound.Play();
            }
            gameObject.GetComponent<SpriteRenderer>().color = Color.red;
            score_text.color = Color.red;
        }else if (CameraShake.shake == false)
        {
            gameObject.GetComponent<SpriteRenderer>().color = Color.white;
            score_text.color = Color.black;
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {


        if (other.gameObject.tag == "obstacles")
        {
            // The high score is saved here when an obstacle is touched, because leaving the y band
            // reloads the scene without saving.
            if (score > highScore)
            {
                PlayerPrefs.SetInt(highScoreKey, score);
                PlayerPrefs.Save();
                highScore = score;
            }
            bird_sound.clip = bird_sou[0];
            bird_sound.Play();
        }

        if(other.gameObject.tag=="coin")
        {
            bird_sound.clip = bird_sou[0];
            bird_sound.Play();
            score += 1;
            other.gameObject.SetActive(false);
        }
    }

    public void start_play()
    {
        Time.timeScale = 1;
        canv.SetActive(false);
    }
    public void sound_icons()
    {

        // Even counts restore the volumes with the first sprite, and odd counts mute with the
        // second.
        soundToggles = soundToggles + 1;
        if(soundToggles%2==0)
        {
            sound_icon.image.sprite = sound_sprite[0];
            bg.volume = 0.7f;
            bird_sound.volume = 1f;
        }else
        {
            sound_icon.image.sprite = sound_sprite[1];
            bg.volume = 0f;
            bird_sound.volume = 0f; 
        }
       
    }

    public void pause_icon()
    {
        Time.timeScale = 0;
        canv.SetActive(true);
    }

}
