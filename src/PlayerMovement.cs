/*
 * Moves the player between three lanes, tracked in position as -1, 0 or 1, by shifting x by step.
 * It moves on arrow keys or on a touch that begins right or left of the screen's middle. Input is
 * only read while the component is enabled, and GameManager turns it off for pause and game over.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{   
    public int position = 0;
    public float step = 2f;
    float screenCenterX;
    private void Start()
    {
        // Computed once, so a later change of screen width is not picked up.
        screenCenterX = Screen.width * 0.5f;
    }
 
    void Update()
    {
        pcInput();
        phoneInput();
    }

    void pcInput()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {    
            // Bounds the lane: from 0, two right presses reach 1 and a third is ignored, leaving x
            // exactly one step to the right.
            if(position != 1)
            {
                transform.position = transform.position + new Vector3(step, 0, 0);
                position++;
            }
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {   
            if(position != -1)
            {
                transform.position = transform.position - new Vector3(step, 0, 0);
                position--;
            }
        }
    }

    void phoneInput()
    {
        if(Input.touchCount > 0)
        {
           Touch touch = Input.GetTouch(0);

            switch(touch.phase)
            {
                case TouchPhase.Began:
                // A touch exactly at the center moves neither way.
                if(touch.position.x > screenCenterX)
                {
                    if(position != 1)
                    {
                        transform.position = transform.position + new Vector3(step, 0, 0);
                        position++;
                    }
                }
                    if(touch.position.x < screenCenterX)
                    {
                        if(position != -1)
                        {
                            transform.position = transform.position - new Vector3(step, 0, 0);
                            position--;
                        }
                    }

                break;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Enemy"))
        {
            // Only sets the flag; GameManager's Update ends the game on its next frame.
            GameManager.dead = true;
        }
    }
}
