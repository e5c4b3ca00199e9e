using UnityEngine;

public class CollisionSound : MonoBehaviour
{
    public AudioSource auCarFalling;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider collider)
    {
        if (controls.isPaused)
            return;

        // Any other trigger plays the falling sound; tagstunt1 zones are included, and nothing
        // plays while paused.
        if(collider.tag!= "tagstunt0" && collider.name!="goldtyre")
        {
            auCarFalling.Play();
        }
        
    }
}
